/*
 * Plays 16-bit PCM tones at 44.1 kHz through a new AudioTrack on each call, and reports whether
 * the device volume suits playback. The stream type for each track comes from _audioStream. That
 * field starts as Ring, and the routing helpers switch it together with the device audio mode held
 * by the shared VolumeManager.
 */
using Android.Media;
using Acoustic.Core.BusinessLayer.AcousticInterface;
using Android.OS;
using Foundation.Core.BusinessLayer.CommandProcessor;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Configuration;

namespace Acoustic.Droid.ApplicationLayer.AcousticInterface
{
    public class CommandPlayer : IAcousticAdapter
    {
        private readonly VolumeManager _volumeManager;
        private AudioTrack _audioTrack;
        private const int SampleRate = 44100;
        private Stream _audioStream = Stream.Ring;
        private readonly IFoundationConfigurationManager _configurationManager;

        public CommandPlayer(VolumeManager volumeManager, IFoundationConfigurationManager configurationManager)
        {
            _volumeManager = volumeManager;
            _configurationManager = configurationManager;
        }

        private void SetAudioRouting()
        {
            // With a wired headset or Bluetooth A2DP output active, the device goes into
            // in-communication mode with speakerphone on. Tones then use the voice-call stream,
            // unless the app is VideoGenieOnBluetooth, which keeps the current stream.
            if (_volumeManager.IsHeadsetConnected() || _volumeManager.IsBluetoothStreamingConnected())
            {
                _volumeManager.SetDeviceAudioStream(EnumAudioStreamMode.Speakerphone);

                if (_configurationManager.AppName != EnumApplication.VideoGenieOnBluetooth)
                    _audioStream = Stream.VoiceCall;
            }
            else ResetAudioRouting();
        }

        private void ResetAudioRouting()
        {
            _volumeManager.SetDeviceAudioStream(EnumAudioStreamMode.Normal);
            _audioStream = Stream.Ring;
        }

        public void PlayTone(byte[] tone)
        {
            const ChannelOut channelOutMode = ChannelOut.Default;
            const Encoding audioEncodingType = Encoding.Pcm16bit;
            const AudioTrackMode audioTrackingMode = AudioTrackMode.Stream;

            // Before Android M the stream-type constructor is used; from M on, the builder carries
            // the same stream type through AudioAttributes. In both cases the buffer is exactly
            // the tone's byte length.
            if (Build.VERSION.SdkInt < BuildVersionCodes.M)
            {
                _audioTrack = new AudioTrack(_audioStream, CommandPlayer.SampleRate, channelOutMode, audioEncodingType, tone.Length, audioTrackingMode);
            }
            else
            {
                const AudioFlags audioFlag = AudioFlags.Audibility;
                var audioAttributes = new AudioAttributes.Builder().SetLegacyStreamType(_audioStream).SetFlags(audioFlag).Build();
                var audioFormat = new AudioFormat.Builder().SetEncoding(audioEncodingType).SetChannelMask(channelOutMode).SetSampleRate(CommandPlayer.SampleRate).Build();
                _audioTrack = new AudioTrack.Builder().SetAudioAttributes(audioAttributes).SetBufferSizeInBytes(tone.Length).SetAudioFormat(audioFormat).SetTransferMode(audioTrackingMode).Build();
            }

            var track = _audioTrack;
            // A track that failed to initialize is released at once and the tone is dropped
            // without an error.
            if (track.State != AudioTrackState.Initialized)
            {
                track.Release();
                return;
            }

            // The marker is counted in frames: bytes divided by 2 bytes per sample times the
            // channel count. For example, 88200 bytes on one channel gives 44100 frames, one
            // second at 44100 Hz, so the track releases itself after the tone.
            track.SetNotificationMarkerPosition(tone.Length / (2 * track.ChannelCount));
            track.MarkerReached += (sender, args) => track.Release();

            track.Play();
            track.Write(tone, 0, tone.Length);
        }

        public CommandProcessingStatus GetPlayStatus()
        {
            // An ongoing call outranks any volume reading, and low volume is reported before the
            // maximum check.
            if (_volumeManager.IsCallInProgress()) return CommandProcessingStatus.VolumeIfTakenAway;

            if (_volumeManager.IsVolumeLow()) return CommandProcessingStatus.VolumeIsLow;

            if (_volumeManager.IsVolumeHigh()) return CommandProcessingStatus.VolumeIsTooHigh;

            return CommandProcessingStatus.TrueVolume;
        }
    }
}
