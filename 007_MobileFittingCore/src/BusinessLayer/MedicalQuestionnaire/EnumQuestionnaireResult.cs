namespace MobileFitting.Core.BusinessLayer.MedicalQuestionnaire
{
    /// <summary>
    ///     This enum is used to specify the result of questionnaire.
    /// </summary>
    public enum EnumQuestionnaireResult
    {
        /// <summary>
        ///     Result Pushes the control to fitting.
        /// </summary>
        Fitting,

        /// <summary>
        ///     Result pushes the control to navigation Page.
        /// </summary>
        Ent
    }
}
