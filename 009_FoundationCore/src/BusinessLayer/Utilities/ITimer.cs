using System;

namespace Foundation.Core.BusinessLayer.Utilities
{
    /// <summary>
    /// One-shot timer: calls back once when the interval has passed.
    /// </summary>
    public interface ITimer
    {
        void StartTimer(long interval, Action callback);

        void RestartTimer(long interval);

        void StopTimer();

        bool IsTimerRunning();
    }
}
