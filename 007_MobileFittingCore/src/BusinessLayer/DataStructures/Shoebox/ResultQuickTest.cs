namespace MobileFitting.Core.BusinessLayer.DataStructures.Shoebox
{
    /// <summary>
    /// Holds one array of points per ear. Either array stays null until assigned, and point order
    /// is whatever the producer supplied.
    /// </summary>
    public class ResultQuickTest
    {
        /// <summary>
        ///     Gets or sets the left ear.
        /// </summary>
        /// <value>
        ///     The left ear.
        /// </value>
        public ShoeboxAudiogramPoint[] leftEar { get; set; }

        /// <summary>
        ///     Gets or sets the right ear.
        /// </summary>
        /// <value>
        ///     The right ear.
        /// </value>
        public ShoeboxAudiogramPoint[] rightEar { get; set; }
    }
}
