namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
    public enum EnumFrequency
    {
        Freq500Hz = 500,
        Freq1KHz = 1000,
        Freq2KHz = 2000,
        Freq4KHz = 4000
    }
}
