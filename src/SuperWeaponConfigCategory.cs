namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class SuperWeaponConfigCategory : ACategory<SuperWeaponConfig>
	{
	}

	/// <summary>
	/// SkillSum and WatchAddSum are int counts and CostGold is an int price, so none of them can
	/// hold fractions.
	/// </summary>
	public class SuperWeaponConfig : IConfig
	{
		/// <summary>
		///  武器装备Id
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  武器装备名称
		/// </summary>
		public string Name;

		/// <summary>
		///  含有的技能
		/// </summary>
		public int SkillSum;

		/// <summary>
		///  武器装备图标
		/// </summary>
		public string Icon;

		/// <summary>
		///  花费金币
		/// </summary>
		public int CostGold;

		/// <summary>
		///  增加技能书数量
		/// </summary>
		public int WatchAddSum;

		/// <summary>
		///  武器装备说明
		/// </summary>
		public string Explain;

	}
}
