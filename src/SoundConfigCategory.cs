namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class SoundConfigCategory : ACategory<SoundConfig>
	{
	}

	/// <summary>
	/// Id is a long, but other tables store sound ids as ints, which is the reason for the limit
	/// noted here.
	/// </summary>
	public class SoundConfig : IConfig
	{
		/// <summary>
		///  最多支持int值
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  Sound文件夹下的路径
		/// </summary>
		public string Path;

		/// <summary>
		///  建议设置为0.3， 0代表声音静音， 1表示最大声音
		/// </summary>
		public float Volume;

	}
}
