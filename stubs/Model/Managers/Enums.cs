// Stand-in for the host's player-data enums (no engine here): the values the script layer casts to and from.
namespace ETModel
{
	public enum EItemType
	{
		GunParts = 6,
		GunBody = 7,
		Teamer = 8,
	}

	public enum ItemType
	{
		GunBody = EItemType.GunBody,
		Teamer = EItemType.Teamer,
	}

	public static class GlobalConfig
	{
		public enum ItemType
		{
			WeaponParts = EItemType.GunBody,
			Teamer = EItemType.Teamer,
		}
	}

	public enum StoreType
	{
		Box = 1,
	}

	public enum ShowGunType
	{
		ChongFengQiang = 1,
		QingJiQiang = 2,
		TongYongQiang = 3,
		BiFuQiang = 4,
		ShoulQiang = 5,
		Submachine = ChongFengQiang,
		LWG = QingJiQiang,
		Rifle = TongYongQiang,
		Special = BiFuQiang,
		Pistol = ShoulQiang,
	}

	public enum eGunQuality
	{
		White = 1,
		Green = 2,
		Blue = 3,
		Purple = 4,
		Orange = 5,
	}

	public enum EAttributeType
	{
		None = 0,
		Hp = 1,
		Attack = 2,
		Crit = 3,
		Defence = 4,
		Cure = 5,
		Physique = 6,
	}

	public enum ERedPointType
	{
		None,
		Character,
		CharacterUpgrade,
		Weapon,
		GunList = Weapon,
		GunStore,
		TryItems,
		Skill,
		Team,
		Teammates,
		Teammate = Teammates,
		Teamamte = Teammates,
		Box,
		SignIn,
		Achievement,
	}

	public enum EAchieveType
	{
		Single = 1,
		Continuity = 2,
		Kill = 3,
		Damage = 4,
		Gold = 5,
		ChapterStar = 6,
		AccountLevelUp = 7,
	}

	public enum AdvertisingRewardType
	{
		eBox = 1,
		eMoney = 2,
		Money = eMoney,
		Teammate = 3,
		UpgradeTeamer = Teammate,
	}

	public enum Language
	{
		ZH_CN,
		ZH_TW,
		EN,
	}
}
