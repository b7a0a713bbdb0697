using Autofac;
using Foundation.Core.BusinessLayer.Configuration;

namespace Foundation.Core.BusinessLayer.Bootstrapper
{
    /// <summary>
    /// The steps that start the Foundation layer, called in this order by the application's bootstrapper.
    /// </summary>
    public interface IFoundationBootstrapper
    {
        void InitializeFoundationLayer(FoundationBootstrapperConfiguration configuration);

        void RegisterFoundationClasses(ContainerBuilder containerBuilder);

        void InitializeLogger();

        void InitializeFoundationDatabase();

        void ConfigureLocalization(EnumLanguage initLanguage = EnumLanguage.English);

        void StartServerBackendCheck();

        void InitializeFoundationManagers();
    }
}
