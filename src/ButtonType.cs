namespace ETHotfix
{
    /// <summary>
    /// The tabs of the main top bar, valued as the indexes PlayButtonAni takes.
    /// </summary>
    public enum ButtonType
    {
        Character = 0,
        Teammates = 1,
        Main = 2,
        SuperWeapon = 3,
        Store = 4
    }
}
