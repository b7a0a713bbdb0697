namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
    /// <summary>
    ///     Enumeration for the recommendation operation status code.
    /// </summary>
    public enum EnumAcknowledge
    {
        /// <summary>
        ///     Represents success status code.
        /// </summary>
        Success,
        /// <summary>
        ///     Represents failure status code.
        /// </summary>
        Failure,
        /// <summary>
        ///     Represents no recommendation status.
        /// </summary>
        NoRecommendation,

        // Names Basic.Core (005) and its app use for the same states
        Ok = Success,
        /// <summary>
        /// Values are Success/Ok/OK 0, Failure/Error 1, NoRecommendation 2, Awaiting 3, Warning 4,
        /// TryAgain 5, CouldNotSaveData 6. An implicit member takes the number after the one above
        /// it, so one added after Awaiting would collide with Warning.
        /// </summary>
        Error = Failure,

        /// <summary>
        ///     Represents a result the user is to be warned about (e.g. no suitable HI).
        /// </summary>
        Warning = 4,

        /// <summary>
        ///     Represents a recommendation still waiting for its result (006's screens stay where they are).
        /// </summary>
        Awaiting = 3,

        // Names the app (006) uses
        OK = Success,

        /// <summary>
        ///     Represents a recommendation to be asked for again (the overview stays as it is).
        /// </summary>
        TryAgain = 5,

        /// <summary>
        ///     Represents a recommendation that could not be saved.
        /// </summary>
        CouldNotSaveData
    }
}
