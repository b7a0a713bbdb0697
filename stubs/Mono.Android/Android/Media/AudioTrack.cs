// Stands in for Android (Mono.Android): Android.Media.AudioTrack, the speaker (a device). No sound is made:
// a track takes the PCM written to it and keeps it (Written), so tests can read what was played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Android.Media
{
    public enum Stream
    {
        VoiceCall = 0,
        System = 1,
        Ring = 2,
        Music = 3,
        Alarm = 4,
        Notification = 5
    }

    [Flags]
    public enum ChannelOut
    {
        Default = 1,
        Mono = 4,
        Stereo = 12
    }

    public enum Encoding
    {
        Default = 1,
        Pcm16bit = 2,
        Pcm8bit = 3,
        PcmFloat = 4
    }

    public enum AudioTrackMode
    {
        Static = 0,
        Stream = 1
    }

    public enum AudioTrackState
    {
        Uninitialized = 0,
        Initialized = 1,
        NoStaticData = 2
    }

    public enum PlayState
    {
        Stopped = 1,
        Paused = 2,
        Playing = 3
    }

    [Flags]
    public enum AudioFlags
    {
        None = 0,
        AudibilityEnforced = 1,
        Audibility = 1,
        HwAvSync = 16,
        LowLatency = 256
    }

    public class AudioTrack : Java.Lang.Object
    {
        private static readonly List<AudioTrack> Made = new List<AudioTrack>();
        private readonly MemoryStream _written = new MemoryStream();
        private int _markerPosition;
        private bool _markerReached;

        /// <summary>
        /// Nothing is checked here, unlike Android, which throws on an invalid rate, channel mask
        /// or format; a Static-mode track also starts Initialized here, where Android starts it as
        /// NoStaticData.
        /// </summary>
        public AudioTrack(Stream streamType, int sampleRateInHz, ChannelOut channelConfig, Encoding audioFormat, int bufferSizeInBytes, AudioTrackMode mode)
        {
            StreamType = streamType;
            SampleRate = sampleRateInHz;
            ChannelConfiguration = channelConfig;
            AudioFormat = audioFormat;
            BufferSizeInBytes = bufferSizeInBytes;
            Mode = mode;
            lock (Made)
            {
                Made.Add(this);
            }
        }

        /// <summary>Every track made since the program started, oldest first.</summary>
        public static IReadOnlyList<AudioTrack> Tracks
        {
            get
            {
                lock (Made)
                {
                    return Made.ToList();
                }
            }
        }

        public event EventHandler<MarkerReachedEventArgs> MarkerReached;

        public Stream StreamType { get; }
        public int SampleRate { get; }
        public ChannelOut ChannelConfiguration { get; }
        public Encoding AudioFormat { get; }
        public int BufferSizeInBytes { get; }
        public AudioTrackMode Mode { get; }
        public int ChannelCount => ChannelConfiguration == ChannelOut.Stereo ? 2 : 1;
        public AudioTrackState State { get; private set; } = AudioTrackState.Initialized;
        public PlayState PlayState { get; private set; } = PlayState.Stopped;
        public AudioAttributes Attributes { get; internal set; }
        public float LeftVolume { get; private set; } = 1f;
        public float RightVolume { get; private set; } = 1f;

        /// <summary>The PCM bytes written so far (16-bit samples little-endian), all of them: what the speaker played.</summary>
        public byte[] Written
        {
            get
            {
                lock (_written)
                {
                    return _written.ToArray();
                }
            }
        }

        /// <summary>The 16-bit samples written so far.</summary>
        public short[] WrittenSamples
        {
            get
            {
                var bytes = Written;
                var samples = new short[bytes.Length / 2];
                Buffer.BlockCopy(bytes, 0, samples, 0, samples.Length * 2);
                return samples;
            }
        }

        /// <summary>
        /// Play, Pause and Stop work in any State here, while Android throws when the track is not
        /// initialized.
        /// </summary>
        public void Play() => PlayState = PlayState.Playing;
        public void Pause() => PlayState = PlayState.Paused;
        public void Stop() => PlayState = PlayState.Stopped;

        /// <summary>Drops data not yet played; all written data counts as played here, so Written keeps it.</summary>
        public void Flush()
        {
        }

        public void Release()
        {
            State = AudioTrackState.Uninitialized;
            PlayState = PlayState.Stopped;
        }

        public int Write(byte[] audioData, int offsetInBytes, int sizeInBytes)
        {
            if (State != AudioTrackState.Initialized)
            {
                return -3;
            }
            lock (_written)
            {
                // A bad offset or size throws from MemoryStream here, where Android returns -2; a
                // write also never blocks here.
                _written.Write(audioData, offsetInBytes, sizeInBytes);
            }
            CheckMarker();
            return sizeInBytes;
        }

        public int Write(short[] audioData, int offsetInShorts, int sizeInShorts)
        {
            var bytes = new byte[sizeInShorts * 2];
            Buffer.BlockCopy(audioData, offsetInShorts * 2, bytes, 0, bytes.Length);
            var written = Write(bytes, 0, bytes.Length);
            return written < 0 ? written : sizeInShorts;
        }

        public int SetStereoVolume(float leftGain, float rightGain)
        {
            // Gains are kept as given; Android clamps them between 0 and the maximum volume.
            LeftVolume = leftGain;
            RightVolume = rightGain;
            return 0;
        }

        public int SetVolume(float gain) => SetStereoVolume(gain, gain);

        /// <summary>MarkerReached is raised once the frames written pass the marker (a frame = one 16-bit sample per channel).</summary>
        public int SetNotificationMarkerPosition(int markerInFrames)
        {
            _markerPosition = markerInFrames;
            _markerReached = false;
            CheckMarker();
            return 0;
        }

        /// <summary>
        /// This fixed formula ignores the channels and format, so 44100 Hz gives 44100 / 10 * 2 =
        /// 8820 bytes; Android asks the device instead and returns -2 for bad arguments.
        /// </summary>
        public static int GetMinBufferSize(int sampleRateInHz, ChannelOut channelConfig, Encoding audioFormat) => sampleRateInHz / 10 * 2;

        private void CheckMarker()
        {
            // This counts frames written, at 2 bytes per channel whatever the encoding, and raises
            // the event at once on the writing thread, even when the track is not playing; Android
            // counts frames played.
            var frames = _written.Length / (2 * ChannelCount);
            if (_markerPosition > 0 && !_markerReached && frames >= _markerPosition)
            {
                _markerReached = true;
                MarkerReached?.Invoke(this, new MarkerReachedEventArgs(this));
            }
        }

        public class MarkerReachedEventArgs : EventArgs
        {
            public MarkerReachedEventArgs(AudioTrack track)
            {
                Track = track;
            }

            public AudioTrack Track { get; }
        }

        public class Builder : Java.Lang.Object
        {
            private AudioAttributes _attributes = new AudioAttributes.Builder().Build();
            private AudioFormat _format = new AudioFormat.Builder().Build();
            private int _bufferSize;
            private AudioTrackMode _mode = AudioTrackMode.Stream;

            public Builder SetAudioAttributes(AudioAttributes attributes) { _attributes = attributes; return this; }
            public Builder SetAudioFormat(AudioFormat format) { _format = format; return this; }
            public Builder SetBufferSizeInBytes(int bufferSizeInBytes) { _bufferSize = bufferSizeInBytes; return this; }
            public Builder SetTransferMode(AudioTrackMode mode) { _mode = mode; return this; }

            public AudioTrack Build()
            {
                return new AudioTrack(_attributes.LegacyStreamType, _format.SampleRate, _format.ChannelMask, _format.Encoding, _bufferSize, _mode)
                {
                    Attributes = _attributes
                };
            }
        }
    }

    public class AudioAttributes : Java.Lang.Object
    {
        public Stream LegacyStreamType { get; private set; } = Stream.Music;
        public AudioFlags Flags { get; private set; }

        public class Builder : Java.Lang.Object
        {
            private readonly AudioAttributes _attributes = new AudioAttributes();

            public Builder SetLegacyStreamType(Stream streamType) { _attributes.LegacyStreamType = streamType; return this; }
            public Builder SetFlags(AudioFlags flags) { _attributes.Flags = flags; return this; }
            public AudioAttributes Build() => _attributes;
        }
    }

    public class AudioFormat : Java.Lang.Object
    {
        public Encoding Encoding { get; private set; } = Encoding.Pcm16bit;
        public ChannelOut ChannelMask { get; private set; } = ChannelOut.Default;
        public int SampleRate { get; private set; } = 44100;

        public class Builder : Java.Lang.Object
        {
            private readonly AudioFormat _format = new AudioFormat();

            public Builder SetEncoding(Encoding encoding) { _format.Encoding = encoding; return this; }
            public Builder SetChannelMask(ChannelOut channelMask) { _format.ChannelMask = channelMask; return this; }
            public Builder SetSampleRate(int sampleRate) { _format.SampleRate = sampleRate; return this; }
            public AudioFormat Build() => _format;
        }
    }
}
