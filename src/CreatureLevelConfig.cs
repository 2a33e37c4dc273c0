//自动生成代码 不要修改

namespace ETHotfix
{
	[Config((int)(ETHotfix.ConfigType.Json))]
	public class CreatureLevelConfigCategory : ACategory<CreatureLevelConfig>
	{
		
	}

	/// <summary>
	/// Only Id is unique, so Level and CreatureID are ordinary fields that several rows may share.
	/// </summary>
	public class CreatureLevelConfig: IConfig
	{
		public long Id { get; set; }
		public int Level;
		public int CreatureID;
		public int BaseHp;
		public int Attack;
		public float Crit;
		public int Defence;
		public int Cure;
		public float Physique;
		public int itemId;
		public int Count;
		public int AddPoint;
		/// <summary>
		/// Probability and TeamSkillId are int arrays and LimitProperty is a float array, each
		/// sized by its row.
		/// </summary>
		public int[] Probability;
		public int[] TeamSkillId;
		public int LimitAccountLevel;
		public float[] LimitProperty;
	}
	
}
