/*
 * Hearing thresholds for one ear at six frequencies, where -1 marks a value that was never set.
 */
using System;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace MobileFitting.Core.BusinessLayer.DataStructures.Audiogram
{
    public class Audiogram : IEquatable<Audiogram>
    {
        public EnumEarSide EarSide { get; set; } = EnumEarSide.None;
        public int Frequency250Hz { get; set; } = -1;
        public int Frequency500Hz { get; set; } = -1;

        public int Frequency1KHz { get; set; } = -1;

        public int Frequency2KHz { get; set; } = -1;

        public int Frequency4KHz { get; set; } = -1;

        public int Frequency8KHz { get; set; } = -1;

        /// <summary>
        /// Equality looks only at EarSide and at 500 Hz through 4 kHz, so audiograms that differ
        /// only at 250 Hz or 8 kHz compare equal; null is never equal.
        /// </summary>
        public bool Equals(Audiogram other)
        {
            if (other == null) return false;

            return EarSide == other.EarSide && Frequency500Hz == other.Frequency500Hz &&
                   Frequency1KHz == other.Frequency1KHz &&
                   Frequency2KHz == other.Frequency2KHz && Frequency4KHz == other.Frequency4KHz;
        }
    }
}
