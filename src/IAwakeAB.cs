/*
 * Variant of IAwake whose Run also receives two typed arguments.
 */
namespace ETHotfix
{
    public interface IAwake<A,B>
    {
        void Run(object o, A a, B b);
    }
}
