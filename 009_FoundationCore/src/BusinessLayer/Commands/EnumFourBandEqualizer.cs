namespace Foundation.Core.BusinessLayer.Commands
{
    /// <summary>
    /// The four bands of the equalizer (the callers name them in three ways).
    /// </summary>
    public enum EnumFourBandEqualizer
    {
        Band1,
        Band2,
        Band3,
        Band4,
        BandOne = Band1,
        BandTwo = Band2,
        BandThree = Band3,
        BandFour = Band4,
        Band1Gain = Band1,
        Band2Gain = Band2,
        Band3Gain = Band3,
        Band4Gain = Band4
    }
}
