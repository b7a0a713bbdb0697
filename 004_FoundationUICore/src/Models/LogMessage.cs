/*
 * Defines log severities and a log message value that can be built from text, from UTF-8 bytes or
 * through an implicit conversion from string.
 */
using System;
using System.Text;

namespace FoundationUI.Core.Models
{
    public enum LogMessageType
    {
        None,
        Log,
        Warning,
        Error,
        Exception,
        CriticalError
    }

    public struct LogMessage
    {
        public string Content { get; set; }

        public LogMessageType Type { get; set; }

        public DateTime Timestamp { get; set; }

        public static LogMessage FromString(string message)
        {
            return CreateLogMessage(message);
        }

        /// <summary>
        /// Only Content is set, so every factory leaves Type at None and Timestamp at
        /// default(DateTime) until a caller assigns them.
        /// </summary>
        private static LogMessage CreateLogMessage(string message)
        {
            return new LogMessage {Content = message};
        }

        public static LogMessage FromBytes(byte[] bytes)
        {
            return CreateLogMessage(Encoding.UTF8.GetString(bytes, 0, bytes.Length));
        }

        public static implicit operator LogMessage(string message)
        {
            return CreateLogMessage(message);
        }

        public override string ToString()
        {
            return $"[{Timestamp}] [{Type}] - {Content} ";
        }

        /// <summary>
        /// Enum.Parse is case-sensitive here, so "Warning" gives Warning, but "warning", an unknown
        /// name or null throws, and the caught exception leads to None.
        /// </summary>
        public static LogMessageType LogMessageTypeFromString(string type)
        {
            try
            {
                return (LogMessageType)Enum.Parse(typeof(LogMessageType), type);
            }
            catch (Exception)
            {
            }
            return LogMessageType.None;
        }
    }
}
