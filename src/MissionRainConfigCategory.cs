namespace ETHotfix
{
	/// <summary>
	/// Shares MissionFogConfigCategory's Config argument.
	/// </summary>
	[ETModel.Config(-2147483648)]
	public  class MissionRainConfigCategory : ACategory<MissionRainConfig>
	{
	}

	/// <summary>
	/// One rain setting, selected through MissionConfig.RainId. hasFloorFog is a float even though
	/// it stands for a yes/no choice, so it is set numerically. FogColor is an int array, while
	/// every other numeric column is a float.
	/// </summary>
	public class MissionRainConfig : IConfig
	{
		/// <summary>
		///  唯一id，MissionConfig的rainId
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  描述
		/// </summary>
		public string Desc;

		/// <summary>
		///  初始速度
		/// </summary>
		public float DropStartSpeed;

		/// <summary>
		///  滴大小
		/// </summary>
		public float DropStartSize;

		/// <summary>
		///  速度变化模拟
		/// </summary>
		public float DropSimSpeed;

		/// <summary>
		///  模拟重力
		/// </summary>
		public float DropGravity;

		/// <summary>
		///  雨滴频率图
		/// </summary>
		public float DropRateOverTime;

		/// <summary>
		///  水花开始速度
		/// </summary>
		public float FloorsStartSpeed;

		/// <summary>
		///  水花大小
		/// </summary>
		public float FloorStartSize;

		/// <summary>
		///  水花变化速度模拟
		/// </summary>
		public float FloorSimSpeed;

		/// <summary>
		///  水花频率
		/// </summary>
		public float FloorRateOverTime;

		/// <summary>
		///  是否显示地面的水花
		/// </summary>
		public float hasFloorFog;

		/// <summary>
		///  雾浓度
		/// </summary>
		public float FogDensity;

		/// <summary>
		///  雾深度
		/// </summary>
		public float FogEnd;

		/// <summary>
		///  雾颜色
		/// </summary>
		public int[] FogColor;

		/// <summary>
		///  主动X速度，
		/// </summary>
		public float FogXSpeed;

		/// <summary>
		///  主动Y速度
		/// </summary>
		public float FogYSpeed;

		/// <summary>
		///  噪点
		/// </summary>
		public float NoiseAmount;

	}
}
