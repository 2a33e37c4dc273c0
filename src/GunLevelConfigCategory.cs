namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class GunLevelConfigCategory : ACategory<GunLevelConfig>
	{
	}

	/// <summary>
	/// One level of one gun. Id is a long while GunTid is an int, so a gun Id referenced through
	/// GunTid must fit in int. ClipCount is an int here, unlike GunBodyConfig.ClipCount.
	/// </summary>
	public class GunLevelConfig : IConfig
	{
		/// <summary>
		///  一级枪械Id
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  一级枪械Id
		/// </summary>
		public int GunTid;

		/// <summary>
		///  枪械等级
		/// </summary>
		public int Level;

		/// <summary>
		///  枪械品质
		/// </summary>
		public int Quality;

		/// <summary>
		///  跑动攻击距离
		/// </summary>
		public int AtkDistance;

		/// <summary>
		///  攻击
		/// </summary>
		public int[] Attack;

		/// <summary>
		///  射速
		/// </summary>
		public float FireRate;

		/// <summary>
		///  弹药数
		/// </summary>
		public int ClipCount;

		/// <summary>
		///  填弹时间（换弹间隔）
		/// </summary>
		public float ReLoadTime;

		/// <summary>
		///  穿透次数
		/// </summary>
		public int PenetratingCount;

		/// <summary>
		///  击退
		/// </summary>
		public int IsHitBack;

		/// <summary>
		///  升级所需物品ID
		/// </summary>
		public int itemId;

		/// <summary>
		///  升级所需物品数量
		/// </summary>
		public int Count;

		/// <summary>
		///  分解4把所得枪械数量
		/// </summary>
		public int ResolveCount;

	}
}
