/*
 * Registers Foundation's shared classes through the base bootstrapper, then adds the Android
 * implementations of its interfaces to the Autofac container.
 */
using Autofac;
using Foundation.Core.BusinessLayer.Bootstrapper;
using Foundation.Core.BusinessLayer.Manager;
using Foundation.Core.BusinessLayer.Utilities;
using Foundation.Droid.ApplicationLayer.Manager;
using Foundation.Droid.ApplicationLayer.Utilities;

namespace Foundation.Droid.ApplicationLayer.Bootstrapper
{
	/// <summary>
	/// Foundation's bootstrapper on Android: Foundation.Core's classes and the Android implementations of its interfaces.
	/// </summary>
	public class FoundationBootstrapper : FoundationBootstrapperBase
	{
		public override void RegisterFoundationClasses(ContainerBuilder containerBuilder)
		{
			// The base registrations come first; if the base registers any of the same interfaces,
			// the Android ones below win, because Autofac resolves to the last registration by
			// default.
			base.RegisterFoundationClasses(containerBuilder);
			// SingleInstance gives one shared instance for the container's lifetime.
			containerBuilder.RegisterType<LocalizationManager>().As<ILocalizationManager>().SingleInstance();
			containerBuilder.RegisterType<SharedPairingChannel>().As<ISharedPairingChannel>().SingleInstance();
			containerBuilder.RegisterType<NetworkDataFetcher>().As<INetworkDataFetcher>().SingleInstance();
			containerBuilder.RegisterType<ApplicationUtils>().As<ApplicationUtilsBase>().SingleInstance();
			containerBuilder.RegisterType<InternetConnectionManager>().As<IInternetConnectionManager>().SingleInstance();
			containerBuilder.RegisterType<SharedPreference>().As<ISharedPreference>().SingleInstance();
			// Timer has no SingleInstance, so each resolve of ITimer gets a new instance.
			containerBuilder.RegisterType<Timer>().As<ITimer>();
		}
	}
}
