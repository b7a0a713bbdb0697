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
        CrosTalk
    }
}
