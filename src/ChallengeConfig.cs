//自动生成代码 不要修改

namespace ETHotfix
{
    /// <summary>
    /// The rows are read from the asset named ChallengeConfig.
    /// </summary>
    [Config((int)(ETHotfix.ConfigType.Json))]
    public class ChallengeConfigCategory : ACategory<ChallengeConfig>
    {
		
    }

    /// <summary>
    /// ChallengeTypeId and ChallengeCount are separate int arrays, and nothing in the type ties
    /// their lengths together.
    /// </summary>
    public class ChallengeConfig: IConfig
    {
		public long Id { get; set; }
		public string ClassName;
		public string Param;
		public int Timelimit;
		public string ChallengeTitle;
		public string ChallengeDes;
		public string ChallengeIcon;
		public int Count;
		public int[] ChallengeTypeId;
		public int[] ChallengeCount;
    }
	
}
