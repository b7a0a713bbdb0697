namespace MobileFitting.Core.BusinessLayer.Configuration
{
    public enum EnumMold
    {
        None,
        CustomMold,
        Tip,
        ClickSleeve,
        OpenThinTube,
        ThickTube = CustomMold
    }
}
