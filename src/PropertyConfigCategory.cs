namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class PropertyConfigCategory : ACategory<PropertyConfig>
	{
	}

	/// <summary>
	/// Value is a float for both value types, so an integer property still arrives as a float and
	/// needs rounding where an int is wanted.
	/// </summary>
	public class PropertyConfig : IConfig
	{
		/// <summary>
		///  唯一id 用来配置怪物
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  因为属性相乘了支持小数 已乘1000
		/// </summary>
		public int PropertyID;

		/// <summary>
		///  备注
		/// </summary>
		public string Desc;

		/// <summary>
		///  属性主类型 1 玩家属性 2 怪物属性 3城墙属性
		/// </summary>
		public int Type;

		/// <summary>
		///  属性小类型 玩家基础属性、天赋属性、技能属性 怪物基础属性、技能属性、阵型属性
		/// </summary>
		public int SupType;

		/// <summary>
		///  属性值类型，已乘1000 1 整型  2百分比
		/// </summary>
		public int ValueType;

		/// <summary>
		///  值
		/// </summary>
		public float Value;

	}
}
