namespace MobileFitting.Core.BusinessLayer.MedicalQuestionnaire
{
    /// <summary>
    ///     This enum is used to specify which questionnaire option(count) was selected. For example questionnaire-1 has three
    ///     options(No,Yes,Not Sure) and hence the counts should range within the given enum value.
    /// </summary>
    public enum EnumQuestionnaireOptionsCount
    {
        /// <summary>
        /// Numbered by declaration order: Yes 0, No 1, NotSure 2.
        /// </summary>
        Yes,

        No,

        NotSure
    }
}
