namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class ItemGroupConfigCategory : ACategory<ItemGroupConfig>
	{
	}

	/// <summary>
	/// Items is jagged, so each inner array may have its own length.
	/// </summary>
	public class ItemGroupConfig : IConfig
	{
		/// <summary>
		///  道具组ID
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  游戏内掉落的道具
		/// </summary>
		public int[][] Items;

	}
}
