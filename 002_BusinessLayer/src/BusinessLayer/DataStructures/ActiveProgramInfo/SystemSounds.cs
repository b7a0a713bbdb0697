/*
 * Holds seven on/off flags and one integer loudness for system sounds; DeepCopy returns a new
 * instance with all eight values copied.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo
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
        /// Loudness is the only non-boolean member here; ActiveProgramInfo.ToString prints it on
        /// the same line as the flags.
        /// </summary>
        public virtual int Loudness { get; set; }

        /// <summary>
        /// A new property here needs a matching line in the initializer below, or every copy resets
        /// it to its default value.
        /// </summary>
        internal SystemSounds DeepCopy()
        {
            return new SystemSounds()
            {
                HpChange = HpChange,
                PowerOnOff = PowerOnOff,
                VcScChange = VcScChange,
                VcScUpDownLimit = VcScUpDownLimit,
                VcScDefault = VcScDefault,
                IzoomUpDownLimit = IzoomUpDownLimit,
                LowBattery = LowBattery,
                Loudness = Loudness
            };
        }
    }

    
}
