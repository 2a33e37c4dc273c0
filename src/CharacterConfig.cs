//自动生成代码 不要修改

namespace ETHotfix
{
	/// <summary>
	/// This table is tagged Server, but ConfigComponent still loads it, since only the presence of
	/// the attribute is checked.
	/// </summary>
	[Config((int)(ETHotfix.ConfigType.Server))]
	public class CharacterConfigCategory : ACategory<CharacterConfig>
	{
		
	}

	public class CharacterConfig: IConfig
	{
		public long Id { get; set; }
		public string Name;
		public string Desc;
		public string HeadIcon;
		public string DeadDollPath;
		public float Scale;
		public int Material;
		public int DefaultFashionId;
		public int DefaultFashionCapId;
		/// <summary>
		/// The three DefaultFashion arrays hold several ints each, unlike DefaultFashionId and
		/// DefaultFashionCapId, which are single values.
		/// </summary>
		public int[] DefaultFashionBackId;
		public int[] DefaultFashionWaistFID;
		public int[] DefaultFashionWaistBID;
		public int RunSoundId;
		public int FootStepEffect;
	}
	
}
