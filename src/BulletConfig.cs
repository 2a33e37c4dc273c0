//自动生成代码 不要修改

namespace ETHotfix
{
	[Config((int)(ETHotfix.ConfigType.Json))]
	public class BulletConfigCategory : ACategory<BulletConfig>
	{
		
	}

	/// <summary>
	/// The row has a long Id key, and the remaining members are plain public fields, not
	/// properties.
	/// </summary>
	public class BulletConfig: IConfig
	{
		public long Id { get; set; }
		public string Name;
		public string Model;
		public int IsSwordBullet;
		public int Velocity;
		public int Acceleration;
		public int FiringRange;
		public int Penetrating;
		public int BombRange;
		public float BombDamageRate;
		public int HitId;
		public int HitDieId;
		public int HitObstacleEffectId;
		public int CanHitShield;
		public string BombEffect;
		/// <summary>
		/// SplitRate is a short, unlike the int fields around it, so its values are limited to
		/// -32768 through 32767.
		/// </summary>
		public short SplitRate;
		public int SplitCount;
		public int SplitBulletId;
		public float SplitAngle;
		public float SplitHorz;
		public string Param;
		public string ScriptType;
	}
	
}
