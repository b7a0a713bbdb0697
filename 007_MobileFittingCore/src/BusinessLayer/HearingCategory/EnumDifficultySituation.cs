namespace MobileFitting.Core.BusinessLayer.HearingCategory
{
    /// <summary>
    ///     Enumeration of difficulty situation
    /// </summary>
    public enum EnumDifficultySituation
    {
        /// <summary>
        ///     Conversation
        /// </summary>
        Conversation = 0,

        /// <summary>
        ///     Tv
        /// </summary>
        Tv,

        /// <summary>
        ///     Music
        /// </summary>
        Music,

        /// <summary>
        ///     Speech metting
        /// </summary>
        SpeechMetting,

        /// <summary>
        ///     Restaurant
        /// </summary>
        Restaurant,

        /// <summary>
        ///     Traffic
        /// </summary>
        Traffic
    }
}
