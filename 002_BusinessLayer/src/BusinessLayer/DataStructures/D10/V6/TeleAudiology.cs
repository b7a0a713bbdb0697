/*
 * Adds an integer ArcAddress to the four V5 gain bands.
 */
using Plugin.BLE.Abstractions.Contracts;
using Autofac;
using BluetoothLE.Core.BusinessLayer;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6
{
    public class TeleAudiology : V5.TeleAudiology
    {
        public virtual int ArcAddress { get; set; }
    }
}
