/*
 * Decides from yes, no and not-sure answers whether the outcome is Ent or Fitting. The constructor
 * seeds three question keys, all set to Yes, and callers replace those values before RunRule
 * counts them.
 */
namespace MobileFitting.Core.BusinessLayer.MedicalQuestionnaire
{
    #region

    using System.Collections.Generic;

    #endregion

    /// <summary>
    ///     Rules and functions for medical questionnaires
    /// </summary>
    public class QuestionnaireRule
    {
        #region Constructors

        public QuestionnaireRule()
        {
            // Entries are added here, so callers must set existing keys through the indexer;
            // adding one of these keys again throws ArgumentException. Left as seeded, RunRule
            // returns Ent.
            QuestionnaireOptions.Add("Questionnair_1", EnumQuestionnaireOptionsCount.Yes);
            QuestionnaireOptions.Add("Questionnair_2", EnumQuestionnaireOptionsCount.Yes);
            QuestionnaireOptions.Add("Questionnair_3", EnumQuestionnaireOptionsCount.Yes);
        }

        #endregion

        #region Properties

        /// <summary>
        ///     quetions and options
        /// </summary>
        public Dictionary<string, EnumQuestionnaireOptionsCount> QuestionnaireOptions { get; set; } =
            new Dictionary<string, EnumQuestionnaireOptionsCount>();

        #endregion

        #region Public methods

        /// <summary>
        ///     implement business rules and return the result
        /// </summary>
        /// <returns></returns>
        public EnumQuestionnaireResult RunRule()
        {
            var yesCount = 0;
            var noCount = 0;
            var notSureCount = 0;
            foreach (var item in QuestionnaireOptions)
            {
                if (item.Value == EnumQuestionnaireOptionsCount.Yes)
                {
                    yesCount++;
                }
                if (item.Value == EnumQuestionnaireOptionsCount.No)
                {
                    noCount++;
                }
                if (item.Value == EnumQuestionnaireOptionsCount.NotSure)
                {
                    notSureCount++;
                }
            }
            // Any Yes, or two or more NotSure, gives Ent. No, NotSure, NotSure gives Ent, while
            // No, NotSure, No gives Fitting; an empty dictionary gives Fitting.
            if ((yesCount >= 1) || (notSureCount >= 2))
            {
                return EnumQuestionnaireResult.Ent;
            }
            return EnumQuestionnaireResult.Fitting;
        }

        #endregion
    }
}
