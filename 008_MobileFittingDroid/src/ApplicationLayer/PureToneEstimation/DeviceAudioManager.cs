using Android.Content;
using Android.Media;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;

namespace MobileFitting.Droid.ApplicationLayer.PureToneEstimation
{
    /// <summary>
    /// The device's media volume and audio routing for the pure tone test (the tones play on the music stream).
    /// </summary>
    public class DeviceAudioManager : IDeviceAudioManager
    {
        private AudioManager _audioManager;
        /// <summary>
        /// -1 means nothing is saved, so ResetToDeviceVolume does nothing until SaveInitialVolume
        /// is called.
        /// </summary>
        private int _initialVolume = -1;

        /// <summary>
        /// Takes the audio manager of the given activity, else of the application.
        /// </summary>
        public void InitializeDeviceAudioManager(object activityContext = null)
        {
            // The argument must be an Android Context. Every other method needs this call first,
            // because _audioManager starts null.
            var context = (Context)(activityContext ?? AppData.ApplicationContext);
            _audioManager = (AudioManager)context.GetSystemService(Context.AudioService);
        }

        /// <summary>
        /// The pure tone standard: half the maximum media volume.
        /// </summary>
        public bool IsVolumePureToneStandard()
        {
            // Integer halving, so a maximum of 15 gives 7. The volume must equal this exactly.
            return _audioManager.GetStreamVolume(Stream.Music) == HalfVolume(Stream.Music);
        }

        public void SetVolumeToPureToneStandard()
        {
            _audioManager.SetStreamVolume(Stream.Music, HalfVolume(Stream.Music), VolumeNotificationFlags.None);
        }

        /// <summary>
        /// The acoustic standard: half the maximum volume of the ring stream the command tones play on.
        /// </summary>
        /// <returns>True if the volume now is the standard.</returns>
        public bool SetVolumeToAcousticStandard()
        {
            // The volume is read back instead of assumed, so the result shows what the system
            // actually set.
            _audioManager.SetStreamVolume(Stream.Ring, HalfVolume(Stream.Ring), VolumeNotificationFlags.None);
            return _audioManager.GetStreamVolume(Stream.Ring) == HalfVolume(Stream.Ring);
        }

        /// <summary>
        /// Puts back the media volume saved by SaveInitialVolume.
        /// </summary>
        public void ResetToDeviceVolume()
        {
            if (_initialVolume != -1)
            {
                _audioManager.SetStreamVolume(Stream.Music, _initialVolume, VolumeNotificationFlags.None);
            }
        }

        public bool IsHeadsetConnected()
        {
            return _audioManager.WiredHeadsetOn;
        }

        public bool IsBluetothStreamingConnected()
        {
            return _audioManager.BluetoothA2dpOn;
        }

        public void SetDeviceAudioStream(EnumAudioStreamMode audioStreamMode)
        {
            // Speakerphone switches to communication mode. Every other mode goes back to normal
            // with the speaker off.
            if (audioStreamMode == EnumAudioStreamMode.Speakerphone)
            {
                _audioManager.Mode = Mode.InCommunication;
                _audioManager.SpeakerphoneOn = true;
            }
            else
            {
                _audioManager.Mode = Mode.Normal;
                _audioManager.SpeakerphoneOn = false;
            }
        }

        public float GetDeviceCurrentVolume()
        {
            // This is a volume step index, not a fraction, returned as a float.
            return _audioManager.GetStreamVolume(Stream.Music);
        }

        public void SaveInitialVolume()
        {
            _initialVolume = _audioManager.GetStreamVolume(Stream.Music);
        }

        /// <summary>
        /// Takes the audio manager again (after the app comes back to the front).
        /// </summary>
        public void Refresh()
        {
            // Always takes the application context, not any activity passed earlier.
            InitializeDeviceAudioManager();
        }

        private int HalfVolume(Stream stream)
        {
            return _audioManager.GetStreamMaxVolume(stream) / 2;
        }
    }
}
