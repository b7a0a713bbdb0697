namespace Foundation.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// The application the libraries run in. The first eight keep MobileFitting.Core's numbers.
    /// </summary>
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
        PureToneTest,
        Mfef,
        VideoGenieOnBluetooth,
        hicare,
        hicentral,
        managedservices,
        mde,
        IxvivanAndroidApp,
        JalbeLix,
        DrabetixTalrarixApp,
        BravarexCenterChina,
        BravarexCityTourMacau,
        JalberexAndroidApp,
        Swiss_Remote,
        Swiss_Remote_Otk,
        Swedish_Remote,
        DK_Remote_Certifilight,
        Italian_EMT,
        Italian_EMT_Windows,

        // The Basic app is set as Basic and read as MfApps_Basic
        Basic = MfApps_Basic
    }
}
