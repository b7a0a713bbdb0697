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

        // Values 006 uses, appended
        Brio,
        Pure,
        Motion,
        VarioSwift
    }
}
