/*
 * Adds the Android audio classes to the shared Autofac registrations. CommandPlayer is the single
 * IAcousticAdapter and VolumeManager is a singleton, so the player and any other consumer share
 * one VolumeManager.
 */
using Acoustic.Core.BusinessLayer.AcousticInterface;
using Acoustic.Core.BusinessLayer.Bootstrapper;
using Acoustic.Droid.ApplicationLayer.AcousticInterface;
using Autofac;

namespace Acoustic.Droid.ApplicationLayer.Bootstrapper
{
    public class AcousticBootstrapper : AcousticBootstrapperBase
    {
        public override void RegisterAcousticClasses(ContainerBuilder containerBuilder)
        {
            base.RegisterAcousticClasses(containerBuilder);

            ///Registering platform sprcific classes
            containerBuilder.RegisterType<CommandPlayer>().As<IAcousticAdapter>().SingleInstance();
            containerBuilder.RegisterType<VolumeManager>().SingleInstance();
        }
    }
}
