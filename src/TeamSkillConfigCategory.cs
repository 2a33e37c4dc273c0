namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class TeamSkillConfigCategory : ACategory<TeamSkillConfig>
	{
		/// <summary>
		/// Builds a new array on every call. 101 to 109 sit between 1 and 2, so the list is not in
		/// numeric order.
		/// </summary>
		protected override int[] GetMultipleTableId() { return new int[]{1,101,102,103,104,105,106,107,108,109,2,3,4,5,6,}; }
	}

	public class TeamSkillConfig : IConfig
	{
		/// <summary>
		///  技能等级Id
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  技能数值
		/// </summary>
		public float Value;

		/// <summary>
		///  技能被动Id
		/// </summary>
		public int PassiveitySkillId;

		/// <summary>
		///  参数
		/// </summary>
		public string Parameter;

		/// <summary>
		///  升级需要的物品Id
		/// </summary>
		public int ItemId;

		/// <summary>
		///  升级需要的道具数量
		/// </summary>
		public int Count;

		/// <summary>
		///  限制技能等级
		/// </summary>
		public int LimitCharacterLevel;

	}
}
