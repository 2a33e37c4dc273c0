//自动生成代码 不要修改

namespace ETHotfix
{
	/// <summary>
	/// The row type CreatureSound has no Config suffix, so the asset read is named CreatureSound.
	/// </summary>
	[Config((int)(ETHotfix.ConfigType.Json))]
	public class CreatureSoundCategory : ACategory<CreatureSound>
	{
		
	}

	public class CreatureSound: IConfig
	{
		public long Id { get; set; }
		/// <summary>
		/// Every field besides Id is an int array.
		/// </summary>
		public int[] BeHit;
		public int[] BeHFireHit;
		public int[] Assault;
		public int[] AvoidGrenade;
		public int[] DiscoverEnemy;
		public int[] DiscoverSniper;
		public int[] KillEnemy;
		public int[] HitEnemy;
		public int[] LowHP;
	}
	
}
