/*
 * Wraps the Android AudioManager to read and set ring-stream volume, report headset, Bluetooth
 * A2DP and in-call state, and switch the device audio mode. The maximum and midpoint ring volumes
 * are captured once at construction, so later checks compare the live volume against these cached
 * values.
 */
using Foundation.Core.BusinessLayer.Configuration;
using Android.Content;
using Android.Media;
using Acoustic.Core.BusinessLayer.AcousticInterface;

namespace Acoustic.Droid.ApplicationLayer.AcousticInterface
{
    public class VolumeManager
    {
        private readonly AudioManager _audioManager;
        private readonly int _deviceMaxVolume;
        private readonly int _deviceMidVolume;

        public VolumeManager()
        {
            _audioManager = (AudioManager)AppData.ApplicationContext.GetSystemService(Context.AudioService);
            _deviceMaxVolume = GetDeviceMaxVolume();
            // Integer halving: a maximum of 7 gives a midpoint of 3, so levels 0 to 2 count as
            // low.
            _deviceMidVolume = _deviceMaxVolume / 2;
        }

        public int GetDeviceCurrentVolume()
        {
            return _audioManager.GetStreamVolume(Stream.Ring);
        }

        public int GetDeviceMaxVolume()
        {
            return _audioManager.GetStreamMaxVolume(Stream.Ring);
        }

        public void SetVolume(int volumeLevel)
        {
            _audioManager.SetStreamVolume(Stream.Ring, volumeLevel, 0);
        }

        public bool IsVolumeLow()
        {
            return GetDeviceCurrentVolume() < _deviceMidVolume;
        }

        public bool IsVolumeHigh()
        {
            // Only the exact maximum counts as high, so levels from the midpoint up to one below
            // the maximum are neither low nor high.
            return GetDeviceCurrentVolume() == _deviceMaxVolume;
        }

        public bool IsHeadsetConnected()
        {
            return _audioManager.WiredHeadsetOn;
        }

        public bool IsBluetoothStreamingConnected()
        {
            return _audioManager.BluetoothA2dpOn;
        }

        public bool IsCallInProgress()
        {
            return _audioManager.Mode == Mode.InCall;
        }

        public void SetDeviceAudioStream(EnumAudioStreamMode audioStreamMode)
        {
            // Speakerphone sets in-communication mode and turns the speaker on. Normal restores
            // the mode but leaves SpeakerphoneOn as it was.
            switch (audioStreamMode)
            {
                case EnumAudioStreamMode.Normal:
                    _audioManager.Mode = Mode.Normal;
                    break;

                case EnumAudioStreamMode.Speakerphone:
                    _audioManager.Mode = Mode.InCommunication;
                    _audioManager.SpeakerphoneOn = true;
                    break;
            }
        }
    }

    public enum EnumAudioStreamMode
    {
        Normal,
        Speakerphone
    }
}
