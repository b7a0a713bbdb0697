namespace MobileFitting.Core.BusinessLayer.DataStructures.HiData
{
    /// <summary>
    ///     Enumeration for Hearing Instument Category.
    /// </summary>
    public enum HiCategory
    {
        /// <summary>
        ///     Normal Tv, not fun or fast
        /// </summary>
        Other,

        /// <summary>
        ///     Fun TV
        /// </summary>
        Fun,

        /// <summary>
        ///     Fast TV
        /// </summary>
        Fast,

        /// <summary>
        ///     Normal Tv, not fun or fast
        /// </summary>
        Cat = Other,

        // Names 005 uses for the same categories
        HiEvernessCategory = Other,
        HearingAidCategory = Fun,
        FunAndFastCategory = Fast,

        // Value 006 uses, appended
        Humanitarian = Fast + 1,

        // Names the app (006) uses for the same categories (EnumHiDeviceCategory)
        FunAndFast = Fun,
        /// <summary>
        /// Shares a number like FunAndFast (1, as Fun): 2, as Fast and FunAndFastCategory.
        /// Humanitarian alone holds 3.
        /// </summary>
        ComfortAndEasy = Fast
    }
}
