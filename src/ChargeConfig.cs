//自动生成代码 不要修改

namespace ETHotfix
{
    /// <summary>
    /// The rows load from the asset named ChargeConfig, one JSON object per line.
    /// </summary>
    [Config((int)(ETHotfix.ConfigType.Json))]
    public class ChargeConfigCategory : ACategory<ChargeConfig>
    {
		
    }

    public class ChargeConfig: IConfig
    {
		public long Id { get; set; }
		public int Type;
		public string Name;
		/// <summary>
		/// ItemIds and ItemNum are separate arrays, and nothing in the type keeps their lengths
		/// equal.
		/// </summary>
		public int[] ItemIds;
		public int[] ItemNum;
		public int BuyPrice;
		public int FirstItem;
		public int FirstItemNum;
		public string Flag;
		public int OriginalPrice;
		public string ExcessDes;
		public int BuyCount;
		public string Background;
		public int ShowPriority;
		public string ProductId;
		public int ExistenceTime;
		public int MaxBuyCount;
		public int CycleTime;
		/// <summary>
		/// PushAcountLv and PushRoleLv are arrays, while PushWeaponType and PushChargeNum are
		/// single ints.
		/// </summary>
		public int[] PushAcountLv;
		public int PushWeaponType;
		public int[] PushRoleLv;
		public int PushChargeNum;
		public int NextId;
		public int OverdueId;
    }
	
}
