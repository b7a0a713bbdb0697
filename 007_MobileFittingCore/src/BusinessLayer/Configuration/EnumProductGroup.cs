namespace MobileFitting.Core.BusinessLayer.Configuration
{
    public enum EnumProductGroup
    {
        P,
        SP,
        S,
        CIC,
        ITC
    }
}
