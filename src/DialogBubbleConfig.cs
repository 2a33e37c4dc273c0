//自动生成代码 不要修改

namespace ETHotfix
{
	[Config((int)(ETHotfix.ConfigType.Json))]
	public class DialogBubbleConfigCategory : ACategory<DialogBubbleConfig>
	{
		
	}

	/// <summary>
	/// Rows are keyed only by Id, so DiaBubbleId and stepId are plain fields that several rows may
	/// share.
	/// </summary>
	public class DialogBubbleConfig: IConfig
	{
		public long Id { get; set; }
		public int CreatureId;
		public int DiaBubbleId;
		public int stepId;
		public int IsFinalStep;
		public string Name;
		public float Interval;
		public float Duration;
		public string Content;
	}
	
}
