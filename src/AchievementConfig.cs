//自动生成代码 不要修改

namespace ETHotfix
{
    [Config((int)(ETHotfix.ConfigType.Json))]
    public class AchievementConfigCategory : ACategory<AchievementConfig>
    {
		
    }

    /// <summary>
    /// A repeated Id in this asset makes LoadConfig throw, which ends ConfigComponent.Load before
    /// later categories are read.
    /// </summary>
    public class AchievementConfig: IConfig
    {
		public long Id { get; set; }
		public int NextLevelTid;
		public string AchiDes;
		public int AchiType;
		public string ClassName;
		public string AchieveParam;
		public int Count;
		public int[] RewardTypeId;
		public int[] RewardCount;
    }
	
}
