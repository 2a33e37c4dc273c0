/*
 * Single-method contract whose Run takes its target as an untyped object.
 */
namespace ETHotfix
{
    public interface IAwake
    {
        void Run(object o);
    }
}
