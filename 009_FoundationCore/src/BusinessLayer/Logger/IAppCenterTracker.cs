/*
 * Tracks three kinds of call: named events with properties, handled exceptions, and crash reports
 * with properties.
 */
using System;
using System.Collections.Generic;

namespace Foundation.Core.BusinessLayer.Logger
{
    /// <summary>
    /// Tracks analytics events and handled exceptions.
    /// </summary>
    public interface IAppCenterTracker
    {
        void TrackEvents(string eventName, Dictionary<string, string> properties);

        void TrackEvents(Exception exception);

        void TrackCrashLogs(Exception exception, Dictionary<string, string> properties);
    }
}
