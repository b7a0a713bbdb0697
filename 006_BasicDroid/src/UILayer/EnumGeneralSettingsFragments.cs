namespace Basic.Droid.UILayer
{
    /// <summary>
    /// The general settings fragments that report back to their activity.
    /// </summary>
    public enum EnumGeneralSettingsFragments
    {
        ScreenSizeWarningFragment
    }
}
