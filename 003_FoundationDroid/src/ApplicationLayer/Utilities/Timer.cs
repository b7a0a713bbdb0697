/*
 * Wraps a System.Timers.Timer as a one-shot timer. When the interval elapses, the handler stored
 * by StartTimer stops and unsubscribes the timer before it runs the callback, so each start fires
 * the callback once.
 */
using System;
using System.Timers;
using Foundation.Core.BusinessLayer.Utilities;

namespace Foundation.Droid.ApplicationLayer.Utilities
{
	public class Timer : ITimer
	{
		private readonly System.Timers.Timer _timerInstance;
		private bool _isRunning;

		public Timer()
		{
			_timerInstance = new System.Timers.Timer();
		}

		public void StartTimer(long interval, Action callback)
		{
			_timerInstance.Interval = interval;
			_timerInstance.Enabled = true;

			// Dropping the previous handler first keeps a single callback subscribed across
			// repeated starts.
			_timerInstance.Elapsed -= EventHandler;
			EventHandler = (sender, e) => TimerElapsedMethod(sender, e, callback);
			_timerInstance.Elapsed += EventHandler;

			_timerInstance.Start();
			_isRunning = true;
		}

		/// <summary>
		/// Reuses the handler from the last StartTimer, so without a prior start no callback is
		/// attached.
		/// </summary>
		public void RestartTimer(long interval)
		{
			StopTimer();

			_timerInstance.Interval = interval;
			_timerInstance.Elapsed += EventHandler;
			_timerInstance.Enabled = true;
			_timerInstance.Start();
			_isRunning = true;
		}

		public void StopTimer()
		{
			_timerInstance.Elapsed -= EventHandler;
			_timerInstance.Stop();
			_isRunning = false;
		}

		public bool IsTimerRunning()
		{
			return _isRunning;
		}

		private event ElapsedEventHandler EventHandler;

		private void TimerElapsedMethod(object source, ElapsedEventArgs e, Action callback)
		{
			_isRunning = false;
			StopTimer();
			callback();
		}
	}
}
