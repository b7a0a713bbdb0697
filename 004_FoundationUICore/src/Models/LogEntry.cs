/*
 * Turns a LogMessage into display strings and a color pair for showing one log line in a
 * Xamarin.Forms list.
 */
using Xamarin.Forms;


namespace FoundationUI.Core.Models
{
    public class LogEntry
    {
        public string Timestamp { get; set; }
        public string Type { get; set; }
        public string Content { get; set; }

        public Color BackgroundColor { get; set; }
        public Color TextColor { get; set; }

        public LogEntry()
        {
        }

        public LogEntry(LogMessage logMessage)
        {
            // The "G" format gives the current culture's general date and time pattern, short date
            // plus long time.
            this.Timestamp = logMessage.Timestamp.ToString("G");
            this.Type = logMessage.Type.ToString();
            this.Content = logMessage.Content;
            this.TextColor = ColorFromType(logMessage.Type);
            // The background is the text color at one tenth of its alpha, a light tint of the same
            // hue.
            this.BackgroundColor = this.TextColor.MultiplyAlpha(0.1);
        }

        /// <summary>
        /// Each message type maps to a fixed hex color, while None and any unlisted value fall back
        /// to gray.
        /// </summary>
        private static Color ColorFromType(LogMessageType type)
        {
            switch (type)
            {
                case LogMessageType.Log:
                    return Color.FromHex("3F51B5");
                case LogMessageType.CriticalError:
                    return Color.FromHex("F44336");
                case LogMessageType.Error:
                    return Color.FromHex("FF9800");
                case LogMessageType.Warning:
                    return Color.FromHex("FFEB3B");
                case LogMessageType.Exception:
                    return Color.FromHex("FF5722");
                case LogMessageType.None:
                    return Color.Gray;
                default:
                    return Color.Gray;
            }
        }
    }
}
