//自动生成代码 不要修改

namespace ETHotfix
{
    /// <summary>
    /// ConfigComponent stores this category under typeof(BuffConfig).
    /// </summary>
    [Config((int)(ETHotfix.ConfigType.Json))]
    public class BuffConfigCategory : ACategory<BuffConfig>
    {
		
    }

    /// <summary>
    /// Each row is read from one JSON line, and Id is the dictionary key, so it must be unique
    /// within the asset.
    /// </summary>
    public class BuffConfig: IConfig
    {
		public long Id { get; set; }
		public string Name;
		public string des;
		public string icon;
		public int Type;
		public int Duration;
		public int CoverType;
		public int DebuffType;
		public int[] BuffAttrId;
		public int DieRemove;
		public string Effect;
		public string EffectSlot;
		public string RemoveEffect;
		public string RemoveEffectSlot;
		public int showBuffInfo;
    }
	
}
