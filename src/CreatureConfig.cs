//自动生成代码 不要修改

namespace ETHotfix
{
	/// <summary>
	/// Rows are stored under typeof(CreatureConfig), so ConfigUtility.TryGet&lt;CreatureConfig&gt;
	/// returns them already cast.
	/// </summary>
	[Config((int)(ETHotfix.ConfigType.Json))]
	public class CreatureConfigCategory : ACategory<CreatureConfig>
	{
		
	}

	/// <summary>
	/// Each row pairs a long Id with flat fields. Speed, CritRate and DodgeRate are floats, while
	/// CritValueRate is an int.
	/// </summary>
	public class CreatureConfig: IConfig
	{
		public long Id { get; set; }
		public string Name;
		public int CharacterID;
		public int BaseHp;
		public int Type;
		public int LockCreatureDieId;
		public float Speed;
		public int PowerLevel;
		public int PerceptionLevel;
		public int LifeLevel;
		public int WeaProficiencyLevel;
		public int GrappleProficiencyLevel;
		public int MainWeaponID;
		public int SupWeaponID;
		public int MissileID;
		public int HelmetID;
		public int AmmoPouchID;
		public int BootsID;
		public int CutterID;
		public int AIID;
		public int GrenadeID;
		public int BagID;
		public int Exp;
		public int IntensityType;
		public float CritRate;
		public int CritValueRate;
		public float DodgeRate;
		/// <summary>
		/// Skills and PassivitySkills are int arrays whose length can vary from row to row.
		/// </summary>
		public int[] Skills;
		public int SoundPlanId;
		public int[] PassivitySkills;
		public int DieSound;
		public int HitPriority;
	}
	
}
