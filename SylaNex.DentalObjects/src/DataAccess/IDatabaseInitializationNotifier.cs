/*
 * Callbacks a database initializer can raise when a long-running update is expected, has started
 * and has finished.
 */
namespace SylaNex.DataAccess
{
    public interface IDatabaseInitializationNotifier
    {
        void OnLongRunningUpdateExpected();
        void OnLongRunningUpdateStarted();
        void OnLongRunningUpdateFinished();
    }
}
