namespace MobileFitting.Core.BusinessLayer.Shoebox
{
    public enum EnumHearingTestType
    {
        None,
        Manual,
        Measured,
        OHT,
        Questionaire1,
        Questionaire2,
        quickTestBracketing
    }
}
