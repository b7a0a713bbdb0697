using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Media;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;

namespace MobileFitting.Droid.ApplicationLayer.PureToneEstimation
{
    /// <summary>
    /// Pure Tone player
    /// </summary>
    public class PureTonePlayer : IPureTonePlayer
    {
        /// <summary>
        /// The pure tone player task
        /// </summary>
        private Task _pureTonePlayerTask;

        /// <summary>
        /// AudioTrack member
        /// </summary>
        private readonly AudioTrack _audioTrack;

        /// <summary>
        /// Sample Rate
        /// </summary>
        private const int SampleRate = 44100;

        /// <summary>
        /// 22050 samples at 44100 Hz is 0.5 s. The silent gap is built from half of that.
        /// </summary>
        private const int NumberOfSamples = 22050;

        /// <summary>
        /// The cancellation token source
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// The maximum tone count
        /// </summary>
        private int _maxToneCount;

        /// <summary>
        /// The tone empty
        /// </summary>
        private readonly short[] _toneEmpty;

        /// <summary>
        /// The pure tone data
        /// </summary>
        private PureTone _pureToneData = new PureTone();

        /// <summary>
        /// The device
        /// </summary>
        private string _device;

        // The headphone that is connected to the phone/tablet
        private string _headphone;

        /// <summary>
        /// The tone byte array generator
        /// </summary>
        private readonly ToneByteArrayGenerator _toneByteArrayGenerator;

        /// <summary>
        /// The create transmission curve
        /// </summary>
        private readonly CreateTransmissionCurve _createTransmissionCurve;

        /// <summary>
        /// Stops the animation
        /// </summary>
        public event StopAnimation OnStop;

        /// <summary>
        /// Starts the animation
        /// </summary>
        public event StartAnimation OnStart;

        /// <summary>
        /// Initializes a new instance of the <see cref="PureTonePlayer"/> class.
        /// </summary>
        /// <param name="toneByteArrayGenerator">The tone byte array generator.</param>
        /// <param name="createTransmissionCurve">The create transmission curve.</param>
        public PureTonePlayer(ToneByteArrayGenerator toneByteArrayGenerator, CreateTransmissionCurve createTransmissionCurve)
        {
            // The buffer size is in bytes: 44100 bytes of 16-bit mono is 22050 samples, or 0.5 s.
            _audioTrack = new AudioTrack(
                // Stream
                Stream.Music,
                // Sample Rate
                SampleRate,
                // Channel
                ChannelOut.Mono,
                // Audio Encoding
                Encoding.Pcm16bit,
                // Minimum buffer size
                SampleRate,
                // Mode
                AudioTrackMode.Stream
            );

            // One write per count, alternating tone and silence. So 8 gives 4 tones and 12 gives 6
            // tones.
            _maxToneCount = EnumApplication.PureToneTest == AppData.ApplicationName ? 8 : 12;
            _toneByteArrayGenerator = toneByteArrayGenerator;
            _toneEmpty = _toneByteArrayGenerator.EmptyByeArray(NumberOfSamples / 2);
            _createTransmissionCurve = createTransmissionCurve;
        }

        /// <summary>
        /// Initializes the player.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="headphone">The headphone.</param> 
        public void InitializePlayer(string device, string headphone)
        {
            _device = device;
            _headphone = headphone;
        }

