//自动生成代码 不要修改

namespace ETHotfix
{
	/// <summary>
	/// This is a single-table category because GetMultipleTableId is not overridden, so rows come
	/// from the asset named AccountUnlockModuleConfig.
	/// </summary>
	[Config((int)(ETHotfix.ConfigType.Json))]
	public class AccountUnlockModuleConfigCategory : ACategory<AccountUnlockModuleConfig>
	{
		
	}

	public class AccountUnlockModuleConfig: IConfig
	{
		public long Id { get; set; }
		public string Name;
		public string IconPath;
		public int ModuleTye;
		public string ModuleParam;
	}
	
}
