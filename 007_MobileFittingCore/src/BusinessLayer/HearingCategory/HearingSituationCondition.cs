namespace MobileFitting.Core.BusinessLayer.HearingCategory
{
    /// <summary>
    ///     Enumeration to handle pure tone estimation recommendations.
    /// </summary>
    public enum HearingSituationCondition
    {
        /// <summary>
        ///     Represents a difficult condition.
        /// </summary>
        Difficult,

        /// <summary>
        ///     Represents an OK condition.
        /// </summary>
        Ok
    }
}
