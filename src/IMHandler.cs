/*
 * Message handler contract that handles an object message on a Session and reports its message
 * type.
 */
namespace ETHotfix
{
    public interface IMHandler
    {
        ETModel.ETVoid Handle(ETModel.Session session, object message);

        System.Type GetMessageType();
    }
}
