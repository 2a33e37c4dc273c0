//自动生成代码 不要修改

namespace ETHotfix
{
	/// <summary>
	/// ConfigComponent files this category under typeof(AccountUpgradeConfig), so lookups pass the
	/// row type and not this category type.
	/// </summary>
	[Config((int)(ETHotfix.ConfigType.Json))]
	public class AccountUpgradeConfigCategory : ACategory<AccountUpgradeConfig>
	{
		
	}

	public class AccountUpgradeConfig: IConfig
	{
		public long Id { get; set; }
		public int Exp;
		public int[] LevelRewardIDs;
		public int[] Counts;
		public int RewardType;
		public float PerMinuteMoney;
		public int SupplementMoney;
		public int SupplementGold;
		public int GuideId;
		public float OffLineRewardSec;
		public float[] UnlockOffset;
		public int[] UnlockModules;
	}
	
}
