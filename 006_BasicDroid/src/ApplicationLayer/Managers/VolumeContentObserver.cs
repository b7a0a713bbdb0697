/*
 * Raises a static event whenever the media stream volume changes. The observer is fired for
 * settings changes in general, and it filters these by comparing the current music volume with the
 * last one it saw.
 */
using System;
using Android.Content;
using Android.Database;
using Android.Media;
using Android.OS;

namespace Basic.Droid.ApplicationLayer.Managers
{
    /// <summary>
    /// Watches the system settings and tells its listeners when the media volume changed.
    /// </summary>
    public class VolumeContentObserver : ContentObserver
    {
        #region Fields

        private readonly AudioManager _audioManager;
        private int _previousVolume;

        #endregion

        #region Constructor

        public VolumeContentObserver(Context context, Handler handler) : base(handler)
        {
            _audioManager = (AudioManager)context.GetSystemService(Context.AudioService);
            // The starting volume is captured here, so the first unrelated settings change does
            // not raise the event.
            _previousVolume = _audioManager.GetStreamVolume(Stream.Music);
        }

        #endregion

        /// <summary>
        /// Raised when the media volume changed.
        /// </summary>
        public static event Action OnMediaVolumeChanged;

        public override void OnChange(bool selfChange)
        {
            base.OnChange(selfChange);
            int currentVolume = _audioManager.GetStreamVolume(Stream.Music);
            // Example: a change from 7 to 7 raises nothing, while 7 to 8 updates the stored value
            // and raises the event once.
            if (currentVolume != _previousVolume)
            {
                _previousVolume = currentVolume;
                // The event is static, so subscribers hear changes from every observer instance
                // that is registered.
                OnMediaVolumeChanged?.Invoke();
            }
        }
    }
}
