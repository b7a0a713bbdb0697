namespace Foundation.Core.BusinessLayer.Manager
{
    /// <summary>
    /// Result of the server back-end check of the app version.
    /// </summary>
    public enum EnumVersionCheckStatus
    {
        VersionAllowed,
        VersionNotAllowedFreeze,
        VersionNotAllowedHardFail
    }
}
