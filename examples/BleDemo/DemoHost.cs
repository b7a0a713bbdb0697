/*
 * Boots Foundation.Core and BluetoothLE.Core in one fixed order and returns the built container
 * that Program.Main resolves every manager from. Both bootstrappers first add their registrations
 * to the shared AutofacContainer.ContainerBuilder. The builder is then built exactly once, and
 * only after that are the logger and the two databases initialized.
 */
using Android.App;
using Autofac;
using Foundation.Core.BusinessLayer.Bootstrapper;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Droid.ApplicationLayer.Bootstrapper;

namespace BleDemo
{
    /// <summary>
    /// Starts Foundation.Core and BluetoothLE.Core as an app would: on the Android stand-in, with Foundation.Droid's
    /// bootstrapper (its timer, pairing channel and preferences), configuration, registrations, one container, the
    /// encrypted database.
    /// </summary>
    public static class DemoHost
    {
        public static IContainer Start(string dbPath, string logFilePath)
        {
            AndroidHost.Start(typeof(Application));
            var foundationBootstrapper = new FoundationBootstrapper();
            foundationBootstrapper.InitializeFoundationLayer(new FoundationBootstrapperConfiguration
            {
                ApplicationBrand = EnumBrand.Brivivia,
                ApplicationPlatform = EnumPlatform.Android,
                ApplicationName = EnumApplication.Swiss_Remote,
                DbPath = dbPath,
                DbPassword = "ble-demo",
                LogFilePath = logFilePath,
                ApplicationContext = Application.Context
            });
            var bluetoothLeBootstrapper = new MockBluetoothLeBootstrapper();
            foundationBootstrapper.RegisterFoundationClasses(AutofacContainer.ContainerBuilder);
            bluetoothLeBootstrapper.RegisterBluetoothLeClasses(AutofacContainer.ContainerBuilder);
            // This assignment must come before the initialization calls below, because
            // InitializeBluetoothLeDatabase resolves BleDataBase from
            // AutofacContainer.IoCContainer. Any registration added to the builder after Build
            // does not reach this container.
            AutofacContainer.IoCContainer = AutofacContainer.ContainerBuilder.Build();
            foundationBootstrapper.InitializeLogger();
            foundationBootstrapper.InitializeFoundationDatabase();
            bluetoothLeBootstrapper.InitializeBluetoothLeDatabase();
            return AutofacContainer.IoCContainer;
        }
    }
}
