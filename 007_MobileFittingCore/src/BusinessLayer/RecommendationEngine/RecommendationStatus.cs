/*
 * Holds the outcome of a recommendation as an acknowledge status plus a string code. A static
 * class provides the fixed code strings.
 */
namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
    /// <summary>
    /// Defines the business constants for the response message codes and success failure condition
    /// </summary>
    public class RecommendationStatus
    {
        /// <summary>
        /// Success or failure flag as an EnumAcknowledge value.
        /// </summary>
        public EnumAcknowledge Status { get; set; }
        /// <summary>
        /// Code text describing the outcome; nothing here restricts it to the values in
        /// StatusCodeKeys.
        /// </summary>
        public string StatusCode { get; set; }
    }


    /// <summary>
    /// Each field is static readonly, not const, so callers read the value from this type at run
    /// time instead of having it copied in at compile time.
    /// </summary>
    public static class StatusCodeKeys
    {
        public static readonly string StatusCodeSuccess = "Recommendation_Success";
        public static readonly string StatusCodeErrorNoHi = "Recommendation_Error_No_Hi_Found";
        public static readonly string StatusCodeErrorAudiogramNull = "Recommendation_Error_Audiogram_Null";
        public static readonly string StatusCodeErrorAudiogramInvalidCustomer = "Recommendation_Error_Audiogram_Customer_Mismatch";
        public static readonly string StatusCodeErrorAudiogramFreqMissing = "Recommendation_Error_Audiogram_Missing_Frequencies";
        public static readonly string StatusCodeErrorNoSuitableHi = "Recommendation_Error_No_Suitable_Hi_Found";
        public static readonly string StatusCodeErrorException = "Recommendation_Error_Exception_Occured";
        public static readonly string StatusCodeErrorDbException = "Recommendation_Error_Database_Exception_Occured";
        public static readonly string StatusCodeErrorNoPriorRecomm = "Recommendation_Error_No_Prior_Recommendation";
        public static readonly string StatusCodeErrorArgumentNullEmpty = "Recommendation_Error_Argument_Null_Empty";
        public static readonly string StatusCodeErrorInvalidOperation = "Recommendation_Error_Invalid_Operation";
    }
}
