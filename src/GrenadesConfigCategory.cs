namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class GrenadesConfigCategory : ACategory<GrenadesConfig>
	{
	}

	/// <summary>
	/// One grenade row. velocity and Speed are two separate columns, so do not merge them.
	/// Duration, CD, Distance and Range are floats, while Num is an int count. FlipSound and
	/// ExplosionSound are ints, so the sound rows they name must keep their Id within int range.
	/// </summary>
	public class GrenadesConfig : IConfig
	{
		/// <summary>
		///  道具ID
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  名字
		/// </summary>
		public string Name;

		/// <summary>
		///  运行时路径
		/// </summary>
		public string Model;

		/// <summary>
		///  特效
		/// </summary>
		public string Effect;

		/// <summary>
		///  图标
		/// </summary>
		public string Icon;

		/// <summary>
		///  类型
		/// </summary>
		public int GrenadeType;

		/// <summary>
		///  持续时间
		/// </summary>
		public float Duration;

		/// <summary>
		///  冷却时间
		/// </summary>
		public float CD;

		/// <summary>
		///  距离
		/// </summary>
		public float Distance;

		/// <summary>
		///  作用范围
		/// </summary>
		public float Range;

		/// <summary>
		///  速度
		/// </summary>
		public float velocity;

		/// <summary>
		///  作用
		/// </summary>
		public int Attack;

		/// <summary>
		///  击打
		/// </summary>
		public int HitId;

		/// <summary>
		///  爆炸
		/// </summary>
		public int HitDieId;

		/// <summary>
		///  爆炸特效
		/// </summary>
		public string BombEffect;

		/// <summary>
		///  数量
		/// </summary>
		public int Num;

		/// <summary>
		///  槽
		/// </summary>
		public string Slot;

		/// <summary>
		///  飞行速度
		/// </summary>
		public float Speed;

		/// <summary>
		///  抛起音效
		/// </summary>
		public int FlipSound;

		/// <summary>
		///  爆炸音效
		/// </summary>
		public int ExplosionSound;

	}
}
