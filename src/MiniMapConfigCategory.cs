namespace ETHotfix
{
	[ETModel.Config(-1073741756)]
	public  class MiniMapConfigCategory : ACategory<MiniMapConfig>
	{
	}

	/// <summary>
	/// Id is a long and must equal the scale factor, so only whole scales such as 2 or 4 can be
	/// expressed; 1.5 cannot.
	/// </summary>
	public class MiniMapConfig : IConfig
	{
		/// <summary>
		///  唯一id一定要等于缩放倍数
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  地图宽度
		/// </summary>
		public float terrainW;

		/// <summary>
		///  地图高度
		/// </summary>
		public float terrainH;

		/// <summary>
		///  小地图宽度
		/// </summary>
		public float miniW;

		/// <summary>
		///  小地图高度
		/// </summary>
		public float miniH;

		/// <summary>
		///  小地图开始坐标X
		/// </summary>
		public float startX;

		/// <summary>
		///  小地图开始坐标Y
		/// </summary>
		public float startY;

	}
}
