// Stands in for Android (Mono.Android): Android.Media.MediaRecorder, the microphone (a device). Nothing is recorded:
// the sound around the device is a level the host (or a test) sets, and a started recorder reports it.
using System;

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
        private bool _recording;

        /// <summary>The microphone: the amplitude (0..32767) of the sound around the device, set by the host.</summary>
        public static int SoundLevel { get; set; }

        /// <summary>The largest amplitude heard since the last call: the sound level while recording, else 0.</summary>
        public int MaxAmplitude => _recording ? Math.Max(0, Math.Min(32767, SoundLevel)) : 0;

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

        public void Start() => _recording = true;

        public void Stop() => _recording = false;

        public void Reset() => _recording = false;

        public void Release() => Reset();
    }
}
