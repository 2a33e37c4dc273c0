namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class TeamerSkillsConfigCategory : ACategory<TeamerSkillsConfig>
	{
	}

	/// <summary>
	/// TeamSkillType is an int holding the types 1 to 3 listed below; other values have no listed
	/// meaning.
	/// </summary>
	public class TeamerSkillsConfig : IConfig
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
		///  队员技能类型（ 类型1任务队员死亡时给予玩家补充5秒的子弹无限；类型2任务中队员全部死亡给予玩家补给，100个子弹；类型3任务中队员全部死亡没有补给，直接失败）
		/// </summary>
		public int TeamSkillType;

		/// <summary>
		///  技能图标
		/// </summary>
		public string Icon;

	}
}
