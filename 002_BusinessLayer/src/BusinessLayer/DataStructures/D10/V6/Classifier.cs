/*
 * Extends V5 Classifier only by overriding Fb4HNewData with an auto-property, so it stores and
 * returns values the same way.
 */
using Plugin.BLE.Abstractions.Contracts;
using Autofac;
using BluetoothLE.Core.BusinessLayer;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6
{
    public class Classifier : V5.Classifier
    {
        public override bool Fb4HNewData { get; set; }
    }
}
