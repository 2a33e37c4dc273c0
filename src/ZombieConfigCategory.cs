namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class ZombieConfigCategory : ACategory<ZombieConfig>
	{
	}

	/// <summary>
	/// One zombie kind. The cap takes a single id, while the back and waist slots take id arrays.
	/// The Type values listed are 1, 2, 3 and 5, with no 4. Path is an array, so one row may name
	/// several models.
	/// </summary>
	public class ZombieConfig : IConfig
	{
		/// <summary>
		///  ID
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  殭屍名称
		/// </summary>
		public string Name;

		/// <summary>
		///  殭屍类
		/// </summary>
		public string ZombieClass;

		/// <summary>
		///  游戏中的模型路径
		/// </summary>
		public string[] Path;

		/// <summary>
		///  模型缩放
		/// </summary>
		public float Scale;

		/// <summary>
		///  攻击值
		/// </summary>
		public int Attack;

		/// <summary>
		///  追逐移动速度
		/// </summary>
		public float ChaseMoveSpeed;

		/// <summary>
		///  类型 1,1Ai 2,2Ai 3,Boss怪 5,NpcAi
		/// </summary>
		public int Type;

		/// <summary>
		///  怪物类型
		/// </summary>
		public int CreatureId;

		/// <summary>
		///  默认帽子
		/// </summary>
		public int DefaultFashionCapId;

		/// <summary>
		///  默认背部物件
		/// </summary>
		public int[] DefaultFashionBackId;

		/// <summary>
		///  默认腰部物件
		/// </summary>
		public int[] DefaultFashionWaistFID;

		/// <summary>
		///  默认腰部物件
		/// </summary>
		public int[] DefaultFashionWaistBID;

		/// <summary>
		///  脚步音效
		/// </summary>
		public int FootStepEffect;

		/// <summary>
		///  随机攻击音效
		/// </summary>
		public int[] RandomSounds;

		/// <summary>
		///  死亡震动
		/// </summary>
		public int DieVibrateID;

	}
}
