/*
 * Scores an audiogram by looking up each of its four frequency thresholds in its own table of 5 dB
 * steps from 20 to 85 and summing the four results. The sum can then be mapped through a
 * three-segment linear correction and rounded to an int.
 */
using System;
using System.Collections.Generic;
using MobileFitting.Core.BusinessLayer.DataStructures.Audiogram;

namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
	public class ResultPageRule
	{
		/// <summary>
		/// Keys step by 5 from 20 to 85, and in each table the values shrink or stay level as the
		/// key rises.
		/// </summary>
		private static Dictionary<int, int> Freq500DbValue = new Dictionary<int, int>
		{
			{20, 20},
			{25, 19},
			{30, 19},
			{35, 18},
			{40, 17},
			{45, 15},
			{50, 14},
			{55, 12},
			{60, 11},
			{65, 09},
			{70, 08},
			{75, 06},
			{80, 04},
			{85, 03},
		};
		private static Dictionary<int, int> Freq1000DbValue = new Dictionary<int, int>
		{
			{20, 35},
			{25, 33},
			{30, 32},
			{35, 32},
			{40, 29},
			{45, 26},
			{50, 24},
			{55, 21},
			{60, 18},
			{65, 16},
			{70, 13},
			{75, 10},
			{80, 08},
			{85, 05}
		};
		private static Dictionary<int, int> Freq2000DbValue = new Dictionary<int, int>
		{
			{20, 30},
			{25, 29},
			{30, 28},
			{35, 27},
			{40, 25},
			{45, 23},
			{50, 20},
			{55, 18},
			{60, 16},
			{65, 13},
			{70, 11},
			{75, 09},
			{80, 07},
			{85, 05}
		};
		private static Dictionary<int, int> Freq4000DbValue = new Dictionary<int, int>
		{
			{20, 15},
			{25, 14},
			{30, 14},
			{35, 13},
			{40, 12},
			{45, 11},
			{50, 10},
			{55, 09},
			{60, 08},
			{65, 07},
			{70, 06},
			{75, 05},
			{80, 04},
			{85, 02},
		};

		/// <summary>
		/// With every threshold at 40 the sum is 17 + 29 + 25 + 12 = 83. All at 20 gives 100, and
		/// all at 85 or above gives 15.
		/// </summary>
		public static int CalculateHearingLoss(Audiogram audiogram)
		{
			return (GetNumericValue(EnumFrequency.Freq500Hz, audiogram.Frequency500Hz) +
					 GetNumericValue(EnumFrequency.Freq1KHz, audiogram.Frequency1KHz) +
					 GetNumericValue(EnumFrequency.Freq2KHz, audiogram.Frequency2KHz) +
					 GetNumericValue(EnumFrequency.Freq4KHz, audiogram.Frequency4KHz));
		}

		public static int CalculateHearingLossWithCorrectionFactor(Audiogram audiogram)
		{
			// Continuing the example, 83 falls in the 55 to 94 segment: 90.04 - 11 * 0.89 = 80.25,
			// which rounds to 80.
			return Convert.ToInt32(GetValueWithCorrectionFactor(CalculateHearingLoss(audiogram)));
		}

		private static int GetNumericValue(EnumFrequency frequency, int dbValue)
		{
			Dictionary<int, int> freqDict = null;
			switch (frequency)
			{
				case EnumFrequency.Freq500Hz:
					freqDict = Freq500DbValue;
					break;
				case EnumFrequency.Freq1KHz:
					freqDict = Freq1000DbValue;
					break;
				case EnumFrequency.Freq2KHz:
					freqDict = Freq2000DbValue;
					break;
				case EnumFrequency.Freq4KHz:
					freqDict = Freq4000DbValue;
					break;
				default:
					return -1;
			}
			// Values above 80 all use the 85 row. Any other value must be an exact key, so a
			// threshold below 20, off the 5 dB grid, or equal to -1 makes the indexer throw
			// KeyNotFoundException.
			if (dbValue <= 80)
				return freqDict[dbValue];
			return freqDict[85];
		}

		private static double GetValueWithCorrectionFactor(double value)
		{
			double correctedValue = 0;
			// Sums below 16 match no segment and give 0.
			if (value >= 94)
			{
				correctedValue = 100 - (100 - value) * 1.66;
			}
			if (value < 94 && value >= 55)
			{
				correctedValue = 90.04 - (94 - value) * 0.89;
			}
			if (value < 55 && value >= 16)
			{
				correctedValue = 55.33 - (55 - value) * 1.38;
			}
			return correctedValue;
		}
	}
}
