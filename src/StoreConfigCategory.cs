namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class StoreConfigCategory : ACategory<StoreConfig>
	{
	}

	/// <summary>
	/// RemainTime is in hours but Countdown is in seconds, so 24 hours of RemainTime equal 86400
	/// seconds of Countdown.
	/// </summary>
	public class StoreConfig : IConfig
	{
		/// <summary>
		///  唯一Id ，不同类型商城
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  储备物品名称
		/// </summary>
		public string Name;

		/// <summary>
		///  描述
		/// </summary>
		public string Desc;

		/// <summary>
		///  1今日特惠 2储备物品 3钻石兑换金币
		/// </summary>
		public int Type;

		/// <summary>
		///  储备物品的剩余时间 小时
		/// </summary>
		public int RemainTime;

		/// <summary>
		///  钻石花费
		/// </summary>
		public int Cost;

		/// <summary>
		///  物品ID
		/// </summary>
		public int ItemID;

		/// <summary>
		///  倒计时 已秒计算
		/// </summary>
		public int Countdown;

		/// <summary>
		///  数量
		/// </summary>
		public int Count;

		/// <summary>
		///  购买后的掉落组
		/// </summary>
		public int BoxdropId;

	}
}
