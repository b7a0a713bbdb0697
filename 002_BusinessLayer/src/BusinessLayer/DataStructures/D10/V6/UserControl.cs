/*
 * Extends the V5 user-control holder with Slnf and Nele; the four overrides are plain
 * auto-properties and do not change how values are stored.
 */
using Plugin.BLE.Abstractions.Contracts;
using Autofac;
using BluetoothLE.Core.BusinessLayer;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6
{
    public class UserControl : V5.UserControl
    {
        public override int TinnitusVc { get; set; }
        public override int IntelliZoom { get; set; }
        public override bool ReceiverMuted { get; set; }
        public override bool MicMuted { get; set; }

        public virtual int Slnf { get; set; }
        public virtual bool Nele { get; set; }
    }
}
