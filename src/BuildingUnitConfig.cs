//自动生成代码 不要修改

namespace ETHotfix
{
    /// <summary>
    /// This table is tagged Unity rather than Json, but Load only checks that the attribute is
    /// present, so it is loaded like the others.
    /// </summary>
    [Config((int)(ETHotfix.ConfigType.Unity))]
    public class BuildingUnitConfigCategory : ACategory<BuildingUnitConfig>
    {
		
    }

    public class BuildingUnitConfig: IConfig
    {
		public long Id { get; set; }
		public string Path;
		public float modelScale;
		public int IsCanHit;
		public int team;
		public int Type;
		public int Hp;
		public int InitHp;
		public int Fix;
		public string Class;
		public string Param;
		public int HitId;
		public int DieId;
		public int SoundPlanId;
		public int HitPriority;
    }
	
}
