/*
 * Holds seven system-sound flags and compares two instances by the values of those flags.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class SystemSounds
    {
        public virtual bool HpChange { get; set; }
        public virtual bool PowerOnOff { get; set; }
        public virtual bool VcScChange { get; set; }
        public virtual bool VcScUpDownLimit { get; set; }
        public virtual bool VcScDefault { get; set; }
        public virtual bool IzoomUpDownLimit { get; set; }
        public virtual bool LowBattery { get; set; }

        /// <summary>
        /// Returns true only when item is a SystemSounds, a subclass included, and all seven flags
        /// match; null fails the is test and gives false. V6 Loudness is not compared, so two V6
        /// instances that differ only in Loudness compare equal.
        /// </summary>
        public override bool Equals(object item)
        {
            if (!(item is SystemSounds))
            {
                return false;
            }

            SystemSounds other = (SystemSounds)item;
            // The order of these checks does not change the result; && stops at the first flag
            // that differs.
            return HpChange == other.HpChange
                && PowerOnOff == other.PowerOnOff
                && VcScChange == other.VcScChange
                && VcScUpDownLimit == other.VcScUpDownLimit
                && IzoomUpDownLimit == other.IzoomUpDownLimit
                && LowBattery == other.LowBattery
                && VcScDefault == other.VcScDefault;
        }
    }
}
