/*
 * Runs a cloud sync at a fixed interval through an injected ITimer, syncing only when the web
 * client reports an internet connection. StartSyncTimer registers the callback, and each callback
 * restarts the timer.
 */
using Basic.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.Utilities;

namespace Basic.Core.ServiceAccessLayer
{
    public class SyncTimer
    {
        /// <summary>
        /// The same interval is used to start the timer and for every restart.
        /// </summary>
        private const long SyncTimerInterval = 900000;
        private readonly CloudSyncManager _syncManager;
        private readonly ITimer _timer;
        private readonly IWebClient _webClient;

        public SyncTimer(ITimer timer, CloudSyncManager syncManager, IWebClient webClient)
        {
            _timer = timer;
            _syncManager = syncManager;
            _webClient = webClient;
        }

        public void StartSyncTimer()
        {
            _timer.StartTimer(SyncTimerInterval, SyncTimerCallBack);
        }
        
        public void RestartSyncTimer()
        {            
            _timer.RestartTimer(SyncTimerInterval);                      
        }

        public void StopTimer()
        {
            _timer.StopTimer();
        }

        public bool IsTimerRunning()
        {
            return _timer.IsTimerRunning();
        }

        private void SyncTimerCallBack()
        {
            // When offline the sync is skipped, and the next try comes a full interval later.
            if (_webClient.IsConnectedToInternet())
            {               
                _syncManager.Sync();
            }
            // The restart runs whether or not a sync happened, so the cycle goes on until
            // StopTimer is called.
            RestartSyncTimer();
        }
    }
}
