namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class PropertyLevelConfigCategory : ACategory<PropertyLevelConfig>
	{
	}

	/// <summary>
	/// MonsterID, Type and PropertyID are ints, so any row they name must keep its Id within int
	/// range.
	/// </summary>
	public class PropertyLevelConfig : IConfig
	{
		/// <summary>
		///  ai行为ID
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  怪物ID
		/// </summary>
		public int MonsterID;

		/// <summary>
		///  必须按顺序 1 属性ID
		/// </summary>
		public int Type;

		/// <summary>
		///  必须按顺序 2属性ID
		/// </summary>
		public int PropertyID;
	}
}
