namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class GunBattleConfigCategory : ACategory<GunBattleConfig>
	{
	}

	/// <summary>
	/// One gun's battle setup. The coded columns do not share a base: SRoladType, GunType and
	/// ShowGunType count from 0, while BulletType counts from 1, so 0 is not among the listed
	/// bullet types. ShakeRange is in degrees, so 2 means 2 degrees, not radians. FireRandom is a
	/// float array of unfixed length. SoundPlanId is an int, so the plan it names must fit in int.
	/// </summary>
	public class GunBattleConfig : IConfig
	{
		/// <summary>
		///  枪械Id
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  枪械名称
		/// </summary>
		public string Name;

		/// <summary>
		///  枪械方法类（脚本）
		/// </summary>
		public string GunClass;

		/// <summary>
		///  枪械路径
		/// </summary>
		public string Model;

		/// <summary>
		///  结算界面显示枪械路径
		/// </summary>
		public string ShowModel;

		/// <summary>
		///  枪械试用展示路径
		/// </summary>
		public string TryUseMode;

		/// <summary>
		///  图标
		/// </summary>
		public string Icon;

		/// <summary>
		///  枪口特效路径
		/// </summary>
		public string MuzzleFlash;

		/// <summary>
		///  弹道特效路径
		/// </summary>
		public string CartridgeEffect;

		/// <summary>
		///  拿起枪的绑点
		/// </summary>
		public string TakeUpSlot;

		/// <summary>
		///  收起枪的绑点
		/// </summary>
		public string PutDownSlot;

		/// <summary>
		///  0:步枪 1:散弹枪 2:机枪
		/// </summary>
		public int SRoladType;

		/// <summary>
		///  0:英雄 1:副武器 2:坦克
		/// </summary>
		public int GunType;

		/// <summary>
		///  0 不显示，1英雄展示，2坦克展示
		/// </summary>
		public int ShowGunType;

		/// <summary>
		///  子弹类型（1：子弹 2：箭 3：喷射 4：导弹）
		/// </summary>
		public int BulletType;

		/// <summary>
		///  子弹Id
		/// </summary>
		public int BulletId;

		/// <summary>
		///  射击延迟时间
		/// </summary>
		public float ShootDelay;

		/// <summary>
		///  切换 收起 枪的时间
		/// </summary>
		public float PutDownTime;

		/// <summary>
		///  枪械拿起时间
		/// </summary>
		public float TakeOutTime;

		/// <summary>
		///  枪射击声音方案
		/// </summary>
		public int SoundPlanId;

		/// <summary>
		///  赛跑移动速度（m/s）
		/// </summary>
		public float MoveSpeed;

		/// <summary>
		///  自动换弹数量
		/// </summary>
		public int AutoReloadCount;

		/// <summary>
		///  是否显示在界面上
		/// </summary>
		public int IsShowOnUI;

		/// <summary>
		///  枪械装饰路径
		/// </summary>
		public string DecoratePath;

		/// <summary>
		///  枪械装饰绑点
		/// </summary>
		public string DecorateSlot;

		/// <summary>
		///  装饰隐藏的部分
		/// </summary>
		public string DecorateHideSlot;

		/// <summary>
		///  震动总时长
		/// </summary>
		public float ShakeTotalTime;

		/// <summary>
		///  震动幅度（度）
		/// </summary>
		public float ShakeRange;

		/// <summary>
		///  枪口特效是否绑定（不绑定在发射子弹后生成的第一瞬间可见）
		/// </summary>
		public byte BindMuzzleFlash;

		/// <summary>
		///  随机值
		/// </summary>
		public float[] FireRandom;

	}
}
