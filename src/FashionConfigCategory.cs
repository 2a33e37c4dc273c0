namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class FashionConfigCategory : ACategory<FashionConfig>
	{
	}

	/// <summary>
	/// Unlike the cap, boots and other fashion rows, this one has no Desc field.
	/// </summary>
	public class FashionConfig : IConfig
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

	}
}
