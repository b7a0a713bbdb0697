using System;
using System.Text;

namespace Foundation.Core.BusinessLayer.AnswerParser
{
    /// <summary>
    /// Turns the raw bytes of the hearing instrument's answers into values.
    /// </summary>
    public class AnswerParserUtils
    {
        /// <summary>
        /// The bytes as one unsigned number, first byte most significant (at most 4 bytes).
        /// </summary>
        public int ByteArrayToInt(byte[] data)
        {
            CheckData(data, 4);
            int value = 0;
            foreach (byte dataByte in data)
            {
                value = (value << 8) | dataByte;
            }
            return value;
        }

        /// <summary>
        /// The bytes as UTF-8 text.
        /// </summary>
        public string ByteArrayToString(byte[] data)
        {
            CheckData(data, int.MaxValue);
            return Encoding.UTF8.GetString(data, 0, data.Length);
        }

        /// <summary>
        /// True when the first byte is not 0.
        /// </summary>
        public bool ByteArrayToBool(byte[] data)
        {
            CheckData(data, int.MaxValue);
            return data[0] != 0;
        }

        /// <summary>
        /// The high or the low four bits of a byte.
        /// </summary>
        public int Convert4BitsToInteger(byte data, bool highNibble)
        {
            return highNibble ? data >> 4 : data & 0x0F;
        }

        /// <summary>
        /// The high or the low four bits of a byte, times the resolution.
        /// </summary>
        public double Convert4BitsToDouble(byte data, int resolution, bool highNibble)
        {
            return Convert4BitsToInteger(data, highNibble) * (double)resolution;
        }

        /// <summary>
        /// The byte times the resolution.
        /// </summary>
        public double ConvertByteToDouble(byte data, int resolution)
        {
            return data * (double)resolution;
        }

        /// <summary>
        /// The bytes written as a string of '0' and '1', eight to a byte, first bit most significant.
        /// </summary>
        public byte[] BinaryStringToByteArray(string data)
        {
            byte[] bytes = new byte[data.Length / 8];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(data.Substring(i * 8, 8), 2);
            }
            return bytes;
        }

        private static void CheckData(byte[] data, int maxLength)
        {
            if (data == null || data.Length == 0 || data.Length > maxLength)
            {
                throw new AnswerParserException("Answer data is missing or has a wrong length");
            }
        }
    }
}
