namespace MobileFitting.Core.BusinessLayer.Configuration
{
    public enum EnumProductGroup
    {
        P,
        SP,
        S,
        CIC,
        ITC,

        // Values 005 uses, appended
        Custom,
        Iem,
        Nos,
        CrosTalk,

        // Value the app's (006) pure tone graph compares with, appended
        Phonak_FSP
    }
}
