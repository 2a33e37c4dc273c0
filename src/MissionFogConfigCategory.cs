namespace ETHotfix
{
	/// <summary>
	/// Its Config argument differs from most tables here; MissionRainConfigCategory carries the
	/// same one.
	/// </summary>
	[ETModel.Config(-2147483648)]
	public  class MissionFogConfigCategory : ACategory<MissionFogConfig>
	{
	}

	public class MissionFogConfig : IConfig
	{
		/// <summary>
		///  唯一id，MissionConfig的fogId
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  描述
		/// </summary>
		public string Desc;

		/// <summary>
		///  浓度
		/// </summary>
		public float FogDensity;

		/// <summary>
		///  颜色
		/// </summary>
		public int[] FogColor;

		/// <summary>
		///  雾开始距离
		/// </summary>
		public float FogStart;

		/// <summary>
		///  雾结束距离
		/// </summary>
		public float FogEnd;

		/// <summary>
		///  最大距离
		/// </summary>
		public float MaxDisDensity;

	}
}
