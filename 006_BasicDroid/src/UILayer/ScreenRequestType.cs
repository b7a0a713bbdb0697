namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Request codes of the screens the app starts for a result (e.g. the app's settings page, to grant a permission).
    /// </summary>
    public enum ScreenRequestType
    {
        PermissionRequest = 1
    }
}
