namespace ETHotfix
{
	[ETModel.Config(-1073741756)]
	public  class UnitConfigCategory : ACategory<UnitConfig>
	{
	}

	/// <summary>
	/// Position, Height and Weight are ints. Position and Weight hold the listed categories, not
	/// measurements.
	/// </summary>
	public class UnitConfig : IConfig
	{
		/// <summary>
		///  单位Id
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  类型名称
		/// </summary>
		public string Name;

		/// <summary>
		///  描述
		/// </summary>
		public string Desc;

		/// <summary>
		///  常规1步行、常规2跑步/追踪常规3抽烟、常规4吃喝
		/// </summary>
		public int Position;

		/// <summary>
		///  身高*高度
		/// </summary>
		public int Height;

		/// <summary>
		///  体型类型1瘦、2正常、3矮胖 双击击飞强度
		/// </summary>
		public int Weight;

	}
}
