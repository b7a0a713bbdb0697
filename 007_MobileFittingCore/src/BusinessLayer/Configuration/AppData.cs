/*
 * Process-wide static settings; ApplicationName stays RcApps_Arc, the zero value, until it is
 * assigned.
 */
using System;

namespace MobileFitting.Core.BusinessLayer.Configuration
{
    public static class AppData
    {
        public static EnumApplication ApplicationName { get; set; }

        public static Object Context { get; set; }
    }
}
