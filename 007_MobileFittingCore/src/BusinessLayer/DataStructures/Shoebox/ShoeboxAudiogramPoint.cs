namespace MobileFitting.Core.BusinessLayer.DataStructures.Shoebox
{
    using PureToneEstimation;

    /// <summary>
    /// One frequency with a best and a worst result. Nothing here orders best against worst, and
    /// both default to 0.
    /// </summary>
    public class ShoeboxAudiogramPoint
    {
        /// <summary>
        ///     Gets or sets the frequency.
        /// </summary>
        /// <value>
        ///     The frequency.
        /// </value>
        public EnumFrequency frequency { get; set; }

        /// <summary>
        ///     Gets or sets the best hearing test result.
        /// </summary>
        /// <value>
        ///     The best.
        /// </value>
        public int best { get; set; }

        /// <summary>
        ///     Gets or sets the worst hearing test result.
        /// </summary>
        /// <value>
        ///     The worst.
        /// </value>
        public int worst { get; set; }
    }
}
