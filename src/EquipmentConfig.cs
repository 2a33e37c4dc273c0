//自动生成代码 不要修改

namespace ETHotfix
{
    [Config((int)(ETHotfix.ConfigType.Json))]
    public class EquipmentConfigCategory : ACategory<EquipmentConfig>
    {
		
    }

    /// <summary>
    /// Id is the dictionary key, while EquipmentID is a separate int field with no uniqueness
    /// check.
    /// </summary>
    public class EquipmentConfig: IConfig
    {
		public long Id { get; set; }
		public int EquipmentID;
		public string Name;
		public int Type;
		public int Quality;
		public string Model;
		public string icon;
		public int[] PropertyID;
    }
	
}
