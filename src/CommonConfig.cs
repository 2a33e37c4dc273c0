//自动生成代码 不要修改

namespace ETHotfix
{
	/// <summary>
	/// GetOne on this category returns the first row in dictionary order and throws
	/// InvalidOperationException when the asset has no rows.
	/// </summary>
	[Config((int)(ETHotfix.ConfigType.Server))]
	public class CommonConfigCategory : ACategory<CommonConfig>
	{
		
	}

	public class CommonConfig: IConfig
	{
		public long Id { get; set; }
		public float DamDirDuration;
		public int GridHp;
		/// <summary>
		/// RecoverHP is an int array and RecoverTiming is a float array, and nothing in the type
		/// keeps them the same length.
		/// </summary>
		public int[] RecoverHP;
		public float[] RecoverTiming;
		public float SeriouslyHp;
		public float BeHitInterval;
		public float DamageTeamFactor;
		public int[] IdleInterval;
		public int StoreRefreshTime;
		public int ResurgenceGold;
		public int ResCountdown;
		public int PhysiqueId;
		public int[] FlashSoundId;
		public float TeamerRecover;
		public float PickDis;
		public float TaskPickDis;
		public float ChariotTimeLimit;
		public float ChariotNoResurgenceLimit;
		public int ResurgenceBuffID;
		public float StoreDiscount;
		public int AdvertisingBoxId;
		public int AdvertisingBoxCount;
		public int AdvertisingMoneyCount;
		public int AdTeamerResCount;
		public string TeamerResEffect;
		/// <summary>
		/// ProjectorFX_ClipRate is a string, not a number like the other rate fields.
		/// </summary>
		public string ProjectorFX_ClipRate;
		public float MinOffLineRewardSec;
		public float MaxOffLineSec;
		public int ChargeDailyCount;
		public int TryGunCount;
		/// <summary>
		/// The lengths of ChariotLevelCDTime and OverTimeShakeParam are set only by the asset.
		/// </summary>
		public int[] ChariotLevelCDTime;
		public string OverTimeEffect;
		public int OverTimeDelay;
		public float[] OverTimeShakeParam;
		public int ChargeId;
	}
	
}
