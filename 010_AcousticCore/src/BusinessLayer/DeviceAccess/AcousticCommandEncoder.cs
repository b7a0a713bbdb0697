using System.Collections.Generic;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;

namespace Acoustic.Core.BusinessLayer.DeviceAccess
{
    /// <summary>
    /// Encodes an acoustic command as the hearing aid hears it: a byte frame
    /// [pairing address / ear, command id, values..., checksum], played as one tone a byte.
    /// </summary>
    public class AcousticCommandEncoder
    {
        #region Constants

        /// <summary>
        /// Frequency (Hz) of the tone of byte 0; byte n sounds at BaseFrequency + n * FrequencyStep.
        /// </summary>
        public const int BaseFrequency = 1000;

        public const int FrequencyStep = 50;

        private const double Amplitude = short.MaxValue;

        #endregion

        #region Fields

        private readonly ToneByteArrayGenerator _toneByteArrayGenerator;

        #endregion

        #region Constructors

        public AcousticCommandEncoder(ToneByteArrayGenerator toneByteArrayGenerator)
        {
            _toneByteArrayGenerator = toneByteArrayGenerator;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The first byte holds the pairing address in its high nibble and the ear (0 left, 1 right) in its low one;
        /// then the command id and one byte a value (a negative value as its two's complement); last, the sum of the
        /// bytes before it (modulo 256) as checksum.
        /// </summary>
        public byte[] CreateFrame(byte pairingAddress, EnumEarSide earSide, EnumAcousticCommand command, params int[] values)
        {
            var frame = new byte[values.Length + 3];
            frame[0] = (byte)((pairingAddress << 4) | ((int)earSide & 0x0F));
            frame[1] = (byte)command;
            for (var i = 0; i < values.Length; i++)
            {
                frame[i + 2] = (byte)values[i];
            }

            byte checksum = 0;
            for (var i = 0; i < frame.Length - 1; i++)
            {
                checksum += frame[i];
            }
            frame[frame.Length - 1] = checksum;

            return frame;
        }

        /// <summary>
        /// One pure tone (ramped, 0.5 s) a byte of the frame, as 16-bit little-endian mono PCM at 44.1 kHz.
        /// </summary>
        public byte[] CreateTone(byte[] frame)
        {
            var pcm = new List<byte>();
            foreach (var symbol in frame)
            {
                var samples = _toneByteArrayGenerator.PureToneByeArray(Amplitude, BaseFrequency + symbol * FrequencyStep);
                foreach (var sample in samples)
                {
                    pcm.Add((byte)sample);
                    pcm.Add((byte)(sample >> 8));
                }
            }
            return pcm.ToArray();
        }

        #endregion
    }
}
