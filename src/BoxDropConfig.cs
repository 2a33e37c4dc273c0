//自动生成代码 不要修改

namespace ETHotfix
{
	/// <summary>
	/// The rows are read from the asset named BoxDropConfig.
	/// </summary>
	[Config((int)(ETHotfix.ConfigType.Json))]
	public class BoxDropConfigCategory : ACategory<BoxDropConfig>
	{
		
	}

	public class BoxDropConfig: IConfig
	{
		public long Id { get; set; }
		public int[] Levels;
		/// <summary>
		/// Group_0 through Group_14 are fifteen separate jagged int arrays, so each inner array can
		/// have its own length.
		/// </summary>
		public int[][] Group_0;
		public int[][] Group_1;
		public int[][] Group_2;
		public int[][] Group_3;
		public int[][] Group_4;
		public int[][] Group_5;
		public int[][] Group_6;
		public int[][] Group_7;
		public int[][] Group_8;
		public int[][] Group_9;
		public int[][] Group_10;
		public int[][] Group_11;
		public int[][] Group_12;
		public int[][] Group_13;
		public int[][] Group_14;
	}
	
}
