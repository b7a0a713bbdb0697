using System;
using Android.Media;

namespace MobileFitting.Droid.ApplicationLayer.PureToneEstimation
{
    /// <summary>
    /// Listens through the microphone to the noise around the device while a pure tone test runs.
    /// </summary>
    public class AmbienceNoiseRecorder
    {
        /// <summary>
        /// Steps of the noise meter (0 = silent).
        /// </summary>
        private const int AmplitudeSteps = 9;

        /// <summary>
        /// Null while not listening. Start and Stop rely on this.
        /// </summary>
        private MediaRecorder _recorder;

        /// <summary>
        /// Starts listening (the sound is not kept).
        /// </summary>
        public void Start()
        {
            // A second Start while listening does nothing.
            if (_recorder != null)
            {
                return;
            }

            _recorder = new MediaRecorder();
            try
            {
                // MediaRecorder must be set up in this order: source, format, encoder, output,
                // Prepare, Start. Writing to /dev/null keeps no file, but MaxAmplitude can still
                // be read.
                _recorder.SetAudioSource(AudioSource.Mic);
                _recorder.SetOutputFormat(OutputFormat.ThreeGpp);
                _recorder.SetAudioEncoder(AudioEncoder.AmrNb);
                _recorder.SetOutputFile("/dev/null");
                _recorder.Prepare();
                _recorder.Start();
            }
            catch
            {
                // Releases and clears the recorder so a later Start can try again, then rethrows.
                _recorder.Release();
                _recorder = null;
                throw;
            }
        }

        /// <summary>
        /// Stops listening.
        /// </summary>
        public void Stop()
        {
            if (_recorder == null)
            {
                return;
            }

            try
            {
                // Stop can throw. The finally block still releases the recorder and clears the
                // field.
                _recorder.Stop();
            }
            finally
            {
                _recorder.Release();
                _recorder = null;
            }
        }

        /// <summary>
        /// The largest amplitude (0..32767) heard since the last call; 0 when not listening.
        /// </summary>
        public int GetRawAmplitude()
        {
            return _recorder?.MaxAmplitude ?? 0;
        }

        /// <summary>
        /// The amplitude on the noise meter's scale: its level in dB (0..90) in steps of 10 dB, 0..9; of the raw
        /// amplitude given (the test page's, read with GetRawAmplitude), or else (0) of the one heard since the last call.
        /// </summary>
        public int GetAmplitude(int rawAmplitude)
        {
            // A value of zero or less means the caller has none, so the recorder is read instead.
            // Reading it resets its maximum.
            if (rawAmplitude <= 0)
            {
                rawAmplitude = GetRawAmplitude();
            }
            if (rawAmplitude <= 0)
            {
                return 0;
            }

            // For example, raw 1000 gives 60 dB, which is step 6. Raw 32767 gives about 90.3 dB,
            // which is step 9. Min caps the step at 9.
            var decibel = 20 * Math.Log10(rawAmplitude);
            return Math.Min(AmplitudeSteps, (int)(decibel / 10));
        }
    }
}
