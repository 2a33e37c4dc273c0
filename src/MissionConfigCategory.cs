namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class MissionConfigCategory : ACategory<MissionConfig>
	{
	}

	/// <summary>
	/// One level. FogId, RainId and PropertyId are ints naming rows in MissionFogConfig,
	/// MissionRainConfig and MissionPropertyConfig, so those tables' long Ids must fit in int.
	/// LimitTime is a float in seconds, so 90.5 is allowed. FlashTime is jagged, so inner arrays
	/// may differ in length. IsBossMission is a byte and cannot be negative.
	/// </summary>
	public class MissionConfig : IConfig
	{
		/// <summary>
		///  关卡ID
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  关卡名称
		/// </summary>
		public string Name;

		/// <summary>
		///  关卡场景路径
		/// </summary>
		public string MissionPath;

		/// <summary>
		///  MonPoints路径
		/// </summary>
		public string PointsPath;

		/// <summary>
		///  任务ID
		/// </summary>
		public int[] TaskIDs;

		/// <summary>
		///  挑战ID
		/// </summary>
		public int[] ChallengeIDs;

		/// <summary>
		///  章节
		/// </summary>
		public int chapterId;

		/// <summary>
		///  关卡倒计时（秒）
		/// </summary>
		public float LimitTime;

		/// <summary>
		///  触发器ID
		/// </summary>
		public int TriggerId;

		/// <summary>
		///  基础等级
		/// </summary>
		public int BaseLevel;

		/// <summary>
		///  属性配表ID
		/// </summary>
		public int PropertyId;

		/// <summary>
		///  属性配表ID
		/// </summary>
		public int PropertyNpcId;

		/// <summary>
		///  运输车属性配表ID
		/// </summary>
		public int PropertyTransportId;

		/// <summary>
		///  雾效ID
		/// </summary>
		public int FogId;

		/// <summary>
		///  雨效ID
		/// </summary>
		public int RainId;

		/// <summary>
		///  闪光刺杀时间
		/// </summary>
		public int[][] FlashTime;

		/// <summary>
		///  对话表ID
		/// </summary>
		public int DialogueId;

		/// <summary>
		///  关卡道具组
		/// </summary>
		public int dropId;

		/// <summary>
		///  关卡时间
		/// </summary>
		public string MissionTime;

		/// <summary>
		///  关卡地点
		/// </summary>
		public string MissionPlace;

		/// <summary>
		///  小队信息
		/// </summary>
		public string MissionTeam;

		/// <summary>
		///  字幕渐入时间
		/// </summary>
		public float SubtitleFadeInTime;

		/// <summary>
		///  字幕持续时间
		/// </summary>
		public float SubtitleDuration;

		/// <summary>
		///  字幕渐出时间
		/// </summary>
		public float SubtitleFadeOutTime;

		/// <summary>
		///  小地图ID
		/// </summary>
		public int miniMapId;

		/// <summary>
		///  小地图地址
		/// </summary>
		public string miniMapPath;

		/// <summary>
		///  选关界面的描述
		/// </summary>
		public string Des;

		/// <summary>
		///  背景音乐
		/// </summary>
		public int SoundId;

		/// <summary>
		///  选关界面图标
		/// </summary>
		public string MissionIcon;

		/// <summary>
		///  是否是boss关
		/// </summary>
		public byte IsBossMission;

		public float AdvertisingBoxPro;

		public float FarClipPlane;

		public float FollowHeight;

		public float FollowDistance;

		public float ReadyHeight;

		public float ReadyDistance;

	}
}
