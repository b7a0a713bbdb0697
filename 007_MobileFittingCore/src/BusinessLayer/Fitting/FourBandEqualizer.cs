namespace MobileFitting.Core.BusinessLayer.Fitting
{
    /// <summary>
    ///     Enum for equalizer
    /// </summary>
    public enum EnumFourBandEqualizer
    {
        /// <summary>
        /// Band1 is 0, so a band's value is its number minus one.
        /// </summary>
        Band1,
        Band2,
        Band3,
        Band4
    }
}
