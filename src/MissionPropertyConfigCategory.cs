namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class MissionPropertyConfigCategory : ACategory<MissionPropertyConfig>
	{
	}

	/// <summary>
	/// Every column is a float factor. As a factor, 1.5 on a base of 200 gives 300, and 1 leaves
	/// the base unchanged.
	/// </summary>
	public class MissionPropertyConfig : IConfig
	{
		/// <summary>
		///  唯一id，MissionConfig的属性ID
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  小怪血量系数
		/// </summary>
		public float HPFactor;

		/// <summary>
		///  小怪伤害
		/// </summary>
		public float DamageFactor;

		/// <summary>
		///  伪npc移动速度
		/// </summary>
		public float MoveSpeedFactor;

		/// <summary>
		///  伪npc血量
		/// </summary>
		public float NpcHPFactor;

		/// <summary>
		///  伪npc伤害系数
		/// </summary>
		public float NpcDamageFactor;

		/// <summary>
		///  运输车血量系数
		/// </summary>
		public float TransportHPFactor;

		/// <summary>
		///  运输车伤害
		/// </summary>
		public float TransportDamageFactor;

	}
}
