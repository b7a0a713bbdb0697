/*
 * Overrides the four band properties and assigns them the same numbers as V5 after the base
 * constructor has run, so the layout matches V5 but each band is a new BlockInt.
 */
using Plugin.BLE.Abstractions.Contracts;
using Autofac;
using BluetoothLE.Core.BusinessLayer;
using Foundation.Core.BusinessLayer;
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6
{
    public class TeleAudiologyBlock : V5.TeleAudiologyBlock
    {
        public TeleAudiologyBlock(int startIndex, int length) : base(startIndex, length)
        {
            // Both this constructor and the V5 one assign the bands, so a layout change has to be
            // made in both.
            GainBand4 = new BlockInt(4, 5);
            GainBand3 = new BlockInt(9, 5);
            GainBand2 = new BlockInt(14, 5);
            GainBand1 = new BlockInt(19, 5);
        }

       public override BlockInt GainBand1 { get; set; }
       public override BlockInt GainBand2 { get; set; }
       public override BlockInt GainBand3 { get; set; }
       public override BlockInt GainBand4 { get; set; }
    }
}
