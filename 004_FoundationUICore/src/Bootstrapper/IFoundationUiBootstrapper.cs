/*
 * Contract for adding the UI core's registrations to an Autofac container builder.
 */
using Autofac;

namespace FoundationUI.Core.Bootstrapper
{
    public interface IFoundationUiBootstrapper
    {
        void RegisterFoundationUiClasses(ContainerBuilder containerBuilder);
    }
}
