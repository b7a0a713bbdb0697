/*
 * Android platform setup for the shared bootstrapper: it stores the application name and platform
 * context in static AppData, adds Android implementations to the Autofac registrations, and keeps
 * the built container in a static holder. InitializeMobileFitting sets the context that
 * FontManager later reads, so it has to run before that code.
 */
using Autofac;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;
using MobileFitting.Core.ServiceAccessLayer.AuthenticationManager;
using MobileFitting.Droid.ApplicationLayer.AuthenticationManager;
using MobileFitting.Droid.ApplicationLayer.PureToneEstimation;
using MobileFitting.Core.BusinessLayer.Bootstrapper;
using MobileFitting.Core.BusinessLayer.Permission;

namespace MobileFitting.Droid.ApplicationLayer.Bootstrapper
{
    public class MobileFittingBootstrapper : MobileFittingBootstrapperBase
    {
        public override void InitializeMobileFitting(EnumApplication applicationName, object context = null)
        {
            AppData.ApplicationName = applicationName;
            AppData.Context = context;
        }

        public override void RegisterMobileFittingClasses(ContainerBuilder containerBuilder)
        {
            // Base registrations run first. In Autofac the last registration for a service becomes
            // its default, so if the base registers any of these services, the Android types below
            // take precedence.
            base.RegisterMobileFittingClasses(containerBuilder);

            // SingleInstance gives one shared instance per container for each type registered
            // here.
            containerBuilder.RegisterType<PureTonePlayer>().As<IPureTonePlayer>().SingleInstance();
            containerBuilder.RegisterType<PinSetupErrorDialog>().SingleInstance();
            containerBuilder.RegisterType<DeviceAudioManager>().As<IDeviceAudioManager>().SingleInstance();
            containerBuilder.RegisterType<AmbienceNoiseRecorder>().SingleInstance();
            containerBuilder.RegisterType<AndroidDeviceInfo>().SingleInstance();
            containerBuilder.RegisterType<Utilities.Utilities>().SingleInstance();
            containerBuilder.RegisterType<AuthenticationDataFetcher>().As<IAuthenticationDataFetcher>().SingleInstance();
            containerBuilder.RegisterType<Managers.PermissionManager>().As<IPermissionManager>().SingleInstance();
        }

        public override void GetAutofacIContainer(IContainer container)
        {
            // Receives a container that is already built and stores it statically; no container is
            // built here.
            AutofacContainer.IoCContainer = container;
        }
    }
}
