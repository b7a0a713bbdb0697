/*
 * Sorts an audiogram into categories A to D and maps the category to Ok or Difficult ratings for
 * six numbered hearing situations. GetCategory averages 500 Hz with 1 kHz and 2 kHz with 4 kHz.
 * When these two averages lie within 30 of each other, their overall mean goes through ProcessC;
 * otherwise the larger average goes through ProcessAB. GetHearingSituationCondition then builds
 * the situation map, which GetCategory returns alongside the category.
 */
namespace MobileFitting.Core.BusinessLayer.HearingCategory
{
    #region

    using System;
    using System.Collections.Generic;
    using DataStructures.Audiogram;

    #endregion

    public class HearingType
    {
        #region Public methods

        /// <summary>
        ///     Get the Category for this audiogram
        /// </summary>
        /// <param name="audiogram"></param>
        /// <returns></returns>
        public Tuple<HlCategories, Dictionary<int, HearingSituationCondition>> GetCategory(Audiogram audiogram)
        {
            var lowFrequenciesAverage = Average(audiogram.Frequency500Hz, audiogram.Frequency1KHz);
            var highFrequenciesAverage = Average(audiogram.Frequency2KHz, audiogram.Frequency4KHz);
            // Examples: averages 40 and 50 differ by 10, so ProcessC(45) gives B; averages 20 and
            // 55 differ by 35, so ProcessAB(55) gives B.
            var category = (Difference(lowFrequenciesAverage, highFrequenciesAverage) <= 30)
                ? ProcessC(Average(lowFrequenciesAverage, highFrequenciesAverage))
                : ProcessAB(lowFrequenciesAverage > highFrequenciesAverage
                    ? lowFrequenciesAverage
                    : highFrequenciesAverage);
            return new Tuple<HlCategories, Dictionary<int, HearingSituationCondition>>(category,
                GetHearingSituationCondition(category));
        }

        /// <summary>
        ///     Get the Filter for this category
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public Dictionary<int, HearingSituationCondition> GetHearingSituationCondition(HlCategories category)
        {
            // Each call builds a new dictionary with the contiguous keys 1 to 6, so callers may
            // change it and can index it from 1 to Count. Ratings worsen from A, all Ok, through
            // B, Ok for 1 to 3, and C, Ok for 1 only, to D, all Difficult.
            switch (category)
            {
                case HlCategories.A:
                    return new Dictionary<int, HearingSituationCondition>
                    {
                        {1, HearingSituationCondition.Ok},
                        {2, HearingSituationCondition.Ok},
                        {3, HearingSituationCondition.Ok},
                        {4, HearingSituationCondition.Ok},
                        {5, HearingSituationCondition.Ok},
                        {6, HearingSituationCondition.Ok}
                    };

                case HlCategories.B:
                    return new Dictionary<int, HearingSituationCondition>
                    {
                        {1, HearingSituationCondition.Ok},
                        {2, HearingSituationCondition.Ok},
                        {3, HearingSituationCondition.Ok},
                        {4, HearingSituationCondition.Difficult},
                        {5, HearingSituationCondition.Difficult},
                        {6, HearingSituationCondition.Difficult}
                    };

                case HlCategories.C:
                    return new Dictionary<int, HearingSituationCondition>
                    {
                        {1, HearingSituationCondition.Ok},
                        {2, HearingSituationCondition.Difficult},
                        {3, HearingSituationCondition.Difficult},
                        {4, HearingSituationCondition.Difficult},
                        {5, HearingSituationCondition.Difficult},
                        {6, HearingSituationCondition.Difficult}
                    };

                case HlCategories.D:
                    return new Dictionary<int, HearingSituationCondition>
                    {
                        {1, HearingSituationCondition.Difficult},
                        {2, HearingSituationCondition.Difficult},
                        {3, HearingSituationCondition.Difficult},
                        {4, HearingSituationCondition.Difficult},
                        {5, HearingSituationCondition.Difficult},
                        {6, HearingSituationCondition.Difficult}
                    };

                // Any value outside A to D, such as an undefined enum cast, returns null instead
                // of a map.
                default:
                    return null;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        ///     Average
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private static double Average(double a, double b)
        {
            // Plain mean, used for both band averages and for the overall mean of those two
            // averages.
            return (a + b)/2;
        }

        /// <summary>
        ///     Difference
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private static double Difference(double a, double b)
        {
            // Absolute value, so the test in GetCategory does not depend on which average is
            // larger.
            return Math.Abs(a - b);
        }

        /// <summary>
        ///     Some magic :-)
        ///     See Better Hearing Institute
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private static HlCategories ProcessAB(double a)
        {
            // The sloped path uses 35 as the A/B boundary, while ProcessC uses 30, so flat losses
            // move to B sooner.
            if (a < 35)
            {
                return HlCategories.A;
            }

            if ((a >= 35) && (a < 60))
            {
                return HlCategories.B;
            }

            if ((a >= 60) && (a < 80))
            {
                return HlCategories.C;
            }

            if (a >= 80)
            {
                return HlCategories.D;
            }

            // Reached only for NaN input, where every comparison above is false; the result is
            // then A.
            return HlCategories.A;
        }

        /// <summary>
        ///     Some magic :-)
        ///     See Better Hearing Institute
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private static HlCategories ProcessC(double a)
        {
            // A flat mean of 32, for instance, gives B here, while the same value gives A in
            // ProcessAB.
            if (a < 30)
            {
                return HlCategories.A;
            }

            if ((a >= 30) && (a < 60))
            {
                return HlCategories.B;
            }

            if ((a >= 60) && (a < 80))
            {
                return HlCategories.C;
            }

            if (a >= 80)
            {
                return HlCategories.D;
            }

            // Same NaN-only fallback as in ProcessAB.
            return HlCategories.A;
        }

        #endregion
    }
}
