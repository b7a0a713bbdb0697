namespace MobileFitting.Core.BusinessLayer.HearingCategory
{
    /// <summary>
    /// Explicit steps of 25 from D (25) to A (100); 0 names no member.
    /// </summary>
    public enum HlCategories
    {
        /// <summary>
        /// Degree of Hearing Loss --> Severe Profound.
        /// </summary>
        A = 100,

        /// <summary>
        /// Degree of Hearing Loss --> Moderate.
        /// </summary>
        B = 75,

        /// <summary>
        /// Degree of Hearing Loss --> Mild.
        /// </summary>
        C = 50,

        /// <summary>
        /// Degree of Hearing Loss --> Normal.
        /// </summary>
        D = 25
    }
}
