namespace ETHotfix
{
	/// <summary>
	/// Table of FashionBootsConfig rows keyed by Id; it adds nothing to ACategory.
	/// </summary>
	[ETModel.Config(-1073741824)]
	public  class FashionBootsConfigCategory : ACategory<FashionBootsConfig>
	{
	}

	/// <summary>
	/// One boots row. A string column left unset stays null, so check Path and Desc before use.
	/// </summary>
	public class FashionBootsConfig : IConfig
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
