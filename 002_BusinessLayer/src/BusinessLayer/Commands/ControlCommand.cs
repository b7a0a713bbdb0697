using BluetoothLE.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;

namespace BluetoothLE.Core.BusinessLayer.Commands
{
    /// <summary>
    /// A 5-byte control command written to a characteristic of the Taltalin HI service; the value's low four bits
    /// are Value1, its high four bits Value2.
    /// </summary>
    public class ControlCommand : BleCommand
    {
        public ControlCommand(string characteristicUuid, EnumCommandClassifier classifier, byte commandId, byte value,
            EnumEarSide hiSide, SoundIndicator soundIndicator)
            : base((byte)(value & 0x0F), soundIndicator)
        {
            Value2 = (byte)(value >> 4);
            HiSide = hiSide;
            Classifier = classifier;
            CommandId = commandId;
            ServiceUuid = Services.TaltalinHi;
            CharacteristicUuid = characteristicUuid;
            Operation = EnumBleOperation.Write;
        }
    }
}
