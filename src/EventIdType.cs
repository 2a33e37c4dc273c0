/*
 * Event id strings; each constant's value is exactly its own member name.
 */
namespace ETHotfix
{
    public static class EventIdType
    {
        public const string InitSceneStart = "InitSceneStart";

        public const string LoginFinish = "LoginFinish";

        public const string EnterMapFinish = "EnterMapFinish";
    }

}
