namespace MobileFitting.Core.BusinessLayer.Configuration
{
    public enum EnumProductGroup
    {
        /// <summary>
        /// Implicit numbering runs from P at 0 to 13 for the last member, so new members go only at
        /// the end.
        /// </summary>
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

        // Values 006 uses, appended
        Brio,
        Pure,
        Motion,
        VarioSwift,

        // Value the app's (006) pure tone graph compares with, appended
        Phonak_FSP
    }
}
