namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class GunBodyConfigCategory : ACategory<GunBodyConfig>
	{
	}

	/// <summary>
	/// Body stats for one gun. ClipCount is a float here, while GunLevelConfig.ClipCount is an int,
	/// so copying between them needs an explicit cast. AutoReloadAmountPersecond is per second: at
	/// 5 a second, refilling 30 rounds takes 6 seconds once AutoReloadDelayTime has passed.
	/// IsResolved is a short and IsOverHeating a byte.
	/// </summary>
	public class GunBodyConfig : IConfig
	{
		public long Id { get; set; }

		/// <summary>
		///  射速
		/// </summary>
		public float FireRate;

		/// <summary>
		///  弹药数
		/// </summary>
		public float ClipCount;

		/// <summary>
		///  总弹药数量
		/// </summary>
		public int SumClipCount;

		/// <summary>
		///  子弹消耗数量
		/// </summary>
		public int BulletCost;

		/// <summary>
		///  填弹时间（换弹间隔）
		/// </summary>
		public float ReLoadTime;

		/// <summary>
		///  分散角度（°）
		/// </summary>
		public float ScatteringAngleHorz;

		/// <summary>
		///  攻击
		/// </summary>
		public int[] Attack;

		/// <summary>
		///  距离
		/// </summary>
		public float Range;

		/// <summary>
		///  依据扩散
		/// </summary>
		public float Accuracy;

		/// <summary>
		///  是否连续射击（是否可持续射击不放弹匣）
		/// </summary>
		public int IsContinuousFire;

		/// <summary>
		///  枪名称
		/// </summary>
		public string Name;

		/// <summary>
		///  枪描述
		/// </summary>
		public string Desc;

		/// <summary>
		///  枪身旋转
		/// </summary>
		public float[] Rotation;

		/// <summary>
		///  枪身位移
		/// </summary>
		public float[] Position;

		public int MainGun;

		/// <summary>
		///  是否显示在界面上
		/// </summary>
		public int IsShowOnUI;

		/// <summary>
		///  是否已分解
		/// </summary>
		public short IsResolved;

		/// <summary>
		///  获取方式
		/// </summary>
		public string Way;

		/// <summary>
		///  弹匣图标
		/// </summary>
		public string ClipIcon;

		/// <summary>
		///  持续换弹每秒增加的弹药数
		/// </summary>
		public int AutoReloadAmountPersecond;

		/// <summary>
		///  持续换弹开始前等待时间
		/// </summary>
		public float AutoReloadDelayTime;

		/// <summary>
		///  换弹暂停时生成的特效路径
		/// </summary>
		public string ReloadFX;

		/// <summary>
		///  是否为过热枪
		/// </summary>
		public byte IsOverHeating;

	}
}
