/*
 * Fixed read-only correction values, one each for 500, 1000, 2000 and 4000 Hz.
 */
namespace Basic.Core.BusinessLayer.PuretoneGainCalculator
{
    public static class SplToHlCorrectionValues
    {
        public static readonly double Offset500Hz = 11.8;
        public static readonly double Offset1000Hz = 8;
        public static readonly double Offset2000Hz = 12.5;
        public static readonly double Offset4000Hz = 18.5;
    }
}
