namespace Foundation.Core.BusinessLayer.Commands
{
    /// <summary>
    /// The bands of the four-band equalizer command (500 Hz, 1 kHz, 2 kHz, 4 kHz).
    /// </summary>
    public enum EnumFourBandEqualizer
    {
        Band1,
        Band2,
        Band3,
        Band4,

        // The same bands under the names other callers use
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
