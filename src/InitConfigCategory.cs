namespace ETHotfix
{
	[ETModel.Config(-1073741756)]
	public  class InitConfigCategory : ACategory<InitConfig>
	{
	}

	/// <summary>
	/// ItemCounts[i] goes with ItemIds[i], so both arrays need the same length. For example, ids
	/// {5, 9} with counts {10, 1} give 10 of item 5 and 1 of item 9.
	/// </summary>
	public class InitConfig : IConfig
	{
		/// <summary>
		///  唯一id，客户端会读取最大值
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  玩家初始拥有的金币
		/// </summary>
		public int Money;

		/// <summary>
		///  玩家初始拥有的钻石
		/// </summary>
		public int Gold;

		/// <summary>
		///  玩家初始拥有的枪械
		/// </summary>
		public int GunId;

		/// <summary>
		///  玩家的ItemIds
		/// </summary>
		public int[] ItemIds;

		/// <summary>
		///  ItemIds增加的数量
		/// </summary>
		public int[] ItemCounts;

	}
}
