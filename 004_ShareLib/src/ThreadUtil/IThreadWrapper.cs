/*
 * A thread wrapper that starts, takes a stop request, and waits for the stop with a timeout in
 * seconds, returning a bool.
 */
namespace ShareLib.ThreadUtil
{
    public interface IThreadWrapper
    {
        bool IsAlive { get; }
        void Start();
        void RequestSafeStop();
        bool SafeStopWait(int timeOutForSecond);
    }
}
