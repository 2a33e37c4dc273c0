namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class PassivitySkillConfigCategory : ACategory<PassivitySkillConfig>
	{
	}

	/// <summary>
	/// One passive skill. ClassName is a string, so nothing here checks that it names an existing
	/// type.
	/// </summary>
	public class PassivitySkillConfig : IConfig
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
		public string Des;

		/// <summary>
		///  技能图标
		/// </summary>
		public string Icon;

		/// <summary>
		///  类物体名称
		/// </summary>
		public string ClassName;

		/// <summary>
		///  被击打时的TeamerHit ID
		/// </summary>
		public int HitId;

		/// <summary>
		///  被消灭时的TeamerHit ID
		/// </summary>
		public int DieId;

		/// <summary>
		///  伤害系数=天赋增伤key，该技能才有用
		/// </summary>
		public float DamageRate;

		/// <summary>
		/// Free-form string; this class gives it no structure.
		/// </summary>
		public string SkillParam;

	}
}
