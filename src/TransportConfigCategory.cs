namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class TransportConfigCategory : ACategory<TransportConfig>
	{
	}

	/// <summary>
	/// One vehicle or pseudo-NPC. Several columns carry sentinel values, as their notes say, so 0
	/// or -1 there is not a plain quantity and must be checked before it is used in arithmetic.
	/// Offset is an int array, so positions are whole units, while all speeds are floats.
	/// </summary>
	public class TransportConfig : IConfig
	{
		/// <summary>
		///  唯一id+team属性id
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  真实坐标
		/// </summary>
		public int[] Offset;

		/// <summary>
		///  展示模型
		/// </summary>
		public string ShowModel;

		/// <summary>
		///  预制体物体模型（可留空）
		/// </summary>
		public string Model;

		/// <summary>
		///  类型
		/// </summary>
		public string Class;

		/// <summary>
		///  代码修改坐标模型的系数
		/// </summary>
		public float modelScale;

		/// <summary>
		///  是否可以被击打（1 是  0 否）
		/// </summary>
		public int IsCanHit;

		/// <summary>
		///  阵营（0是敌人）（1是友方）
		/// </summary>
		public int team;

		/// <summary>
		///  1.伪NPC 2运输车 3压扁车
		/// </summary>
		public int Type;

		/// <summary>
		///  血量
		/// </summary>
		public int Hp;

		/// <summary>
		///  初始血量比例（传统运输车有效，压扁车无效）
		/// </summary>
		public int InitHp;

		/// <summary>
		///  位置是否固定（0 位置固定  1有行走AI）
		/// </summary>
		public int Fix;

		/// <summary>
		///  移动速度
		/// </summary>
		public float MoveSpeed;

		/// <summary>
		///  转弯速度
		/// </summary>
		public float TurnSpeed;

		/// <summary>
		///  压扁车坦克类履带行驶速度
		/// </summary>
		public float TrackSpeed;

		/// <summary>
		///  压扁车坦克类轮子速度
		/// </summary>
		public float WheelSpeed;

		/// <summary>
		///  坦克类炮台转向速度
		/// </summary>
		public float HeadTurnSpeed;

		/// <summary>
		///  坦克类炮台边转边回正的最大角度
		/// </summary>
		public float TrunCanGun;

		/// <summary>
		///  压扁车使用大炮（-1 为不使用大炮）
		/// </summary>
		public int GunId;

		/// <summary>
		///  开始自动射击的距离（大于零有效开启自动射击）
		/// </summary>
		public float MinShootDis;

		/// <summary>
		///  开火时车身最大偏转角度，大于零有效压扁车有效开火偏转度
		/// </summary>
		public float LimitTurnBody;

		/// <summary>
		///  Ai类型（ 1 poseAI (1.1为停止行动 1.2为制定行动)  2 coachPath 行走AI 3一次性点到点单次移动  501 steerpath  500 无AI）
		/// </summary>
		public int AiId;

		/// <summary>
		///  类Param参数
		/// </summary>
		public string Param;

		/// <summary>
		///  被击打时的OtherHit Id
		/// </summary>
		public int HitId;

		/// <summary>
		///  被消灭时的OtherHit Id
		/// </summary>
		public int DieId;

		/// <summary>
		///  默认放在脚底的音效方案，枪类:穿越 ，NPC：无，提供在挨打和爆破时播放音效方案为Id
		/// </summary>
		public int SoundPlanId;

		/// <summary>
		///  攻击技能优先级
		/// </summary>
		public int HitPriority;

	}
}
