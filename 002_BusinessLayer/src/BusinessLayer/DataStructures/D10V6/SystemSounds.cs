using Plugin.BLE.Abstractions.Contracts;
using BluetoothLE.Core.DataLayer.Repositories;
using BluetoothLE.Core.BusinessLayer.Security;
using Autofac;
using BluetoothLE.Core.BusinessLayer;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6
{
    public class SystemSounds : V5.SystemSounds
    {
        public virtual int Loudness { get; set; }
    }
}
