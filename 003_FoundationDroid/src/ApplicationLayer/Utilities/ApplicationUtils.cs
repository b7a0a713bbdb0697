/*
 * Supplies Android-specific device and app details to the shared base utilities: the OS name and
 * version, a device name made of manufacturer plus model, the app's version string from the
 * package manager, and an App Center key chosen by the configured application. The configuration
 * manager is passed to the base and also kept here, only for the key lookup.
 */
using Android.Content;
using Android.OS;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Manager;

namespace Foundation.Droid.ApplicationLayer.Utilities
{
	public class ApplicationUtils : ApplicationUtilsBase
	{
		private readonly IFoundationConfigurationManager _configurationManager;

		public ApplicationUtils(IFoundationConfigurationManager configurationManager, ILocalizationManager localizationManager)
			: base(configurationManager, localizationManager)
		{
			_configurationManager = configurationManager;
		}

		public override string GetOsName()
		{
			return "Android";
		}

		public override string GetOsVersion()
		{
			return Build.VERSION.Release;
		}

		public override string GetDeviceName()
		{
			return Build.Manufacturer + " " + Build.Model;
		}

		public override string GetAppMajorMinorPatchVersion()
		{
			var context = (Context)AppData.ApplicationContext;
			// Reads the versionName that the package manager reports for this app's own package;
			// flags 0 request no extra data.
			var version = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
			var majorMinorPatchVersion = version;
			if (string.IsNullOrEmpty(version))
			{
				majorMinorPatchVersion = string.Empty;
			}
			else if (version.Contains("."))
			{
				var parts = version.Split('.');
				if (parts.Length >= 3)
				{
					var major = parts[0];
					var minor = parts[1];
					var patch = parts[2];
					majorMinorPatchVersion = major + "." + minor + "." + patch;
				}
			}
			return majorMinorPatchVersion;
		}

		public override string GetAppVersion()
		{
			string version;
			var context = AppData.ApplicationContext;
			version = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
			if (string.IsNullOrEmpty(version))
			{
				version = string.Empty;
			}
			return version;
		}


		/// <summary>
		/// Returns the App Center key of the current application.
		/// </summary>
		/// <returns>App center key</returns>
		public override string GetAppCenterKey()
		{
			// Each listed application maps to its own fixed key, and any other value yields an
			// empty string.
			switch (_configurationManager.AppName)
			{
				case EnumApplication.IxvivanAndroidApp:
					return "<app-center-key-1>";
				case EnumApplication.JalbeLix:
					return "<app-center-key-2>";
				case EnumApplication.DrabetixTalrarixApp:
					return "<app-center-key-3>";
				case EnumApplication.BravarexCenterChina:
					return "<app-center-key-4>";
				case EnumApplication.BravarexCityTourMacau:
					return "<app-center-key-5>";
				case EnumApplication.JalberexAndroidApp:
					return "<app-center-key-6>";
				default:
					return string.Empty;
			}
		}
	}
}
