/*
 * Target mobile platform: iOS is 0 and Android is 1.
 */
namespace MobileFitting.Core.BusinessLayer.Configuration
{
    public enum EnumPlatform
    {
        iOS,
        Android
    }
}
