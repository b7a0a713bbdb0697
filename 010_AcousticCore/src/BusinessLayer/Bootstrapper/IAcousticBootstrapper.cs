using Autofac;

namespace Acoustic.Core.BusinessLayer.Bootstrapper
{
    /// <summary>
    /// Registers the acoustic command layer in the application's container.
    /// </summary>
    public interface IAcousticBootstrapper
    {
        void RegisterAcousticClasses(ContainerBuilder containerBuilder);
    }
}
