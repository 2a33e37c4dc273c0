namespace ETHotfix
{
    /// <summary>
    /// The sprite folders UIUtility.SetSprite loads from; a member's name is its folder.
    /// </summary>
    public enum EImagePath
    {
        PlanetMap,
        BattleAtlas,
        StudioAtlas,
        Item,
        ItemRoot,
        ItemPath,
        eScenePic,
        BackPack,
        Prefabs_UI_Atlas,
        Prefabs_UI_GunIcon,
        Atlas_StoreSprites,
        Atlas_GunIcon,
        Atlas_Any,
        GunAtlas,
        GunIcon,
        Gun,
        ImagePath,
        UI_ICON,
        Card,
        Hall
    }
}
