using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using FoundationUI.Core.Models;

namespace FoundationUI.Core.Logging
{
    /// <summary>
    /// Reads the log file the Foundation logger writes, one entry a line in the form
    /// "[timestamp] [type] - content" (the form <see cref="LogMessage.ToString"/> prints).
    /// Lines not in that form (e.g. a stack trace) belong to the entry above them.
    /// </summary>
    public static class LogFile
    {
        /// <summary>
        /// Timestamp and type may not contain ']', and content takes the rest of the line. For
        /// example, "[12:00] [Info] - Started" gives "12:00", "Info" and "Started".
        /// </summary>
        private static readonly Regex EntryLine = new Regex(@"^\[(?<timestamp>[^\]]*)\] \[(?<type>[^\]]*)\] - (?<content>.*)$");

        public static IList<LogMessage> Read(string path)
        {
            var messages = new List<LogMessage>();
            // A missing file gives an empty list.
            if (!File.Exists(path))
            {
                return messages;
            }

            foreach (var line in File.ReadAllLines(path))
            {
                var match = EntryLine.Match(line);
                if (match.Success)
                {
                    DateTime timestamp;
                    // Parsed with the current culture. If parsing fails, the result is ignored and
                    // Timestamp stays DateTime.MinValue.
                    DateTime.TryParse(match.Groups["timestamp"].Value, CultureInfo.CurrentCulture, DateTimeStyles.None, out timestamp);
                    messages.Add(new LogMessage
                    {
                        Timestamp = timestamp,
                        Type = LogMessage.LogMessageTypeFromString(match.Groups["type"].Value),
                        Content = match.Groups["content"].Value
                    });
                }
                else if (messages.Count > 0)
                {
                    // Lines that come before the first entry line are dropped.
                    var last = messages[messages.Count - 1];
                    last.Content += Environment.NewLine + line;
                    // Writing the entry back keeps the change even if LogMessage is a value type.
                    messages[messages.Count - 1] = last;
                }
            }

            return messages;
        }

        public static void Clear(string path)
        {
            if (File.Exists(path))
            {
                // Truncates the file rather than deleting it.
                File.WriteAllText(path, string.Empty);
            }
        }
    }
}
