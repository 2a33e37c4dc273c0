namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class TeamSkillsConfigCategory : ACategory<TeamSkillsConfig>
	{
	}

	/// <summary>
	/// Holds only text and an icon path, with no numeric values.
	/// </summary>
	public class TeamSkillsConfig : IConfig
	{
		/// <summary>
		///  技能Id
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  技能名称
		/// </summary>
		public string Name;

		/// <summary>
		///  技能描述
		/// </summary>
		public string Desc;

		/// <summary>
		///  技能图标
		/// </summary>
		public string Icon;

	}
}
