/*
 * Variant of IAwake whose Run also receives three typed arguments.
 */
namespace ETHotfix
{
    public interface IAwake<A, B, C>
    {
        void Run(object o, A a,B b,C c);
    }
}
