//自动生成代码 不要修改

namespace ETHotfix
{
    /// <summary>
    /// The row type is BuffAttrConfig, so the asset read is named BuffAttrConfig and lookups use
    /// typeof(BuffAttrConfig), not the file name.
    /// </summary>
    [Config((int)(ETHotfix.ConfigType.Json))]
    public class BuffAttrConfigCategory : ACategory<BuffAttrConfig>
    {
		
    }

    public class BuffAttrConfig: IConfig
    {
		public long Id { get; set; }
		public string Name;
		public string des;
		public string ClassName;
		public float DamageFactor;
		public string Param;
		public int ValueType;
		public float Value;
    }
	
}
