namespace ETHotfix
{
    /// <summary>
    /// The tabs of the main top bar, valued as the indexes PlayButtonAni takes.
    /// </summary>
    public static class ButtonType
    {
        public const int Character = 0;
        public const int Teammates = 1;
        public const int Store = 4;
    }
}
