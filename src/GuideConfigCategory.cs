namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class GuideConfigCategory : ACategory<GuideConfig>
	{
	}

	/// <summary>
	/// One guide step. StepId and NextStepId are ints kept apart from the long Id, so the chain is
	/// followed by StepId, not by Id. IsMission, IsShowFinger, IsTouch, IsShowCloseBg and IsPuse
	/// are int flags. ShowFingerTrail is a byte, limited to 0–255. Positions and sizes are float
	/// arrays, and the row does not fix their length.
	/// </summary>
	public class GuideConfig : IConfig
	{
		/// <summary>
		///  引导id,不填不参与随机
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  注释
		/// </summary>
		public string Name;

		/// <summary>
		///  寻路类
		/// </summary>
		public string ClassName;

		/// <summary>
		///  参数
		/// </summary>
		public string Param;

		/// <summary>
		///  是否任务引导
		/// </summary>
		public int IsMission;

		/// <summary>
		///  密集装步骤id
		/// </summary>
		public int StepId;

		/// <summary>
		///  下一级密集装步骤
		/// </summary>
		public int NextStepId;

		/// <summary>
		///  是否显示手点ui
		/// </summary>
		public int IsShowFinger;

		/// <summary>
		///  手指坐标x
		/// </summary>
		public float[] FingerPosX;

		/// <summary>
		///  手指坐标y
		/// </summary>
		public float[] FingerPosY;

		/// <summary>
		///  手指缩放
		/// </summary>
		public float FingerScale;

		/// <summary>
		///  是否可点击
		/// </summary>
		public int IsTouch;

		/// <summary>
		///  是否显关闭背景
		/// </summary>
		public int IsShowCloseBg;

		/// <summary>
		///  提示文本
		/// </summary>
		public string Tips;

		/// <summary>
		///  提示文本坐标
		/// </summary>
		public float[] TipsPos;

		/// <summary>
		///  镂空框坐标
		/// </summary>
		public float[] FramePos;

		/// <summary>
		///  镂空框尺寸
		/// </summary>
		public float[] FrameSize;

		/// <summary>
		///  镂空框UI资源路径
		/// </summary>
		public string FrameUIPath;

		/// <summary>
		///  镂空框UI挂点名称
		/// </summary>
		public string FrameSlot;

		/// <summary>
		///  是否显示暂停界面
		/// </summary>
		public int IsPuse;

		/// <summary>
		///  镂墙体坐标
		/// </summary>
		public float[] MeshPos;

		/// <summary>
		///  镂墙体半径
		/// </summary>
		public float MeshRadius;

		/// <summary>
		///  镂墙体外部半径
		/// </summary>
		public float MeshEndRadius;

		/// <summary>
		///  引导按钮名字
		/// </summary>
		public string ButtonName;

		/// <summary>
		///  轮回时间(0不轮回)
		/// </summary>
		public float ReplayTime;

		/// <summary>
		///  显示手指轨迹
		/// </summary>
		public byte ShowFingerTrail;

	}
}
