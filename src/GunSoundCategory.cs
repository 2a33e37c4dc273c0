namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class GunSoundCategory : ACategory<GunSound>
	{
	}

	/// <summary>
	/// Every sound column is an int, so the sound rows named here must keep their Id within int
	/// range.
	/// </summary>
	public class GunSound: IConfig
	{
		/// <summary>
		///  枪声id（=GunConfig的Id）
		/// </summary>
		public long Id { get; set; }
		/// <summary>
		///  射击音效id
		/// </summary>
		public int FireSoundId;
		/// <summary>
		///  换弹药声音
		/// </summary>
		public int ReloadSoundId;
		/// <summary>
		///  最后一发音效
		/// </summary>
		public int LastBulletSoundId;
		/// <summary>
		///  空枪音效
		/// </summary>
		public int FireEmptySoundId;
		/// <summary>
		///  压枪声音
		/// </summary>
		public int CoverFire;
		/// <summary>
		///  枪械开火前短暂过渡声音
		/// </summary>
		public int BeforFireSound;

	}
}
