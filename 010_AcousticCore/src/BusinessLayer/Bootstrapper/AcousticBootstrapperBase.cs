using Acoustic.Core.BusinessLayer.AcousticInterface;
using Acoustic.Core.BusinessLayer.DeviceAccess;
using Autofac;

namespace Acoustic.Core.BusinessLayer.Bootstrapper
{
    /// <summary>
    /// Registers what Acoustic.Core itself holds: the pairing address picker and the device access that encodes the
    /// hearing-aid commands.
    /// The platform's bootstrapper adds the IAcousticAdapter that plays them.
    /// </summary>
    public abstract class AcousticBootstrapperBase : IAcousticBootstrapper
    {
        public virtual void RegisterAcousticClasses(ContainerBuilder containerBuilder)
        {
            containerBuilder.RegisterType<AcousticPairingManager>().As<IAcousticPairingManager>().SingleInstance();
            containerBuilder.RegisterType<AcousticCommandEncoder>().SingleInstance();
            containerBuilder.RegisterType<AcousticDeviceAccess>().As<IAcousticDeviceAccess>().SingleInstance();
        }
    }
}
