namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
    public enum EnumFrequency
    {
        /// <summary>
        /// Values are the tone frequencies in Hz, for example (int)Freq2KHz is 2000; the aliases
        /// share these values.
        /// </summary>
        Freq500Hz = 500,
        Freq1KHz = 1000,
        Freq2KHz = 2000,
        Freq4KHz = 4000,

        // The names 008's PureTonePlayer uses
        Frequency2000 = Freq2KHz,
        Frequency4000 = Freq4KHz,

        // The names 006's PureToneTestFragment uses
        Freq500 = Freq500Hz,
        Freq1000 = Freq1KHz,
        Freq2000 = Freq2KHz,
        Freq4000 = Freq4KHz
    }
}
