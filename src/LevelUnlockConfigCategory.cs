namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class LevelUnlockConfigCategory : ACategory<LevelUnlockConfig>
	{
	}

	/// <summary>
	/// TeamName and TeamIcon are ints, whereas most tables keep names and icons as strings.
	/// </summary>
	public class LevelUnlockConfig : IConfig
	{
		public long Id { get; set; }

		public int UnlockType;

		/// <summary>
		///  名称
		/// </summary>
		public int TeamName;

		/// <summary>
		///  图标
		/// </summary>
		public int TeamIcon;

		/// <summary>
		///  武器
		/// </summary>
		public int TeamWeapon;

		/// <summary>
		///  队伍技描述
		/// </summary>
		public string TeamSkillDes;

		/// <summary>
		///  队伍间描述
		/// </summary>
		public string SecondSum;

	}
}
