/// <summary>
/// Bit masks over Unity layers. Combined masks are sums of single bits; for example Creature 98304
/// is Character 32768 plus Monster 65536, and Walkable 139264 is Ground 131072 plus Obstacle 8192.
/// </summary>
public static class LayersMask
{
    public const int All = 268435455;

    public const int None = 0;

    public const int Def = 1;

    public const int TransparentFx = 2;

    public const int IgnoreRaycast = 4;

    public const int Water = 16;

    public const int DefaultUi = 32;

    public const int AllUi = 32;

    public const int Character = 32768;

    public const int Monster = 65536;

    public const int Creature = 98304;

    public const int Ground = 131072;

    public const int Obstacle = 8192;

    public const int Walkable = 139264;

    public const int SkyBox = 256;

    public const int Transport = 262144;

    public const int DirectionalLightCullingMask = 237584;
}
