namespace Foundation.Core.BusinessLayer.Configuration
{
    public enum EnumPlatform
    {
        iOS,
        Android,

        // The same platforms under the names other callers use
        IOS = iOS,
        Ios = iOS,
        ios = iOS,
        android = Android
    }
}
