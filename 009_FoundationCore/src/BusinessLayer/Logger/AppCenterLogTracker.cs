/*
 * Writes each tracking call as one line to the log file under the AppCenterTracker tag. Properties
 * are appended as key=value pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Foundation.Core.BusinessLayer.Logger
{
    /// <summary>
    /// Analytics (App Center) is not rebuilt: the events and exceptions are written to the log.
    /// </summary>
    public class AppCenterLogTracker : IAppCenterTracker
    {
        private const string LogTag = "AppCenterTracker";

        private readonly ILogger _logger;

        public AppCenterLogTracker(ILogger logger)
        {
            _logger = logger;
        }

        public void TrackEvents(string eventName, Dictionary<string, string> properties)
        {
            _logger.File(LogTag, eventName + Format(properties));
        }

        public void TrackEvents(Exception exception)
        {
            _logger.File(LogTag, exception.ToString());
        }

        public void TrackCrashLogs(Exception exception, Dictionary<string, string> properties)
        {
            // Concatenation calls the exception's ToString, so the message and stack trace come
            // before the properties.
            _logger.File(LogTag, exception + Format(properties));
        }

        private static string Format(Dictionary<string, string> properties)
        {
            // Null properties add nothing. Otherwise, for example, a=1 and b=2 become " a=1, b=2",
            // with a leading space to set them apart from the event name.
            return properties == null ? string.Empty : " " + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value));
        }
    }
}
