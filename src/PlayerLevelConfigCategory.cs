namespace ETHotfix
{
	[ETModel.Config(-1073741756)]
	public  class PlayerLevelConfigCategory : ACategory<PlayerLevelConfig>
	{
	}

	/// <summary>
	/// Exp is per level, so values of 100 then 150 mean 250 in total to go from level 1 to 3.
	/// </summary>
	public class PlayerLevelConfig : IConfig
	{
		/// <summary>
		///  等级
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  等级
		/// </summary>
		public int Level;

		/// <summary>
		///  升到下一级需要的经验
		/// </summary>
		public int Exp;

	}
}
