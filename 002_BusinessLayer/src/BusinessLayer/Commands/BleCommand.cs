/*
 * Defines the base for BLE commands: fields and properties hold a classifier, trigger, ack mode,
 * command ID, sound indicator and six small values, and GetCommandString packs them into a
 * five-byte payload. Derived commands pick a constructor to seed these fields. The constructors
 * that take a byte set Value1, zero Value2 to Value6, and set no trigger, ack required and sound
 * off. The parameterless, side-only and dictionary constructors leave Value1 to Value6 at zero and
 * CommandId unset.
 */
using System.Collections.Generic;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;


namespace BluetoothLE.Core.BusinessLayer.Commands
{
    public abstract class BleCommand : ICommand
    {
        #region Private Variables

        public EnumAck Ack;

        public string CharacteristicUuid;

        public EnumBleOperation Operation;

        public string ServiceUuid;

        private SoundIndicator _soundIndicator;

        private EnumEarSide _hiSide = EnumEarSide.Both;

        protected EnumTrigger Trigger;

        public byte Value1;

        public byte Value2;

        public byte Value3;

        public byte Value4;

        public byte Value5;

        public byte Value6;

        #endregion

        #region Properties

        public byte CommandId { get; set; }

        public EnumCommandClassifier Classifier { get; set; }

        public EnumEarSide HiSide
        {
            get { return _hiSide; }
            set { _hiSide = value; }
        }

        public SoundIndicator SoundIndicator
        {
            get { return _soundIndicator; }
            set { _soundIndicator = value; }
        }

        #endregion

        #region Constructors

        protected BleCommand()
        {}

        /// <summary>
        /// Value1 carries the single setting; the other five values are zeroed so they add no bits
        /// to the packed bytes.
        /// </summary>
        protected BleCommand(byte value)
        {
            Value1 = value;
            Value2 = Value3 = Value4 = Value5 = Value6 = 0;
            HiSide = EnumEarSide.Both;
            Trigger = EnumTrigger.DoNotTrigger;
            Ack = EnumAck.AckRequired;
            SoundIndicator = SoundIndicator.SoundIndicatorOff;
        }

	    /// <summary>
	    /// Only HiSide is set here, so Trigger, Ack and SoundIndicator keep their enum defaults
	    /// (numeric zero) unless a derived class assigns them.
	    /// </summary>
	    protected BleCommand(EnumEarSide hiSide)
	    {
		    HiSide = hiSide;
	    }

		protected BleCommand(byte value, SoundIndicator soundIndicator)
        {
            Value1 = value;
            Value2 = Value3 = Value4 = Value5 = Value6 = 0;
            HiSide = EnumEarSide.Both;
            Trigger = EnumTrigger.DoNotTrigger;
            Ack = EnumAck.AckRequired;
            SoundIndicator = soundIndicator;
        }

	    protected BleCommand(byte value, EnumEarSide hiSide)
	    {
		    Value1 = value;
		    Value2 = Value3 = Value4 = Value5 = Value6 = 0;
		    HiSide = hiSide;
		    Trigger = EnumTrigger.DoNotTrigger;
		    Ack = EnumAck.AckRequired;
		    SoundIndicator = SoundIndicator.SoundIndicatorOff;
	    }

	    /// <summary>
	    /// The dictionary argument is not read here, so Value1 to Value6 stay zero unless the
	    /// derived class fills them.
	    /// </summary>
	    protected BleCommand(IDictionary<EnumFourBandEqualizer, int> value, EnumEarSide hiSide)
	    {
		    HiSide = hiSide;
		    Trigger = EnumTrigger.DoNotTrigger;
		    Ack = EnumAck.AckRequired;
		    SoundIndicator = SoundIndicator.SoundIndicatorOff;
	    }

	    protected BleCommand(byte commandID, byte value)
        {
            CommandId = commandID;
            Value1 = value;
            Value2 = Value3 = Value4 = Value5 = Value6 = 0;
            HiSide = EnumEarSide.Both;
            Trigger = EnumTrigger.DoNotTrigger;
            Ack = EnumAck.AckRequired;
            SoundIndicator = SoundIndicator.SoundIndicatorOff;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Byte 0 is the classifier, and byte 1 ORs trigger, ack and command ID, so their bits must
        /// not overlap. Byte 2 puts the sound indicator in bit 7, Value6 from bit 3 and Value5 in
        /// the low bits. Bytes 3 and 4 pair two values as high and low nibble. For example, Value2
        /// = 1 and Value1 = 5 give byte 4 = 0x15. Any value wider than its slot ORs into its
        /// neighbour's bits, and the byte cast drops bits above 7.
        /// </summary>
        public virtual byte[] GetCommandString()
        {
            return new[]
            {
                (byte) Classifier,
                (byte) ((byte) Trigger | (byte) Ack | CommandId),
                (byte)(((byte)SoundIndicator << 7) | (Value6 << 3) | Value5),
                (byte)((Value4 << 4) | Value3),
                (byte)((Value2 << 4) | Value1)
            };
        }

		#endregion
	}
}
