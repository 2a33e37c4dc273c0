namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class MonsterSkillConfigCategory : ACategory<MonsterSkillConfig>
	{
	}

	/// <summary>
	/// CanHit, CanBeHurt and CanMove are shorts, not bools, while CanObstacle is an int.
	/// </summary>
	public class MonsterSkillConfig : IConfig
	{
		/// <summary>
		///  技能ID
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  准备，确保类路径唯一
		/// </summary>
		public string SkillClass;

		/// <summary>
		///  技能CD(监测类型=22时是持续技能时间的CD，0 是AI_1_1中的时间.大于0则自定义时间)
		/// </summary>
		public float Cd;

		/// <summary>
		///  技能使用的最小距离，目前使用的目标组3才有用
		/// </summary>
		public float MinDistance;

		/// <summary>
		///  技能使用的距离,目前使用的目标组3才有用
		/// </summary>
		public float Distance;

		/// <summary>
		///  持续时间
		/// </summary>
		public float Duration;

		/// <summary>
		///  伤害系数
		/// </summary>
		public float DamageRate;

		/// <summary>
		///  会被障碍物阻挡
		/// </summary>
		public int CanObstacle;

		/// <summary>
		///  可以主动进攻的受击方
		/// </summary>
		public short CanHit;

		/// <summary>
		///  可以被受击的方
		/// </summary>
		public short CanBeHurt;

		/// <summary>
		///  技能期间能否移动
		/// </summary>
		public short CanMove;

		/// <summary>
		///  击中Id
		/// </summary>
		public int HitId;

		/// <summary>
		///  死亡Id
		/// </summary>
		public int DieId;

		/// <summary>
		///  技能震动
		/// </summary>
		public int VibrateId;

		/// <summary>
		/// Free-form string; this class gives it no structure.
		/// </summary>
		public string Param;

	}
}
