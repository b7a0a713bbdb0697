namespace MobileFitting.Core.BusinessLayer.HearingCategory
{
    /// <summary>
    /// SkiSlope is 0, which is also the table DifficultySituation falls back to for unknown values.
    /// </summary>
    public enum EnumHearingLossType
    {
        /// <summary>
        ///     Any hearing loss in the high-frequency range.
        /// </summary>
        SkiSlope,

        /// <summary>
        ///     Mild hearing loss in mid frequency range
        /// </summary>
        HighPitch,

        /// <summary>
        ///     Hearing loss in low and medium and high range > 20db
        /// </summary>
        Broadband,

        /// <summary>
        ///     Mild, flat hearingloss
        /// </summary>
        LowPitch
    }
}
