using BluetoothLE.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Commands;

namespace BluetoothLE.Core.BusinessLayer.Commands
{
    /// <summary>
    /// Writes the OBLE volume characteristic: [volume, mute state], as the characteristic is read.
    /// </summary>
    public class ObleVolumeCommand : BleCommand
    {
        public ObleVolumeCommand(byte volume, EnumObleMuteState muteState) : base(volume)
        {
            Value2 = (byte)muteState;
            ServiceUuid = Services.TaltalinHi;
            CharacteristicUuid = TaltalinHiService.ObleVolume;
            Operation = EnumBleOperation.Write;
        }

        public override byte[] GetCommandString()
        {
            return new[] { Value1, Value2 };
        }
    }
}
