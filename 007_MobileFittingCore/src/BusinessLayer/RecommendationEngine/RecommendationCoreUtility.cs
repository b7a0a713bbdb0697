/*
 * Public, stateless forms of the audiogram sum and the two hit counts that RecommendationCore
 * keeps private. The results are the same for the same inputs.
 */
using MobileFitting.Core.BusinessLayer.DataStructures.Audiogram;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;

namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
    public class RecommendationCoreUtility
    {
        /// <summary>
        /// Adds the four frequency values. For example, 30, 40, 50 and 60 give 180.
        /// </summary>
        public int Sum(Audiogram audiogram)
        {
            return audiogram.Frequency500Hz + audiogram.Frequency1KHz + audiogram.Frequency2KHz + audiogram.Frequency4KHz;
        }
        /// <summary>
        /// Returns 0 to 4: one for each frequency whose value lies within the HI's FitRangeMin to
        /// FitRangeMax, both ends included.
        /// </summary>
        public int HitCount(HiDataDto hi, Audiogram audiogram)
        {
            var hitCount = 0;
            if (audiogram.Frequency500Hz >= hi.V500Hz.FitRangeMin && audiogram.Frequency500Hz <= hi.V500Hz.FitRangeMax)
                hitCount++;

            if (audiogram.Frequency1KHz >= hi.V1Khz.FitRangeMin && audiogram.Frequency1KHz <= hi.V1Khz.FitRangeMax)
                hitCount++;

            if (audiogram.Frequency2KHz >= hi.V2Khz.FitRangeMin && audiogram.Frequency2KHz <= hi.V2Khz.FitRangeMax)
                hitCount++;

            if (audiogram.Frequency4KHz >= hi.V4Khz.FitRangeMin && audiogram.Frequency4KHz <= hi.V4Khz.FitRangeMax)
                hitCount++;

            return hitCount;
        }

        /// <summary>
        /// Counts frequencies strictly below 25. For example, 10, 24, 25 and 40 give 2.
        /// </summary>
        public int HitCountBelowThreshold(Audiogram audiogram)
        {
            var hitCount = 0;
            var hearingLossThreshold = 25;
            if (audiogram.Frequency500Hz < hearingLossThreshold)
                hitCount++;

            if (audiogram.Frequency1KHz < hearingLossThreshold)
                hitCount++;

            if (audiogram.Frequency2KHz < hearingLossThreshold)
                hitCount++;

            if (audiogram.Frequency4KHz < hearingLossThreshold)
                hitCount++;
            return hitCount;
        }
    }
}
