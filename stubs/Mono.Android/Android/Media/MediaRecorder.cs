// Stands in for Android (Mono.Android): Android.Media.MediaRecorder, the microphone (a device). Nothing is recorded:
// the sound around the device is a level the host (or a test) sets, and a started recorder reports it as Android does:
// the largest level heard since the last read, 0 on the first read and when read again before the next 20 ms frame.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Android.Media
{
    public enum AudioSource
    {
        Default = 0,
        Mic = 1
    }

    public enum OutputFormat
    {
        Default = 0,
        ThreeGpp = 1
    }

    public enum AudioEncoder
    {
        Default = 0,
        AmrNb = 1
    }

    public class MediaRecorder : Java.Lang.Object
    {
        /// <summary>The encoder's frame (AMR-NB: 20 ms): a read sooner than one frame after the last has heard nothing.</summary>
        private static readonly long FrameTicks = Stopwatch.Frequency / 50;

        private static readonly List<MediaRecorder> Started = new List<MediaRecorder>();

        private static int _soundLevel;

        private bool _recording;

        private long _lastRead = -1;

        private int _peak;

        /// <summary>The microphone: the amplitude (0..32767) of the sound around the device, set by the host.</summary>
        public static int SoundLevel
        {
            get => _soundLevel;
            set
            {
                lock (Started)
                {
                    _soundLevel = Math.Max(0, Math.Min(32767, value));
                    Started.ForEach(recorder => recorder._peak = Math.Max(recorder._peak, _soundLevel));
                }
            }
        }

        /// <summary>The largest amplitude heard since the last call (0 when called for the first time), else 0.</summary>
        public int MaxAmplitude
        {
            get
            {
                lock (Started)
                {
                    var now = Stopwatch.GetTimestamp();
                    if (!_recording || (_lastRead >= 0 && now - _lastRead < FrameTicks))
                    {
                        return 0;
                    }
                    var heard = _lastRead < 0 ? 0 : Math.Max(_peak, _soundLevel);
                    _lastRead = now;
                    _peak = 0;
                    return heard;
                }
            }
        }

        public void SetAudioSource(AudioSource audioSource)
        {
        }

        public void SetOutputFormat(OutputFormat outputFormat)
        {
        }

        public void SetAudioEncoder(AudioEncoder audioEncoder)
        {
        }

        public void SetOutputFile(string path)
        {
        }

        public void Prepare()
        {
        }

        public void Start()
        {
            lock (Started)
            {
                _recording = true;
                _lastRead = -1;
                Started.Add(this);
            }
        }

        public void Stop() => Reset();

        public void Reset()
        {
            lock (Started)
            {
                _recording = false;
                Started.Remove(this);
            }
        }

        public void Release() => Reset();
    }
}
