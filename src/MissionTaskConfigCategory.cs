namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class MissionTaskConfigCategory : ACategory<MissionTaskConfig>
	{
	}

	/// <summary>
	/// Class and Param are free strings, and nothing in this class checks them.
	/// </summary>
	public class MissionTaskConfig : IConfig
	{
		/// <summary>
		///  任务ID
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  任务描述
		/// </summary>
		public string TaskDesc;

		/// <summary>
		///  任务类型，数值和功能确定
		/// </summary>
		public string Class;

		/// <summary>
		///  成功耗时（秒）
		/// </summary>
		public int Time;

		/// <summary>
		///  任务完成条件值
		/// </summary>
		public int TaskValue;

		/// <summary>
		///  参数
		/// </summary>
		public string Param;

		/// <summary>
		///  奖励
		/// </summary>
		public int RewardExp;

		/// <summary>
		///  是否是boss任务
		/// </summary>
		public byte IsBossTask;

		/// <summary>
		/// A float, unlike Time above, which holds whole seconds in an int.
		/// </summary>
		public float ReActiveTipTime;

	}
}
