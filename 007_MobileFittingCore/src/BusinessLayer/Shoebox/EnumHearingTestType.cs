namespace MobileFitting.Core.BusinessLayer.Shoebox
{
    public enum EnumHearingTestType
    {
        /// <summary>
        /// None is 0; Full is 7 and HearingAward is 8.
        /// </summary>
        None,
        Manual,
        Measured,
        OHT,
        Questionaire1,
        Questionaire2,
        quickTestBracketing,

        // Values 005 uses, appended so that stored numbers stay
        Full,
        HearingAward
    }
}
