//自动生成代码 不要修改

namespace ETHotfix
{
	/// <summary>
	/// The rows are loaded from the asset named CreatureHitConfig.
	/// </summary>
	[Config((int)(ETHotfix.ConfigType.Json))]
	public class CreatureHitConfigCategory : ACategory<CreatureHitConfig>
	{
		
	}

	public class CreatureHitConfig: IConfig
	{
		public long Id { get; set; }
		public int Cd;
		/// <summary>
		/// DieAnimation is the only array field, and StrikePow is the only float.
		/// </summary>
		public int[] DieAnimation;
		public int HorizPower;
		public int VertPower;
		public int HitEffectId;
		public int DieEffectId;
		public int HideDieModel;
		public int UseDeadDoll;
		public float StrikePow;
		public int HitVibrateId;
	}
	
}
