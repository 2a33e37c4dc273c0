namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class FashionOtherConfigCategory : ACategory<FashionOtherConfig>
	{
	}

	/// <summary>
	/// Same shape as the other fashion rows, plus SlotName, the one column they lack.
	/// </summary>
	public class FashionOtherConfig : IConfig
	{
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
		///  槽
		/// </summary>
		public string SlotName;

		/// <summary>
		///  说明
		/// </summary>
		public string Desc;

	}
}
