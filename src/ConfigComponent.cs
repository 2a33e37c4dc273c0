namespace ETHotfix
{
	// 配置表管理器
	[ObjectSystem]
	public class ConfigComponentAwakeSystem : AwakeSystem<ConfigComponent>
	{
		/// <summary>
		/// The event system finds these classes by the ObjectSystem attribute and runs them on
		/// awake and on load passes.
		/// </summary>
		public override void Awake(ConfigComponent self)
		{
			self.Awake();
		}
	}

	[ObjectSystem]
	public class ConfigComponentLoadSystem : LoadSystem<ConfigComponent>
	{
		public override void Load(ConfigComponent self)
		{
			self.Load();
		}
	}
}