        /// <summary>
        /// Play the specified pure tone data.
        /// </summary>
        /// <param name="decibel">The decibel.</param>
        /// <param name="frequency">The frequency.</param>
        /// <param name="earSide">The ear side.</param>
        public void Play(int decibel, EnumFrequency frequency, EnumEarSide earSide)
        {
            var splAmp = 0.0;

            // Get the SPL-to-HL correction value based on the current frequency
            var splToHlCorrectionValue = SplToHlCorrectionValues.GetCorrectionValue(frequency);
            // The hearing level in decibel plus the correction for this frequency gives the level
            // the transmission curve expects.
            var newDecibel = decibel + splToHlCorrectionValue;
            splAmp = _createTransmissionCurve.GetTransmissionCurveAmplitude(frequency, newDecibel, _device, _headphone);
            // Device-specific overrides that replace or raise the curve amplitude. The HVirFirth2
            // branch sets a floor of 1.05. Other headphones get fixed values only at 20 and 25 dB.
            if (_device.Equals(SupportedDevices.SamsungGalaxyTabCN))
            {
                if (_headphone.Equals(SupportedDevices.HVirFirth2))
                {
                    if (EnumFrequency.Freq1KHz == frequency || EnumFrequency.Freq2KHz == frequency)
                    {
                        splAmp = splAmp < 1.05 ? 1.05 : splAmp;
                    }
                }

                else
                {
                    if (frequency == EnumFrequency.Frequency2000)
                    {
                        if (20 == decibel) splAmp = 2.02;
                        if (25 == decibel) splAmp = 2.6785;
                    }
                    else if (frequency == EnumFrequency.Frequency4000)
                    {
                        if (20 == decibel) splAmp = 2.02;
                        if (25 == decibel) splAmp = 3.0711;
                    }
                }
            }

            PureTone pureToneData = new PureTone
            {
                Frequency = (int)frequency,
                Amplitude = splAmp
            };

            // Blocks the caller until a cancelled loop has ended, so the new tone does not overlap
            // its writes.
            if (null != _pureTonePlayerTask && _cancellationTokenSource.IsCancellationRequested)
            {
                Task.WaitAny(_pureTonePlayerTask);
            }

            // A running loop picks up non-null data, flushes, restarts the count and builds the
            // new tone. A Play during playback therefore restarts the sequence without starting a
            // second task.
            _pureToneData = pureToneData;

            if (EnumEarSide.Right == earSide)
            {
                // On Medtronic the channels are swapped. SetStereoVolume takes left first, then
                // right.
                if (_device.Equals(SupportedDevices.Medtronic))
                {
                    _audioTrack.SetStereoVolume(1.0f, 0);
                }
                else
                {
                    _audioTrack.SetStereoVolume(0, 1.0f);
                }
            }
            else if (EnumEarSide.Left == earSide)
            {
                if (_device.Equals(SupportedDevices.Medtronic))
                {
                    _audioTrack.SetStereoVolume(0, 1.0f);
                }
                else
                {
                    _audioTrack.SetStereoVolume(1.0f, 0);
                }
            }

            // Only one player task runs at a time. Otherwise the running loop takes the new data.
            if (null == _pureTonePlayerTask || true == _pureTonePlayerTask.IsCompleted)
            {
                _pureTonePlayerTask = PlayerTask();
            }
        }

        /// <summary>
        /// Creates the pure tone player task.
        /// </summary>
        /// <returns>Player Task </returns>
        private Task PlayerTask()
        {
            // A new source for each task, so StopPlayerTask cancels only the current one.
            _cancellationTokenSource = new CancellationTokenSource();

            var task = new Task(PlayPureTone, _cancellationTokenSource.Token);
            if (!task.IsCompleted) task.Start();
            return task;
        }

        /// <summary>
        /// Stop the player.
        /// </summary>
        public void Stop()
        {
            // Flush drops queued audio that has not played yet. The loop also calls this whenever
            // new data arrives.
            _audioTrack?.Flush();
            OnStop?.Invoke();
        }

        /// <summary>
        /// Stops the player task.
        /// </summary>
        public void StopPlayerTask()
        {
            if (null != _pureTonePlayerTask && false == _pureTonePlayerTask.IsCompleted)
            {
                _cancellationTokenSource.Cancel();
            }

            Stop();
        }

        /// <summary>
        /// Play a pure tone.
        /// </summary>
        private void PlayPureTone()
        {
            short[] toneData = new short[NumberOfSamples];

            try
            {
                _audioTrack.SetNotificationMarkerPosition(NumberOfSamples / 2);

                // Pure Tone player started
                _audioTrack.Play();

                var counter = 0;

                // Ends after _maxToneCount writes, or on cancellation.
                while (counter < _maxToneCount && false == _cancellationTokenSource.IsCancellationRequested)
                {
                    if (null != _pureToneData)
                    {
                        counter = 0;
                        Stop();
                    }

                    if (0 == counter)
                    {
                        if (null != _pureToneData)
                        {
                            // Clearing the field marks the data as taken. A non-null value from
                            // now on means a newer Play call.
                            toneData = _toneByteArrayGenerator.PureToneByeArray(_pureToneData.Amplitude, _pureToneData.Frequency);
                            _pureToneData = null;
                        }
                        else continue;
                    }

                    if (null == _pureToneData && false == _cancellationTokenSource.IsCancellationRequested)
                    {
                        // Even counts write the tone and odd counts write silence, giving tone,
                        // gap, tone, gap.
                        if (0 == counter % 2)
                            _audioTrack.Write(toneData, 0, toneData.Length);
                        else
                            _audioTrack.Write(_toneEmpty, 0, _toneEmpty.Length);

                        counter = counter + 1;

                        // Start animation
                        OnStart?.Invoke();
                    }

                    // Data arrived during the write, so start again from the new tone.
                    if (null != _pureToneData) counter = 0;
                }

            }
            catch (Exception)
            {
            }
            // Runs however the loop ends, so playback is always flushed and OnStop is raised.
            Stop();
        }
    }
}
