namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class SigninConfigCategory : ACategory<SigninConfig>
	{
	}

	/// <summary>
	/// RewardIDs[i] pairs with Counts[i]. NextId is an int, so a chained Id must fit in int; for
	/// example, 1001 may point to 1002.
	/// </summary>
	public class SigninConfig : IConfig
	{
		/// <summary>
		///  唯一Id 普通签到1000+  VIP签到2000+
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  奖励物件
		/// </summary>
		public int[] RewardIDs;

		/// <summary>
		///  相应个数
		/// </summary>
		public int[] Counts;

		/// <summary>
		///  下一个编号
		/// </summary>
		public int NextId;

		/// <summary>
		///  位移
		/// </summary>
		public float[] Offset;

		/// <summary>
		///  旋转
		/// </summary>
		public float[] Rotation;

		/// <summary>
		///  缩放
		/// </summary>
		public float[] Scale;

	}
}
