/*
 * Variant of IAwake whose Run also receives one typed argument.
 */
namespace ETHotfix
{
    public interface IAwake<A>
    {
        void Run(object o, A a);
    }
}
