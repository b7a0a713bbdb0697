/*
 * Startup contract: initialize for an application with an optional platform context, register core
 * types with an Autofac ContainerBuilder, and receive the built container.
 */
using Autofac;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace MobileFitting.Core.BusinessLayer.Bootstrapper
{
    public interface IMobileFittingBootstrapper
    {
        void InitializeMobileFitting(EnumApplication applicationName, object context=null);
        void RegisterMobileFittingClasses(ContainerBuilder containerBuilder);
        void GetAutofacIContainer(IContainer container);
    }
}
