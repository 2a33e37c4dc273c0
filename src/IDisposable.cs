/*
 * Dispose contract declared in ETHotfix, separate from System.IDisposable.
 */
namespace ETHotfix
{
    public interface IDisposable
    {
        void Dispose();
    }
}
