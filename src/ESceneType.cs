/*
 * Two scene kinds, MainCity and Mission, numbered implicitly from zero.
 */
namespace ETHotfix
{
    public enum ESceneType
    {
        MainCity,
        Mission

    }
}
