/*
 * Two-step initialization contract with BeginInit and EndInit.
 */
namespace ETHotfix
{
    public interface ISupportInitialize
    {
        void BeginInit();
        void EndInit();
    }
}
