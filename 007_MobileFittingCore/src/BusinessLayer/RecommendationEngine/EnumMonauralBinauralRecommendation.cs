namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
    /// <summary>
    ///     Enumeration to represent BiMonaural recommendation.
    /// </summary>
    public enum EnumRecommendation
    {
        /// <summary>
        ///     Represents no recommendation.
        /// </summary>
        Pending,

        /// <summary>
        ///     Represents left or right recommendation.
        /// </summary>
        Monaural,

        /// <summary>
        ///     Represents Bi Monaural recommendation.
        /// </summary>
        Binaural,

        // Names 005 and 006 use for the same states (stored numbers stay)
        NoRecommendation = Pending,
        NoReco = Pending,
        NotYetRecommended = Pending,
        None = Pending,
        MonauralRecommendationGenerated = Monaural,

        // States 005 and 006 use, appended so that stored numbers stay
        Success = Binaural + 1,
        Full,
        NotComplete,
        // The overview statuses the fitting screens set, read by BaseFittingActivity as the overview they stand for;
        // the sound comfort screens read the same one-ear / two-ear overview under their own names
        Audiogram = Monaural,
        BasicAndMF = Monaural,
        Continue = Binaural,
        DefaultProgramWithoutCluster = Monaural,
        /// <summary>
        /// Explicit offsets give Success 3, Full 4, NotComplete 5, Edited 10, NoRecommendationNoise
        /// 13, NoRecommendationPure 14, NotAvailable 16, Recommended 19, WillNotBenefit 22.
        /// </summary>
        Edited = NotComplete + 5,
        FitFunAndFast = Binaural,
        HNM = Binaural,
        NoRecommendationNoise = Edited + 3,
        NoRecommendationPure,
        Normal = Monaural,
        NotAvailable = NoRecommendationPure + 2,
        OnSpeechComfortFeedbackScreen = NotAvailable + 3, // the feedback's next ear (Recommended), as manual configuration names it
        Recommendation = Monaural,
        Recommended = OnSpeechComfortFeedbackScreen,
        /// <summary>
        /// Follows the alias Recommended (19), so Red is 20; implicit members count on from
        /// whatever is above them, alias or not.
        /// </summary>
        Red,
        RespFitting = Monaural,
        WillNotBenefit = Red + 2,
        WithCluster = Binaural
    }
}
