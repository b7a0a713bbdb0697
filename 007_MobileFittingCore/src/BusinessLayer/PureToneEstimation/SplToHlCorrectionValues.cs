/*
 * Holds one fixed double correction per test frequency and returns it by EnumFrequency.
 */
namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
	public static class SplToHlCorrectionValues
	{
		public static readonly double Offset500Hz = 11.8;
		public static readonly double Offset1KHz = 8;
		public static readonly double Offset2KHz = 12.5;
		public static readonly double Offset4KHz = 18.5;
		
		public static double GetCorrectionValue(EnumFrequency frequency)
		{
			// Any EnumFrequency value other than the four handled cases falls through and yields
			// 0.0, so callers get no correction rather than an error.
			var correctionValue = 0.0;
			switch (frequency)
			{
				case EnumFrequency.Freq500Hz:
					correctionValue = Offset500Hz;
					break;
				case EnumFrequency.Freq1KHz:
					correctionValue = Offset1KHz;
					break;
				case EnumFrequency.Freq2KHz:
					correctionValue = Offset2KHz;
					break;
				case EnumFrequency.Freq4KHz:
					correctionValue = Offset4KHz;
					break;
			}
			return correctionValue;
		}
	}
}
