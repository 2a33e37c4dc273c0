//自动生成代码 不要修改

namespace ETHotfix
{
	/// <summary>
	/// This table is tagged Unity, but Load ignores the ConfigType value and loads it like the Json
	/// tables.
	/// </summary>
	[Config((int)(ETHotfix.ConfigType.Unity))]
	public class DoodadConfigCategory : ACategory<DoodadConfig>
	{
		
	}

	public class DoodadConfig: IConfig
	{
		public long Id { get; set; }
		public string Path;
		public string Class;
		public float Duration;
		public int HitId;
		public int DieId;
		/// <summary>
		/// DamageRate and Attack are floats.
		/// </summary>
		public float DamageRate;
		public float Attack;
		public string Param;
	}
	
}
