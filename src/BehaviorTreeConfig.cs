//自动生成代码 不要修改

namespace ETHotfix
{
	/// <summary>
	/// The empty body means loading and lookups all come from ACategory&lt;T&gt; with T set to
	/// BehaviorTreeConfig.
	/// </summary>
	[Config((int)(ETHotfix.ConfigType.Server))]
	public class BehaviorTreeConfigCategory : ACategory<BehaviorTreeConfig>
	{
		
	}

	public class BehaviorTreeConfig: IConfig
	{
		public long Id { get; set; }
		public string Name;
		public string Description;
		public string ComponentName;
		public string ParameterList;
	}
	
}
