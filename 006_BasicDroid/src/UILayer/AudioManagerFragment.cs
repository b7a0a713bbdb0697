/*
 * Watches system settings changes and wired-headset plug events while the fragment lives.
 * Subclasses call Initialize to register a content observer and a broadcast receiver, and
 * OnDestroy unregisters both. Both fields are null whenever nothing is registered, so calling
 * Initialize again never registers anything twice.
 */
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Provider;
using Basic.Droid.ApplicationLayer.Managers;
using Fragment = Android.Support.V4.App.Fragment;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// A screen that plays sound: it holds the audio focus and watches the media volume and the wired headset
    /// (VolumeContentObserver, AudioInOutBroadCastReceiver) while it lives.
    /// </summary>
    public class AudioManagerFragment : Fragment, AudioManager.IOnAudioFocusChangeListener
    {
        #region Fields

        private VolumeContentObserver _volumeContentObserver;
        private AudioInOutBroadCastReceiver _audioInOutBroadCastReceiver;

        #endregion

        /// <summary>
        /// Starts watching the media volume and the wired headset.
        /// </summary>
        protected void Initialize()
        {
            if (_volumeContentObserver == null)
            {
                // new Handler() binds to the calling thread's looper, so the observer's change
                // callbacks run on that thread.
                _volumeContentObserver = new VolumeContentObserver(Activity, new Handler());
                // Passing true also notifies the observer for changes under any child URI of
                // Settings.System, so it hears every system setting change, not only volume.
                Activity.ContentResolver.RegisterContentObserver(Settings.System.ContentUri, true, _volumeContentObserver);
            }

            if (_audioInOutBroadCastReceiver == null)
            {
                _audioInOutBroadCastReceiver = new AudioInOutBroadCastReceiver();
                // ActionHeadsetPlug is a sticky broadcast, so the receiver gets the last plug
                // state right after it registers.
                Activity.RegisterReceiver(_audioInOutBroadCastReceiver, new IntentFilter(Intent.ActionHeadsetPlug));
            }
        }

        public override void OnDestroy()
        {
            if (_volumeContentObserver != null)
            {
                // The null-conditional avoids a NullReferenceException once the fragment has no
                // activity. Clearing the field lets a later Initialize register again.
                Activity?.ContentResolver.UnregisterContentObserver(_volumeContentObserver);
                _volumeContentObserver = null;
            }

            if (_audioInOutBroadCastReceiver != null)
            {
                Activity?.UnregisterReceiver(_audioInOutBroadCastReceiver);
                _audioInOutBroadCastReceiver = null;
            }

            // The base call comes last, after the observer and receiver are unregistered.
            base.OnDestroy();
        }

        public void OnAudioFocusChange(AudioFocus focusChange)
        {
        }
    }
}
