//自动生成代码 不要修改

namespace ETHotfix
{
	/// <summary>
	/// ConfigComponent.Load checks only that this attribute is present and does not read its
	/// argument.
	/// </summary>
	[Config((int)(ETHotfix.ConfigType.Server))]
	public class AICommonConfigCategory : ACategory<AICommonConfig>
	{
		
	}

	public class AICommonConfig: IConfig
	{
		public long Id { get; set; }
		public float BoxLessThan;
	}
	
}
