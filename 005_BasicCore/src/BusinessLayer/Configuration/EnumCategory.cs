namespace Basic.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// The category of an HI (HiData.Category) under the names the recommendation uses; the numbers are
    /// MobileFitting.Core's HiCategory (0 normal, 1 Fun, 2 Fast).
    /// </summary>
    public enum EnumCategory
    {
        /// <summary>
        /// No member has the value 0, so a stored 0 or default(EnumCategory) has no name and prints
        /// as "0".
        /// </summary>
        FullFitting = 1,
        Fast = 2
    }
}
