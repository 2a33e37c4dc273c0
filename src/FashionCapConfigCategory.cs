namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class FashionCapConfigCategory : ACategory<FashionCapConfig>
	{
	}

	/// <summary>
	/// One cap row. ZombieConfig.DefaultFashionCapId is an int, so a cap Id named there must fit in
	/// int.
	/// </summary>
	public class FashionCapConfig : IConfig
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
		///  路径
		/// </summary>
		public string Path;

		/// <summary>
		///  说明
		/// </summary>
		public string Desc;

	}
}
