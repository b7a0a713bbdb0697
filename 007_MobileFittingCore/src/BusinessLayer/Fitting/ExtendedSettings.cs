/*
 * Steps a four-band equalizer for speech, voice and feedback adjustments by moving selected bands
 * up or down by Interval, within MinValue to MaxValue. Each method reads bands from the caller's
 * dictionary, writes the new values back into that same dictionary and returns it, so the input is
 * changed in place. A band moves only when its current value is a multiple of Interval and not
 * already at the limit; any other value is left as it is. The dictionary must hold every band a
 * method reads, or the indexer throws KeyNotFoundException.
 */
namespace MobileFitting.Core.BusinessLayer.Fitting
{
    #region

    using System.Collections.Generic;

    #endregion

    public class ExtendedSettings
    {
        #region Constants

        /// <summary>
        /// Band values stay on the grid -9, -6, -3, 0, 3, 6, 9 as long as they start on it; a value
        /// such as 8 never moves under any of these methods.
        /// </summary>
        private const int MinValue = -9;
        private const int MaxValue = 9;
        private const int Interval = 3;

        #endregion

        #region Public methods

        public Dictionary<EnumFourBandEqualizer, int> IncreaseSpeech(
            Dictionary<EnumFourBandEqualizer, int> currentBandvalues, bool firstStep = false)
        {
            var valueB2 = currentBandvalues[EnumFourBandEqualizer.Band2];
            var valueB3 = currentBandvalues[EnumFourBandEqualizer.Band3];

            // On the first step only Band3 is raised; later steps raise Band2 and Band3 together.
            if (firstStep)
            {
                if ((valueB3 >= MaxValue) || (valueB3%Interval != 0))
                {
                    return currentBandvalues;
                }
                valueB3 += Interval;
                currentBandvalues[EnumFourBandEqualizer.Band3] = valueB3;
            }
            else
            {
                if ((valueB2 < MaxValue) && (valueB2%Interval == 0))
                {
                    valueB2 += Interval;
                    currentBandvalues[EnumFourBandEqualizer.Band2] = valueB2;
                }
                // Band2 is written before this check, so an early return still keeps its change:
                // Band2 6 and Band3 9 become Band2 9 and Band3 9.
                if ((valueB3 >= MaxValue) || (valueB3%Interval != 0))
                {
                    return currentBandvalues;
                }
                valueB3 += Interval;
                currentBandvalues[EnumFourBandEqualizer.Band3] = valueB3;
            }
            return currentBandvalues;
        }

        public Dictionary<EnumFourBandEqualizer, int> DecreaseSpeech(
            Dictionary<EnumFourBandEqualizer, int> currentBandvalues)
        {
            var valueB2 = currentBandvalues[EnumFourBandEqualizer.Band2];
            var valueB3 = currentBandvalues[EnumFourBandEqualizer.Band3];

            // C# % keeps the sign of the dividend, so -3 % 3 is 0 and the step down to -6 goes
            // ahead, while -4 % 3 is -1 and blocks the step.
            if ((valueB2 > MinValue) && (valueB2%Interval == 0))
            {
                valueB2 -= Interval;
                currentBandvalues[EnumFourBandEqualizer.Band2] = valueB2;
            }
            if ((valueB3 <= MinValue) || (valueB3%Interval != 0))
            {
                return currentBandvalues;
            }
            valueB3 -= Interval;
            currentBandvalues[EnumFourBandEqualizer.Band3] = valueB3;
            return currentBandvalues;
        }

        public Dictionary<EnumFourBandEqualizer, int> IncreaseVoice(
            Dictionary<EnumFourBandEqualizer, int> currentBandvalues)
        {
            var valueB1 = currentBandvalues[EnumFourBandEqualizer.Band1];
            var valueB2 = currentBandvalues[EnumFourBandEqualizer.Band2];

            // Voice moves the lower pair, Band1 and Band2, each under its own guard.
            if ((valueB1 < MaxValue) && (valueB1%Interval == 0))
            {
                valueB1 += Interval;
                currentBandvalues[EnumFourBandEqualizer.Band1] = valueB1;
            }
            if ((valueB2 >= MaxValue) || (valueB2%Interval != 0))
            {
                return currentBandvalues;
            }
            valueB2 += Interval;
            currentBandvalues[EnumFourBandEqualizer.Band2] = valueB2;
            return currentBandvalues;
        }

        public Dictionary<EnumFourBandEqualizer, int> DecreaseVoice(
            Dictionary<EnumFourBandEqualizer, int> currentBandvalues)
        {
            var valueB1 = currentBandvalues[EnumFourBandEqualizer.Band1];
            var valueB2 = currentBandvalues[EnumFourBandEqualizer.Band2];

            if ((valueB1 > MinValue) && (valueB1%Interval == 0))
            {
                valueB1 -= Interval;
                currentBandvalues[EnumFourBandEqualizer.Band1] = valueB1;
            }
            if ((valueB2 <= MinValue) || (valueB2%Interval != 0))
            {
                return currentBandvalues;
            }
            valueB2 -= Interval;
            currentBandvalues[EnumFourBandEqualizer.Band2] = valueB2;
            return currentBandvalues;
        }

        /// <summary>
        /// Only Band3 is lowered; every other band stays as it is.
        /// </summary>
        public Dictionary<EnumFourBandEqualizer, int> ReduceFeedback(
            Dictionary<EnumFourBandEqualizer, int> currentBandvalues)
        {
            var valueB3 = currentBandvalues[EnumFourBandEqualizer.Band3];
            if ((valueB3 <= MinValue) || (valueB3%Interval != 0))
            {
                return currentBandvalues;
            }
            valueB3 -= Interval;
            currentBandvalues[EnumFourBandEqualizer.Band3] = valueB3;
            return currentBandvalues;
        }

        #endregion
    }
}
