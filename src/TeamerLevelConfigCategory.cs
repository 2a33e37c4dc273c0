namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class TeamerLevelConfigCategory : ACategory<TeamerLevelConfig>
	{
	}

	/// <summary>
	/// One level of one squad member. Crit and Cure are floats while BaseHp, Attack and Defence are
	/// ints, so only the first two can hold fractions.
	/// </summary>
	public class TeamerLevelConfig : IConfig
	{
		/// <summary>
		///  队员等级
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  队员ID
		/// </summary>
		public int TeamerID;

		/// <summary>
		///  队员ID+等级
		/// </summary>
		public int Level;

		/// <summary>
		///  生物ID
		/// </summary>
		public int CreatureID;

		/// <summary>
		///  基础血量
		/// </summary>
		public int BaseHp;

		/// <summary>
		///  攻击
		/// </summary>
		public int Attack;

		/// <summary>
		///  暴击
		/// </summary>
		public float Crit;

		/// <summary>
		///  防御力
		/// </summary>
		public int Defence;

		/// <summary>
		///  救治效率
		/// </summary>
		public float Cure;

		/// <summary>
		///  恢复时间
		/// </summary>
		public int RecoverTime;

		/// <summary>
		///  升级需要的物品ID
		/// </summary>
		public int itemId;

		/// <summary>
		///  物品消耗数量
		/// </summary>
		public int Count;

		/// <summary>
		///  队员技能ID
		/// </summary>
		public int TeamerSkillId;

	}
}
