/*
 * Computes summary figures from lists of integer or float levels and from the minute counts in a
 * Fb4HCalculationDetails record: median, maximum, a three-band percentage split, an
 * energy-averaged noise level, a six-step listening-effort level, usage minutes and an activity
 * bar between 0 and 1. Apart from the logger, the only state is constant band edges, so calls can
 * be made in any order. CalculateListeningEffort feeds CalculateNoiseLevel and
 * CalculateListeningSituationPercentage into clamped, weighted densities and maps the sum through
 * ConvertLeValueToLeLevelEnum. CalculateActivityPattern runs the private helpers as a fixed
 * pipeline: 5-sample sums, 3-point running median, 0/1 expansion, fraction of ones, clamped bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.Logger;

namespace BluetoothLE.Core.BusinessLayer.Fb4H
{
    /// <summary>
    /// Stateless apart from the injected logger; each public method derives its result only from
    /// its arguments and the constant band edges below.
    /// </summary>
    public class Fb4HCalculator
    {
        #region Var

        /// <summary>
        /// Log Tag
        /// </summary>
        private const string LogTag = "Fb4HCalculator";

        /// <summary>
        /// Logger
        /// </summary>
        private readonly ILogger _logger;

        #endregion

        /// <summary>
        /// The logger is only written to by CalculateListeningEffort and CalculateActivityPattern.
        /// </summary>
        public Fb4HCalculator(ILogger logger)
        {
            _logger = logger;
        }

        #region Calculation

        /// <summary>
        /// Band edges used by CalculateSoundLevelDistribution; shared edges such as 55 and 75 go to
        /// the lower band there, because the moderate and high checks use a strict greater-than.
        /// </summary>
        public float LoudnessLowStart => 0;

        public float LoudnessLowEnd => 55;

        public float LoudnessModerateStart => 55;

        public float LoudnessModerateEnd => 75;


        public float LoudnessHighStart => 75;

        /// <summary>
        /// CalculateSoundLevelDistribution only checks levels above LoudnessHighStart, so this
        /// upper edge does not cap the high band there.
        /// </summary>
        public float LoudnessHighEnd => 127.5f;

        /// <summary>
        /// Median
        /// </summary>
        /// <param name="meanValues"></param>
        /// <returns></returns>
        public int CalculateMedian(List<int> meanValues)
        {
            int median = 0;

            // ToArray copies the list, so the in-place sort does not reorder the caller's list.
            int[] elements = meanValues.ToArray();

            // Sort the array
            Array.Sort(elements);

            int elementModVal = elements.Length;
            // An empty list leaves the median at 0.
            if (elementModVal != 0)
            {
                // For an even count the two middle values are averaged with integer division,
                // which truncates toward zero: [3, 1, 4, 2] sorts to [1, 2, 3, 4], takes 3 and 2,
                // and yields 2.
                if (elementModVal % 2 == 0)
                {
                    int elementVal1 = elements[elementModVal / 2];
                    int elementVal2 = elements[elementModVal / 2 - 1];
                    median = (elementVal1 + elementVal2) / 2;
                }
                else
                {
                    median = elements[elementModVal / 2];
                }
            }
            return median;
        }

        /// <summary>
        /// CalculateMaximumDb
        /// </summary>
        /// <param name="maxValues"></param>
        /// <returns></returns>
        public int CalculateMaximumDb(List<int> maxValues)
        {
            // Starting from 0 means an empty list, or one with no positive value, returns 0.
            int maximum = 0;

            for (int i = 0; i < maxValues.Count; i++)
            {
                if (maximum < maxValues[i])
                {
                    maximum = maxValues[i];
                }
            }

            return maximum;
        }

        /// <summary>
        /// CalculateAverageDb
        /// </summary>
        /// <param name="allMeanLevels"></param>
        /// <returns></returns>
        public int CalculateAverageDb(List<int> allMeanLevels)
        {
            // Returns the median of the levels, not their arithmetic mean.
            return CalculateMedian(allMeanLevels);
        }

        /// <summary>
        /// Calc Sound Percentages
        /// </summary>
        /// <param name="allMeanLevels"></param>
        /// <param name="lowPercentage"> low </param>
        /// <param name="moderatePercentage"> moderate </param>
        /// <param name="highPercentage"> high </param>
        /// <returns>out </returns>
        public void CalculateSoundLevelDistribution(List<int> allMeanLevels, out int lowPercentage,
            out int moderatePercentage, out int highPercentage)
        {
            // Holding the count as a double makes every later division floating-point instead of
            // integer division.
            double count = allMeanLevels.Count;
            int lowLevelCount = 0, moderateLevelCount = 0, highLevelCount = 0;
            if (0 == count)
            {
                lowPercentage = 0;
                moderatePercentage = 0;
                highPercentage = 0;
                return;
            }

            foreach (int level in allMeanLevels)
            {
                // Levels below 0 match no band but still count in the denominator, so they lower
                // all three percentages.
                if ((level >= LoudnessLowStart) && (level <= LoudnessLowEnd))
                {
                    lowLevelCount++;
                }
                else if ((level > LoudnessModerateStart) && (level <= LoudnessModerateEnd))
                {
                    moderateLevelCount++;
                }
                else if (level > LoudnessHighStart)
                {
                    highLevelCount++;
                }
            }

            // One-decimal rounded percentages, used only to rank the fractional parts when the
            // truncated values do not reach 100.
            var lowPercent = Math.Round(lowLevelCount / count * 100, 1);
            var moderatePercent = Math.Round(moderateLevelCount / count * 100, 1);
            var highPercent = Math.Round(highLevelCount / count * 100, 1);

            // Truncated percentages; their sum can fall short of 100 by the dropped fractions.
            lowPercentage = (int)(lowLevelCount / count * 100);
            moderatePercentage = (int)(moderateLevelCount / count * 100);
            highPercentage = (int)(highLevelCount / count * 100);


            int total = lowPercentage + moderatePercentage + highPercentage;
            // 98 = 33 + 33 + 32
            if (100 != total)
            {
                // Fractional part of each rounded percentage. Example with 1 low, 2 moderate and 3
                // high levels: 16.7, 33.3 and 50.0 give remainders 0.7, 0.3 and 0.0.
                double lowPercentRemainder = Math.Round(lowPercent - (Math.Truncate(lowPercent)), 1);
                double moderatePercentRemainder = Math.Round(moderatePercent - (Math.Truncate(moderatePercent)), 1);
                double highPercentRemainder = Math.Round(highPercent - (Math.Truncate(highPercent)), 1);

                var percentList = new List<KeyValuePair<string, double>>
                    {
                        new KeyValuePair<string, double>("low", lowPercentRemainder),
                        new KeyValuePair<string, double>("moderate", moderatePercentRemainder),
                        new KeyValuePair<string, double>("high", highPercentRemainder)
                    };

                // OrderByDescending is stable, so equal remainders keep the order low, moderate,
                // high; with three equal thirds the low band receives the extra point.
                List<KeyValuePair<string, double>> sortedList = percentList.OrderByDescending(x => x.Value).ToList();
                
                // Each missing point goes to the band with the next-largest remainder. In the
                // 1/2/3 example the truncated 16 + 33 + 50 = 99, so low gets one point and the
                // result is 17, 33, 50.
                var divideLeft = 100 - total;

                for (var i = 0; i < divideLeft; i++)
                {
                    if ("low" == sortedList[i].Key)
                    {
                        lowPercentage = lowPercentage + 1;
                    }
                    else if ("moderate" == sortedList[i].Key)
                    {
                        moderatePercentage = moderatePercentage + 1;
                    }
                    else
                    {
                        highPercentage = highPercentage + 1;
                    }
                }
            }
        }


        /// <summary>
        /// Returns one of six levels from a weighted score between 0 and 6: five times the sum of
        /// seven weighted densities, each clamped to [0, 1].
        /// </summary>
        public EnumListeningEffortLevel CalculateListeningEffort(List<float> allNoiseLevels,
            Fb4HCalculationDetails fb4HCalcRecord)
        {
            // Variable to weight the factor list
            double weightNoiseLevel = 0.3;
            // The seven weights sum to 1.2; the car, music and noise weights are 0, so those three
            // densities never change the score.
            double weightWindnoiseCar = 0;
            double weightWindnoiseInNoise = 0.5;
            double weightWindnoiseInQuiet = 0.15;
            double weightWindnoiseMusic = 0;
            double weightWindnoiseQuiet = 0.25;
            double weightWindnoiseNoise = 0;

            /* Data density parameters */
            // Noise Level
            double noiseLevelMin = 60;
            // Cars
            double carMin = 0;
            // SpeechInNoise
            double speechInNoiseMin = 0;
            // SpeechInQuiet
            double speechInQuietMin = 10;
            // Noise
            double noiseMin = 10;
            // Music
            double musicMin = 10;
            // Quiet
            double quietMin = 15;
            // Noise Level
            double noiseLevelMax = 15;
            // Cars
            double carMax = 20;
            // SpeechInNoise
            double speechInNoiseMax = 15;
            // SpeechInQuiet
            double speechInQuietMax = 25;
            // Noise
            double noiseMax = 20;
            // Music
            double musicMax = 40;
            // Quiet
            double quietMax = 45;

            // Calculate noise level
            double noiseLevel = CalculateNoiseLevel(allNoiseLevels);

            // Calculate windless
            double carPercentage;
            double quietPercentage;
            double speechInNoisePercentage;
            double speechInQuietPercentage;
            double musicPercentage;
            double noisePercentage;
            // Situation percentages come from the windless minute counts when WindlessMinutes is
            // positive, otherwise from the windnoise counts.
            if (0 < fb4HCalcRecord.WindlessMinutes)
            {
                // Calculating percentages
                carPercentage = CalculateListeningSituationPercentage(fb4HCalcRecord.WindlessCarMinutes,
                    fb4HCalcRecord.WindlessMinutes);
                quietPercentage = CalculateListeningSituationPercentage(fb4HCalcRecord.WindlessQuietMinutes,
                    fb4HCalcRecord.WindlessMinutes);
                speechInNoisePercentage =
                    CalculateListeningSituationPercentage(fb4HCalcRecord.WindlessSpeechInNoiseMinutes,
                        fb4HCalcRecord.WindlessMinutes);
                speechInQuietPercentage =
                    CalculateListeningSituationPercentage(fb4HCalcRecord.WindlessSpeechInQuietMinutes,
                        fb4HCalcRecord.WindlessMinutes);
                musicPercentage =
                    CalculateListeningSituationPercentage(fb4HCalcRecord.WindlessMusicMinutes,
                        fb4HCalcRecord.WindlessMinutes);
                noisePercentage = CalculateListeningSituationPercentage(fb4HCalcRecord.WindlessNoiseMinutes,
                    fb4HCalcRecord.WindlessMinutes);
            }
            else // Calculate windnoise
            {
                // Calculating percentages
                carPercentage = CalculateListeningSituationPercentage(fb4HCalcRecord.WindnoiseCarMinutes,
                    fb4HCalcRecord.WindnoiseMinutes);
                quietPercentage = CalculateListeningSituationPercentage(fb4HCalcRecord.WindnoiseQuietMinutes,
                    fb4HCalcRecord.WindnoiseMinutes);
                speechInNoisePercentage =
                    CalculateListeningSituationPercentage(fb4HCalcRecord.WindnoiseSpeechInNoiseMinutes,
                        fb4HCalcRecord.WindnoiseMinutes);
                speechInQuietPercentage =
                    CalculateListeningSituationPercentage(fb4HCalcRecord.WindnoiseSpeechInQuietMinutes,
                        fb4HCalcRecord.WindnoiseMinutes);
                musicPercentage =
                    CalculateListeningSituationPercentage(fb4HCalcRecord.WindnoiseMusicMinutes,
                        fb4HCalcRecord.WindnoiseMinutes);
                noisePercentage = CalculateListeningSituationPercentage(fb4HCalcRecord.WindnoiseNoiseMinutes,
                    fb4HCalcRecord.WindnoiseMinutes);
            }

            // Calculating density noise level
            double noiseLevelDensity = Math.Min(Math.Max((noiseLevel - noiseLevelMin) / noiseLevelMax, 0), 1);

            // Calculating density windnoise
            double windnoiseInCarPercentageDensity =
                Math.Min(Math.Max((carPercentage - carMin) / carMax, 0), 1);
            // Each density is (value - Min) / Max clamped to [0, 1], so the Max figures act as
            // spans: noise density is 0 at or below 60 and reaches 1 at 75, speech-in-noise
            // reaches 1 at 15 percent.
            double windnoiseInSpeechInNoisePercentageDensity =
                Math.Min(Math.Max((speechInNoisePercentage - speechInNoiseMin) / speechInNoiseMax, 0), 1);
            double windnoiseInSpeechInQuietPercentageDensity =
                Math.Min(Math.Max((speechInQuietPercentage - speechInQuietMin) / speechInQuietMax, 0), 1);
            double windnoiseInNoisePercentageDensity =
                Math.Min(Math.Max((noisePercentage - noiseMin) / noiseMax, 0), 1);
            double windnoiseInMusicDensity = Math.Min(Math.Max((musicPercentage - musicMin) / musicMax, 0), 1);
            // The quiet density is inverted: a larger quiet percentage lowers the score, and 60
            // percent quiet or more contributes nothing.
            double windnoiseInQuietDensity = 1 - Math.Min(Math.Max((quietPercentage - quietMin) / quietMax, 0), 1);

            // Calculating ME value for every condition
            double meNoiseLevel = weightNoiseLevel * noiseLevelDensity;
            // Example: noise level 67.5 gives density 0.5 and 0.15 after weighting; speech in
            // noise 7.5 percent gives 0.25; speech in quiet 10 percent gives 0; quiet 60 percent
            // gives 0. The sum 0.4 times 5 is 2.0, which maps to Level2.
            double meWindnoiseInCarPercentage = weightWindnoiseCar * windnoiseInCarPercentageDensity;
            double meWindnoiseInSpeechInNoisePercentage = weightWindnoiseInNoise *
                                                          windnoiseInSpeechInNoisePercentageDensity;
            double meWindnoiseInSpeechInQuietPercentage = weightWindnoiseInQuiet *
                                                          windnoiseInSpeechInQuietPercentageDensity;
            double meWindnoiseInNoisePercentage = weightWindnoiseNoise * windnoiseInNoisePercentageDensity;
            double meWindnoiseInMusic = weightWindnoiseMusic * windnoiseInMusicDensity;
            double meWindnoiseInQuiet = weightWindnoiseQuiet * windnoiseInQuietDensity;

            // Calculating the parameters N-Value and M
            double nValue = 5 * (
                                    meNoiseLevel +
                                    meWindnoiseInCarPercentage +
                                    meWindnoiseInSpeechInNoisePercentage +
                                    meWindnoiseInSpeechInQuietPercentage +
                                    meWindnoiseInNoisePercentage +
                                    meWindnoiseInMusic +
                                    meWindnoiseInQuiet
                                );

            _logger.File(LogTag, "Lisftenign effort value : " + nValue);

            // The double score is narrowed to float before mapping to a level.
            EnumListeningEffortLevel fb4HCalculatorDataLevelListeningEffortConst =
                ConvertLeValueToLeLevelEnum((float) nValue);

            _logger.File(LogTag, "Lisftenign effort level : " + fb4HCalculatorDataLevelListeningEffortConst);

            return fb4HCalculatorDataLevelListeningEffortConst;
        }

        /// <summary>
        /// Maps a score to six bands whose upper edges are inclusive: up to 1 is Level1, above 1 up
        /// to 2 is Level2, and so on, with anything above 5 becoming Level6.
        /// </summary>
        public EnumListeningEffortLevel ConvertLeValueToLeLevelEnum(float listeningEffort)
        {
            // Negative scores match no band and keep this Level1 default.
            EnumListeningEffortLevel enumListeningEffortLevel = EnumListeningEffortLevel.Level1;

            if ((0f <= listeningEffort)
                && (1f >= listeningEffort))
            {
                enumListeningEffortLevel = EnumListeningEffortLevel.Level1;
            }
            else if ((1f < listeningEffort)
                     && (2f >= listeningEffort))
            {
                enumListeningEffortLevel = EnumListeningEffortLevel.Level2;
            }
            else if ((2f < listeningEffort)
                     && (3f >= listeningEffort))
            {
                enumListeningEffortLevel = EnumListeningEffortLevel.Level3;
            }
            else if ((3f < listeningEffort)
                     && (4f >= listeningEffort))
            {
                enumListeningEffortLevel = EnumListeningEffortLevel.Level4;
            }
            else if ((4f < listeningEffort)
                     && (5f >= listeningEffort))
            {
                enumListeningEffortLevel = EnumListeningEffortLevel.Level5;
            }
            else if (5f < listeningEffort)
            {
                enumListeningEffortLevel = EnumListeningEffortLevel.Level6;
            }

            return enumListeningEffortLevel;
        }

        /// <summary>
        /// Dividing by 15d makes the whole expression floating-point. Example: a sum of 150 over 40
        /// minutes gives 150 / 15 = 10, 10 / 40 = 0.25, times 100 = 25 percent.
        /// </summary>
        public double CalculateListeningSituationPercentage(int sumOfClassValues, int numberOfMinutes)
        {
            /* Divide by 15 */
            return (sumOfClassValues / 15d) /
                   numberOfMinutes * 100d;
        }

        /// <summary>
        /// Energy average of the levels: each is converted to a power of ten, the powers are
        /// averaged, and the mean is converted back with 10 * log10. Example: 60 and 70 give (1e6 +
        /// 1e7) / 2 = 5.5e6, which returns about 67.4, above the arithmetic mean of 65.
        /// </summary>
        public double CalculateNoiseLevel(List<float> allNoiseLevels)
        {
            // Convert dB list in dB-number list and sum this values up
            int numberOfRecords = allNoiseLevels.Count;
            double sumUpDbValues = 0;
            foreach (float noiseLevel in allNoiseLevels)
            {
                // Zero or negative levels each add 1, the same contribution as a level of exactly
                // 0.
                if (0 < noiseLevel)
                {
                    sumUpDbValues += Math.Pow(10d, noiseLevel / 10f);
                }
                else
                {
                    sumUpDbValues += 1;
                }
            }

            // Calculate noise level
            return 10d *
                   Math.Log10(sumUpDbValues / numberOfRecords);
        }

        /// <summary>
        /// Number of minutes the device was powered on.
        /// </summary>
        /// <param name="fbRecord"></param>
        /// <returns></returns>
        public int CalculateUsageTime(Fb4HCalculationDetails fbRecord)
        {
            // Span between the first and last timer readings plus 15 plus both day gaps. Example:
            // first 100, last 160 and no gaps give 75.
            return (fbRecord.LastKnownOpTimer -
                    fbRecord.FirstKnownOpTimer +
                    15 +
                    fbRecord.PreviousDayOpTimerGap +
                    fbRecord.NextDayOpTimerGap);
        }

        /// <summary>
        /// Devices the usage calculations.
        /// </summary>
        /// <returns>The usage calculations.</returns>
        /// <param name="data">Data.</param>
        public double CalculateActivityPattern(List<int> data)
        {
            // Any exception in the pipeline or the logging is swallowed and reported as 0.
            try
            {
                // A null or empty list returns 0 without running the pipeline.
                if (null != data && 0 < data.Count)
                {
                    // Each step consumes the previous step's output, so the order cannot change.
                    var dataSumVector = GetDataSumVector(data);
                    var dataSumMedianVector = GetDataSumMedianVector(dataSumVector);
                    var evalData = GetEvalData(dataSumMedianVector);
                    var communicationData = GetCommunicationData(evalData);
                    var commBar = CalculateCommunicationBar(communicationData);

                    _logger.File(LogTag, "CommBar : " + commBar);

                    return commBar;
                }

                return 0d;
            }
            catch (Exception)
            {
                return 0d;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Calculates the data for communication.
        /// </summary>
        /// <param name="eval_data">Eval data, List of 0/1 entries. 1 for interaction.</param>
        /// <returns> Communication Data</returns>
        private double GetCommunicationData(List<int> eval_data)
        {
            // An empty list yields 0 rather than dividing by zero.
            int length = eval_data.Count;
            if (0 == length)
            {
                return 0d;
            }
            // Entries are 0 or 1, so the sum over the length is the fraction of ones, from 0 to 1.
            return eval_data.Sum()/ (double)length;
        }

        /// <summary>
        /// Calculates the evaluation data.
        /// </summary>
        /// <param name="data_sum_median">Data sum median</param>
        /// <returns>Eval Data</returns>
        private List<int> GetEvalData(List<int> data_sum_median)
        {
            // Each median becomes five identical entries, so the output is five times the input
            // length and its fraction of ones equals the fraction of positive medians.
            List<int> evalData = new List<int>();
            for (int i = 0; i < data_sum_median.Count; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    if (data_sum_median[i] > 0)
                    {
                        evalData.Add(1);
                    }
                    else
                    {
                        evalData.Add(0);
                    }
                }
            }
            return evalData;
        }

        /// <summary>
        /// Calculates the vector of the data used by the algorithm
        /// </summary>
        /// <param name="data_sum">row number corresponds to the day number, column to the minute</param>
        /// <returns> MW, median vector</returns>
        private List<int> GetDataSumMedianVector(List<int> data_sum)
        {
            // Running median over windows of three consecutive sums. Example: [0, 5, 5, 0] gives
            // [0, 0, 5, 5].
            List<int> MW = new List<int>();
            int Count;
            if (null != data_sum && 0 < data_sum.Count)
            {
                // The first two positions have no full window and are filled with 0, so they
                // always count as zero in the later fraction; for input of length 1 the result is
                // still these two zeros.
                MW.Add(0);
                MW.Add(0);
                Count = 2;
                // Windows end at the current index, so a non-empty input of length two or more
                // yields output of the same length.
                while (Count < data_sum.Count)
                {
                    List<int> modifiedDataVector = new List<int>();
                    modifiedDataVector.Add(data_sum[Count - 2]);
                    modifiedDataVector.Add(data_sum[Count - 1]);
                    modifiedDataVector.Add(data_sum[Count]);
                    MW.Add(CalculateMedian(modifiedDataVector));
                    Count++;
                }
            }
            return MW;
        }

        /// <summary>
        /// Takes the modified data to compute the eqv of 5-min measures
        /// </summary>
        /// <param name="ovdData"> OVD data </param>
        /// <returns>dataVector</returns>
        private List<int> GetDataSumVector(List<int> ovdData)
        {
            var dataVector = new List<int>();
            // from 1 to nEq5minics
            int numberOfTimes = ovdData.Count / 5;
            // Only complete groups of five are summed; 12 inputs give 2 groups and the last 2
            // values are dropped.
            for (int idx = 1; idx <= numberOfTimes; ++idx)
            {
                int startPoint = (idx - 1) * 5;
                int endPoint = 5 * idx;
                int dataX1 = 0;
                for (int i = startPoint; i < endPoint; i++)
                {
                    dataX1 = dataX1 + ovdData[i];
                }
                // The group sum is divided by 10 and rounded half away from zero: a sum of 25
                // gives 2.5, which becomes 3.
                int roundValue = (int)Math.Round(dataX1 / 10.0, MidpointRounding.AwayFromZero);
                dataVector.Add(roundValue);
            }

            return dataVector;
        }

        /// <summary>
        /// Util function which returns communication data
        /// </summary>
        /// <param name = "N" >Communcation data</param>
        /// <returns> Bar value between 0-1</returns>
        private double CalculateCommunicationBar(double N)
        {
            // Scales the fraction so that 0.5 or more maps to 1: 0.3 gives 0.6, and 0.8 is clamped
            // to 1.
            return Math.Min(Math.Max((N - 0) / 0.5, 0), 1);
        }

        #endregion
    }
}
