/*
 * Event handler contract with Handle overloads taking zero to three objects.
 */
namespace ETHotfix
{
    public interface IEvent
    {
        void Handle();
        void Handle(object a);
        void Handle(object a, object b);
        void Handle(object a, object b,object c);
    }

}
