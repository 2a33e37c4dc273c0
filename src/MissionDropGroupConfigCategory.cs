namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class MissionDropGroupConfigCategory : ACategory<MissionDropGroupConfig>
	{
	}

	/// <summary>
	/// The three drop levels share one shape: each inner array of DropLevel_n is a groupId followed
	/// by a count, so {12, 3} reads as three from group 12.
	/// </summary>
	public class MissionDropGroupConfig : IConfig
	{
		/// <summary>
		///  掉落组ID
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  对应ItemConfig
		/// </summary>
		public string Name;

		/// <summary>
		///  概率
		/// </summary>
		public int[] Precent_1;

		/// <summary>
		///  groupId|数量  总共掉落5个物品，|分割，表示互斥关系。
		/// </summary>
		public int[][] DropLevel_1;

		/// <summary>
		///  概率
		/// </summary>
		public int[] Precent_2;

		/// <summary>
		///  groupId|数量  总共掉落5个物品，|分割，表示互斥关系。
		/// </summary>
		public int[][] DropLevel_2;

		/// <summary>
		///  概率
		/// </summary>
		public int[] Precent_3;

		/// <summary>
		///  groupId|数量  总共掉落5个物品，|分割，表示互斥关系。
		/// </summary>
		public int[][] DropLevel_3;

	}
}
