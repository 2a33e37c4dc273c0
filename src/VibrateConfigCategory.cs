namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class VibrateConfigCategory : ACategory<VibrateConfig>
	{
	}

	/// <summary>
	/// Count is an int and Delay is a float, so the interval may be fractional.
	/// </summary>
	public class VibrateConfig : IConfig
	{
		/// <summary>
		///  Id
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  震动总次数
		/// </summary>
		public int Count;

		/// <summary>
		///  震动间隔
		/// </summary>
		public float Delay;

	}
}
