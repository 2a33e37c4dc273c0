namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class MissionTriggerConfigCategory : ACategory<MissionTriggerConfig>
	{
		/// <summary>
		/// Builds a new array on every call. The list is not sorted: 1, 2 and 3 precede their own
		/// 1xx–3xx ids, 10001 follows 1, 4xx and 5xx stand alone, and 9999 ends it.
		/// </summary>
		protected override int[] GetMultipleTableId() { return new int[]{1,10001,101,102,103,104,105,106,2,201,202,203,204,205,206,3,301,302,303,304,305,306,401,402,403,404,405,406,501,502,503,504,505,506,9999,}; }
	}

	/// <summary>
	/// Each type string goes with the param string beside it, and there are exactly two condition
	/// slots.
	/// </summary>
	public class MissionTriggerConfig : IConfig
	{
		/// <summary>
		///  ID 1~5
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  触发类型
		/// </summary>
		public string TriggerType;

		/// <summary>
		///  触发类型的参数
		/// </summary>
		public string TriggerParam;

		/// <summary>
		///  条件1
		/// </summary>
		public string ConditionType1;

		/// <summary>
		///  条件1参数
		/// </summary>
		public string ConditionParam1;

		/// <summary>
		///  条件2
		/// </summary>
		public string ConditionType2;

		/// <summary>
		///  条件2参数
		/// </summary>
		public string ConditionParam2;

	}
}
