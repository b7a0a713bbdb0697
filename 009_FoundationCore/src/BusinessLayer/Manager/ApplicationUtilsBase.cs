/*
 * Hands platform subclasses the settings and localization managers through protected properties.
 * Every device and app query is abstract, for the subclass to answer.
 */
using Foundation.Core.BusinessLayer.DBManager;

namespace Foundation.Core.BusinessLayer.Manager
{
    /// <summary>
    /// Operating system, device and application information, given by the platform.
    /// </summary>
    public abstract class ApplicationUtilsBase
    {
        protected ApplicationUtilsBase(IFoundationConfigurationManager configurationManager, ILocalizationManager localizationManager)
        {
            ConfigurationManager = configurationManager;
            LocalizationManager = localizationManager;
        }

        protected IFoundationConfigurationManager ConfigurationManager { get; }

        protected ILocalizationManager LocalizationManager { get; }

        public abstract string GetOsName();

        public abstract string GetOsVersion();

        public abstract string GetDeviceName();

        /// <summary>
        /// VersionCheckManager escapes this value into the last path segment of the version-check
        /// address.
        /// </summary>
        public abstract string GetAppMajorMinorPatchVersion();

        public abstract string GetAppVersion();

        public abstract string GetAppCenterKey();
    }
}
