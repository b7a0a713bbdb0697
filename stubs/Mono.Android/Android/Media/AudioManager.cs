// Stands in for Android (Mono.Android): Android.Media.AudioManager, the speaker's volume and routing (a device).
// No sound is made: volumes and modes are kept (one AudioManager for the app, from Context.GetSystemService).
using System;
using System.Collections.Generic;

namespace Android.Media
{
    public enum Mode
    {
        Invalid = -2,
        Current = -1,
        Normal = 0,
        Ringtone = 1,
        InCall = 2,
        InCommunication = 3
    }

    [Flags]
    public enum VolumeNotificationFlags
    {
        None = 0,
        ShowUi = 1,
        AllowRingerModes = 2,
        PlaySound = 4
    }

    public enum AudioFocus
    {
        Gain = 1,
        GainTransient = 2,
        GainTransientMayDuck = 3,
        Loss = -1,
        LossTransient = -2,
        LossTransientCanDuck = -3
    }

    public enum AudioFocusRequest
    {
        Failed = 0,
        Granted = 1
    }

    public class AudioManager : Java.Lang.Object
    {
        private static readonly Dictionary<Stream, int> MaxVolumes = new Dictionary<Stream, int>
        {
            { Stream.VoiceCall, 5 }, { Stream.System, 7 }, { Stream.Ring, 7 }, { Stream.Music, 15 }, { Stream.Alarm, 7 }, { Stream.Notification, 7 }
        };

        private readonly Dictionary<Stream, int> _volumes = new Dictionary<Stream, int>
        {
            { Stream.VoiceCall, 4 }, { Stream.System, 5 }, { Stream.Ring, 5 }, { Stream.Music, 11 }, { Stream.Alarm, 6 }, { Stream.Notification, 5 }
        };

        public Mode Mode { get; set; } = Mode.Normal;
        public bool SpeakerphoneOn { get; set; }
        public bool MicrophoneMute { get; set; }

        private bool _wiredHeadsetOn;

        /// <summary>No headset is plugged in (the host may say otherwise: plugging or unplugging sends the sticky HEADSET_PLUG broadcast).</summary>
        public bool WiredHeadsetOn
        {
            get => _wiredHeadsetOn;
            set
            {
                _wiredHeadsetOn = value;
                Android.Content.Context.Broadcast(new Android.Content.Intent(Android.Content.Intent.ActionHeadsetPlug).PutExtra("state", value ? 1 : 0), true);
            }
        }

        public bool BluetoothA2dpOn { get; set; }

        /// <summary>
        /// Always false here. Android reports whether any music is playing.
        /// </summary>
        public bool IsMusicActive => false;

        public int GetStreamVolume(Stream streamType) => _volumes[streamType];

        public int GetStreamMaxVolume(Stream streamType) => MaxVolumes[streamType];

        public void SetStreamVolume(Stream streamType, int index, VolumeNotificationFlags flags)
        {
            var volume = Math.Max(0, Math.Min(MaxVolumes[streamType], index));
            var changed = volume != _volumes[streamType];
            _volumes[streamType] = volume;
            if (changed)
            {
                new Android.Content.ContentResolver().NotifyChange(Android.Provider.Settings.System.ContentUri, null);
            }
        }

        public AudioFocusRequest RequestAudioFocus(IOnAudioFocusChangeListener listener, Stream streamType, AudioFocus durationHint)
        {
            // Always Granted here, with the listener, stream and hint ignored, and the listener is
            // never called. Android can answer Failed, for example while a call holds focus, and
            // tells the listener when focus changes.
            return AudioFocusRequest.Granted;
        }

        public AudioFocusRequest AbandonAudioFocus(IOnAudioFocusChangeListener listener) => AudioFocusRequest.Granted;

        public interface IOnAudioFocusChangeListener
        {
            void OnAudioFocusChange(AudioFocus focusChange);
        }
    }
}
