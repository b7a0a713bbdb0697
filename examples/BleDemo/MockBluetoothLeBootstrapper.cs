/*
 * Puts BluetoothLE.Core's registrations on the builder and replaces its pairing manager with the
 * device mock's BlePairingManagerMock, which the demo pairs against. It also adds the mock data
 * manager and the Foundation.Core managers and parsers, all as single instances, so every resolve
 * in one run shares the same objects. Its database step only builds BleDataBase from the finished
 * container.
 */
using Acoustic.Core.BusinessLayer.AcousticInterface;
using Autofac;
using BluetoothLE.Core.BusinessLayer.Bootstrapper;
using BluetoothLE.Core.BusinessLayer.Communication;
using BluetoothLE.Core.BusinessLayer.PairingManager;
using BluetoothLE.Core.DataLayer;
using BluetoothLE.Core.DeviceMock;
using BluetoothLE.Core.DeviceMock.Manager;
using Foundation.Core.BusinessLayer.CommandProcessor;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Manager;

namespace BleDemo
{
    /// <summary>
    /// Registers BluetoothLE.Core's classes with the device mock as the pairing manager (the radio and the hearing
    /// aids can't be had here), plus what Foundation.Core gives them.
    /// </summary>
    public class MockBluetoothLeBootstrapper : BluetoothLeBootstrapperBase
    {
        public override void RegisterBluetoothLeClasses(ContainerBuilder containerBuilder)
        {
            // The base registrations go first on purpose. Autofac lets the last registration of a
            // service win by default, so the IBlePairingManager mapping below replaces any the
            // base may have made.
            base.RegisterBluetoothLeClasses(containerBuilder);
            containerBuilder.RegisterType<BlePairingManagerMock>().As<IBlePairingManager>().SingleInstance();
            containerBuilder.RegisterType<MockDataManager>().As<IMockDataManager>().SingleInstance();
            containerBuilder.RegisterType<AadManager>().As<IAadManager>().SingleInstance();
            containerBuilder.RegisterType<AcousticPairingManager>().As<IAcousticPairingManager>().SingleInstance();
            containerBuilder.RegisterType<BleCommandProcessor>().As<ICommandProcessor>().SingleInstance();
            containerBuilder.RegisterType<ProgramManager>().As<IProgramManager>().SingleInstance();
            containerBuilder.RegisterType<ConfigFileManager>().As<IConfigFileManager>().SingleInstance();
            // These two are registered as their concrete classes, with no interface, so they are
            // resolved by class.
            containerBuilder.RegisterType<Foundation.Core.BusinessLayer.AnswerParser.AnswerParserUtils>().SingleInstance();
            containerBuilder.RegisterType<Foundation.Core.BusinessLayer.AnswerParser.ConfigRegisterParserFactory>().SingleInstance();
        }

        public override void InitializeBluetoothLeDatabase()
        {
            // The instance is discarded; this step only makes the container construct BleDataBase.
            // It needs AutofacContainer.IoCContainer already built, which DemoHost.Start does
            // before calling it.
            AutofacContainer.IoCContainer.Resolve<BleDataBase>();
        }
    }
}
