namespace Foundation.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// The application's configuration, set once by the bootstrapper and read by every part.
    /// </summary>
    public static class AppData
    {
        public static EnumBrand ApplicationBrand { get; set; }

        public static bool IsAlphaBuild { get; set; }

        public static EnumPlatform ApplicationPlatform { get; set; }

        public static EnumApplication ApplicationName { get; set; }

        public static EnumAppState AppState { get; set; }

        public static string LogFilePath { get; set; }

        public static string DbPath { get; set; }

        public static string DbPassword { get; set; }

        /// <summary>
        /// The platform's application context (an Android Context); callers use it without a cast.
        /// </summary>
        public static dynamic ApplicationContext { get; set; }

        public static object ActivityContext { get; set; }

        /// <summary>
        /// The context MobileFitting's bootstrapper is given.
        /// </summary>
        public static object Context { get; set; }

        /// <summary>
        /// Address of the server of the back-end check (app version check); none is configured by default.
        /// </summary>
        public static string VersionCheckUri { get; set; }

        /// <summary>
        /// Address of the access-code check (MobileFitting's AuthenticationManager); null keeps the address fixed in its code.
        /// </summary>
        public static string AuthenticationServerUrl { get; set; }
    }
}
