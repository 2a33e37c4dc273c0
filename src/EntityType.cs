/*
 * Entity categories numbered implicitly from zero, with None first and Unit last.
 */
namespace ETHotfix
{
    public enum EntityType
    {
        None,
        Scene,
        Session,
        UI,
        Config,
        Unit,
    }
}
