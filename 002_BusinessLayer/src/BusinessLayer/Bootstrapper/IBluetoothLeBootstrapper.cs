using Autofac;

namespace BluetoothLE.Core.BusinessLayer.Bootstrapper
{
    /// <summary>
    /// Registers the Bluetooth LE classes and sets up their database.
    /// </summary>
    public interface IBluetoothLeBootstrapper
    {
        void RegisterBluetoothLeClasses(ContainerBuilder containerBuilder);

        void InitializeBluetoothLeDatabase();
    }
}
