/*
 * Classifies an audiogram's shape from the 2 kHz/4 kHz average minus the 500 Hz/1 kHz average: 20
 * or more is SkiSlope, above 5 is HighPitch, -5 to 5 is Broadband, below -5 is LowPitch.
 */
namespace MobileFitting.Core.BusinessLayer.HearingCategory
{
    using DataStructures.Audiogram;

    public class HearingLossTypes
    {
        /// <summary>
        ///     Hearing Loss Categories
        /// </summary>
        /// <param name="audiogram"></param>
        public static EnumHearingLossType GetHearingLossType(Audiogram audiogram)
        {
            // Middle
            var middleFreq = Average(audiogram.Frequency500Hz, audiogram.Frequency1KHz);

            // Rest
            var restFreq = Average(audiogram.Frequency2KHz, audiogram.Frequency4KHz) - middleFreq;

            // process filter
            if (restFreq >= 20)
            {
                // Example: 20, 30, 50 and 60 dB give 55 - 25 = 30, so SkiSlope.
                return EnumHearingLossType.SkiSlope;
            }

            if ((restFreq < 20) && (restFreq > 5))
            {
                return EnumHearingLossType.HighPitch;
            }

            if ((restFreq <= 5) && (restFreq >= -5))
            {
                return EnumHearingLossType.Broadband;
            }

            if (restFreq < -5)
            {
                return EnumHearingLossType.LowPitch;
            }

            // Reached only when restFreq is NaN, since every comparison above is then false.
            return EnumHearingLossType.SkiSlope;
        }

        /// <summary>
        ///     Average
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private static double Average(double a, double b)
        {
            return (a + b)/2;
        }
    }
}
