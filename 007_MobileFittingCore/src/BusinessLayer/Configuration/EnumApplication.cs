/*
 * Identifies the host app; Basic is an alias for MfApps_Basic and shares its value, 4.
 */
namespace MobileFitting.Core.BusinessLayer.Configuration
{
    public enum EnumApplication
    {
        RcApps_Arc,
        RcApps_Erc,
        RcApps_Rrc,
        RcApps_Src,
        MfApps_Basic,
        TcApps_MyHearing,
        KioskApp,
        OpticsApp,
        PhoneApp,
        Basic = MfApps_Basic
    }
}
