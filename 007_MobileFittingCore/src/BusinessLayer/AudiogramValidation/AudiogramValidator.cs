/*
 * Classifies an audiogram by its four thresholds at 500 Hz, 1 kHz, 2 kHz and 4 kHz, where -1 marks
 * a threshold that was never set. The fully set, fully unset and any-unset checks are separate
 * methods, so a partly set audiogram is neither valid nor default.
 */
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.Audiogram;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;


namespace MobileFitting.Core.BusinessLayer.AudiogramValidation
{
    public static class AudiogramValidator
    {
        #region Declaration

        /// <summary>
        /// This is the same -1 marker that QuickTestResultDeserialization writes when an averaged
        /// threshold falls outside -1 to 120.
        /// </summary>
        private const int DefaultThreshold = -1;

        #endregion

        #region static Methods

        public static bool IsAudiogramValid(Audiogram audiogram)
        {
            return audiogram != null &&
                audiogram.Frequency500Hz != DefaultThreshold && 
                audiogram.Frequency1KHz != DefaultThreshold &&
                audiogram.Frequency2KHz != DefaultThreshold && 
                audiogram.Frequency4KHz != DefaultThreshold;
        }

        public static bool IsDefaultAudiogram(Audiogram audiogram)
        {
            return audiogram != null &&
                 audiogram.Frequency500Hz == DefaultThreshold &&
                 audiogram.Frequency1KHz == DefaultThreshold &&
                 audiogram.Frequency2KHz == DefaultThreshold &&
                 audiogram.Frequency4KHz == DefaultThreshold;
        }

        public static bool IsInvalidShoeboxAudiogram(Audiogram audiogram)
        {            
            // For a non-null audiogram this is the exact negation of IsAudiogramValid: a single -1
            // at any of the four frequencies is enough.
            return audiogram.Frequency500Hz == DefaultThreshold ||
                   audiogram.Frequency1KHz == DefaultThreshold ||
                   audiogram.Frequency2KHz == DefaultThreshold ||
                   audiogram.Frequency4KHz == DefaultThreshold;
        }

        #endregion
    }
}
