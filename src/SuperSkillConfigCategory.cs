namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class SuperSkillConfigCategory : ACategory<SuperSkillConfig>
	{
	}

	/// <summary>
	/// CostCounts[i] is the amount of CostItems[i], so both arrays need the same length. CanHit and
	/// CanBeHurt are shorts, as in MonsterSkillConfig.
	/// </summary>
	public class SuperSkillConfig : IConfig
	{
		/// <summary>
		///  技能Id
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  准备，确保脚本路径唯一
		/// </summary>
		public string SkillClass;

		/// <summary>
		///  技能CD
		/// </summary>
		public float Cd;

		/// <summary>
		///  持续时间
		/// </summary>
		public float Duration;

		/// <summary>
		///  伤害系数
		/// </summary>
		public float Damage;

		/// <summary>
		///  可以主动进攻的受击方
		/// </summary>
		public short CanHit;

		/// <summary>
		///  可以被受击的方
		/// </summary>
		public short CanBeHurt;

		/// <summary>
		///  击中特效Id
		/// </summary>
		public int HitId;

		/// <summary>
		///  死亡特效Id
		/// </summary>
		public int DieId;

		/// <summary>
		/// Free-form string; this class gives it no structure.
		/// </summary>
		public string Param;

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
		///  游戏内免费使用技能需要道具花费
		/// </summary>
		public int[] CostItems;

		/// <summary>
		///  花费数量
		/// </summary>
		public int[] CostCounts;

	}
}
