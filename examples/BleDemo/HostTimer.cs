using System;
using System.Threading;
using ITimer = Foundation.Core.BusinessLayer.Utilities.ITimer;

namespace BleDemo
{
    /// <summary>
    /// The host's one-shot timer (on Android Foundation.Droid's Timer); stopped when the container is disposed.
    /// </summary>
    public class HostTimer : ITimer, IDisposable
    {
        private Timer _timer;
        private Action _callback;
        private bool _isRunning;

        public void StartTimer(long interval, Action callback)
        {
            _callback = callback;
            RestartTimer(interval);
        }

        public void RestartTimer(long interval)
        {
            StopTimer();
            _isRunning = true;
            _timer = new Timer(state => { _isRunning = false; _callback?.Invoke(); }, null, interval, Timeout.Infinite);
        }

        public void StopTimer()
        {
            _timer?.Dispose();
            _isRunning = false;
        }

        public bool IsTimerRunning()
        {
            return _isRunning;
        }

        public void Dispose()
        {
            StopTimer();
        }
    }
}
