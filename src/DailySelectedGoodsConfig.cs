//自动生成代码 不要修改

namespace ETHotfix
{
	/// <summary>
	/// The row type is DailySelectedConfig, so that is both the asset name and the lookup key, not
	/// the file name.
	/// </summary>
	[Config((int)(ETHotfix.ConfigType.Json))]
	public class DailySelectedConfigCategory : ACategory<DailySelectedConfig>
	{
		
	}

	public class DailySelectedConfig: IConfig
	{
		public long Id { get; set; }
		public int[] LevelRange;
		public int[] ChargeId;
		public int[] RandomWeight;
	}
	
}
