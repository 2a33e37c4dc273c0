//自动生成代码 不要修改

namespace ETHotfix
{
	/// <summary>
	/// All loading is inherited, so rows come from the asset named AIConfig, one JSON row per line.
	/// </summary>
	[Config((int)(ETHotfix.ConfigType.Server))]
	public class AIConfigCategory : ACategory<AIConfig>
	{
		
	}

	public class AIConfig: IConfig
	{
		public long Id { get; set; }
		public string Path;
	}
	
}
