//自动生成代码 不要修改

namespace ETHotfix
{
    [Config((int)(ETHotfix.ConfigType.Json))]
    public class ChapterConfigCategory : ACategory<ChapterConfig>
    {
		
    }

    /// <summary>
    /// Only Id is the dictionary key.
    /// </summary>
    public class ChapterConfig: IConfig
    {
		public long Id { get; set; }
		public string Name;
		public string IconPath;
		public int[] MissionIds;
		/// <summary>
		/// IsOpen, UnlockNeedLevel and HasCDTime are bytes, so each holds only 0 through 255.
		/// </summary>
		public byte IsOpen;
		public byte UnlockNeedLevel;
		public int StarCount;
		public byte HasCDTime;
    }
	
}
