namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class ItemConfigCategory : ACategory<ItemConfig>
	{
	}

	/// <summary>
	/// One item row. The icon field is lower case here, unlike Icon in other tables.
	/// </summary>
	public class ItemConfig : IConfig
	{
		/// <summary>
		///  道具ID
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  名称
		/// </summary>
		public string Name;

		/// <summary>
		///  介绍
		/// </summary>
		public string Desc;

		/// <summary>
		///  类型
		/// </summary>
		public int Type;

		/// <summary>
		///  子类型
		/// </summary>
		public int SubType;

		/// <summary>
		///  品质， 
		/// </summary>
		public int Quality;

		/// <summary>
		///  资源相对路径
		/// </summary>
		public string Model;

		/// <summary>
		///  道具特效
		/// </summary>
		public string Effect;

		/// <summary>
		///  向上漂浮距离
		/// </summary>
		public float PositionY;

		/// <summary>
		///  道具大小
		/// </summary>
		public float Scale;

		/// <summary>
		///  旋转
		/// </summary>
		public float[] Rotation;

		/// <summary>
		///  旋转速度
		/// </summary>
		public float Speed;

		/// <summary>
		///  图标
		/// </summary>
		public string icon;

		/// <summary>
		///  道具值
		/// </summary>
		public string Param;

		/// <summary>
		///  每个地图为组，15,8所有地图通用
		/// </summary>
		public int ValueType;

		/// <summary>
		/// A short, so the value must lie between -32768 and 32767.
		/// </summary>
		public short AutoDetoryTime;

		/// <summary>
		/// Also a short, held as a number rather than a bool.
		/// </summary>
		public short AutoPickup;

	}
}
