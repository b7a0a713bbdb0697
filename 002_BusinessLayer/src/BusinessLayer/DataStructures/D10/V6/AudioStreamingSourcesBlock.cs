/*
 * Keeps the V5 streaming-source block but, once the base constructor has run, replaces its
 * AudioStreamingSource field with a BlockInt built from 3 and 5.
 */
using Plugin.BLE.Abstractions.Contracts;
using Autofac;
using BluetoothLE.Core.BusinessLayer;
using Foundation.Core.BusinessLayer;
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6
{
    public class AudioStreamingSourcesBlock : V5.AudioStreamingSourcesBlock
    {
        public AudioStreamingSourcesBlock(int startIndex, int length) : base(startIndex, length)
        {
            AudioStreamingSource = new BlockInt(3, 5);
        }
    }
}
