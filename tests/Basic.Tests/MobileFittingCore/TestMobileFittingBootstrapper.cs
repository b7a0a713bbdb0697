using Autofac;
using MobileFitting.Core.BusinessLayer.Bootstrapper;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Tests.MobileFittingCore
{
    /// <summary>
    ///     Does what 008's MobileFittingBootstrapper does for the base (not in the build): sets AppData and the
    ///     static container. Start runs it as 005's BootstrapperBase.Run does.
    /// </summary>
    public class TestMobileFittingBootstrapper : MobileFittingBootstrapperBase
    {
        public override void InitializeMobileFitting(EnumApplication applicationName, object context = null)
        {
            AppData.ApplicationName = applicationName;
            AppData.Context = context;
        }

        public override void GetAutofacIContainer(IContainer container)
        {
            AutofacContainer.IoCContainer = container;
        }

        public static IContainer Start(EnumApplication applicationName, System.Action<ContainerBuilder> register = null)
        {
            var bootstrapper = new TestMobileFittingBootstrapper();
            bootstrapper.InitializeMobileFitting(applicationName);
            var builder = new ContainerBuilder();
            bootstrapper.RegisterMobileFittingClasses(builder);
            // Runs after the base registrations, so a test registering the same service becomes
            // Autofac's default for it.
            register?.Invoke(builder);
            // The built container is stored in a static, so each Start call replaces it for every
            // caller in the process.
            bootstrapper.GetAutofacIContainer(builder.Build());
            return AutofacContainer.IoCContainer;
        }
    }
}
