/// <summary>
/// Tag names; each must exist in the Unity tag list with the same spelling.
/// </summary>
public static class Tags
{
    public const string EquipShield = "EquipShield";

    public const string Door = "Door";

    public const string BridgeSwitch = "BridgeSwitch";

    public const string Entanglement = "Entanglement";

    public const string SteelTrap = "SteelTrap";

    public const string SpringProp = "SpringProp";

    public const string RegionLight = "RegionLight";

    public const string CarTurbo = "CarTurbo";

    public const string Smoke = "Smoke";

    public const string QeZone = "QeZone";

    public const string SceneStreamer = "SceneStreamer";

    public const string Roof = "Roof";

    public const string SecondRoof = "SecondRoof";

    public const string DropItem = "DropItem";

    public const string Vehicles = "Vehicles";

    public const string ClimbAble = "ClimbAble";
}
