namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class HitSoundConfigCategory : ACategory<HitSoundConfig>
	{
	}

	/// <summary>
	/// Same surface columns as HitEffectConfig, but each holds ints rather than strings.
	/// </summary>
	public class HitSoundConfig : IConfig
	{
		/// <summary>
		///  id
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  默认
		/// </summary>
		public int[] Default;

		/// <summary>
		///  肉类
		/// </summary>
		public int[] Flesh;

		/// <summary>
		///  混凝土
		/// </summary>
		public int[] Concrete;

		/// <summary>
		///  金属
		/// </summary>
		public int[] Metal;

	}
}
