namespace Foundation.Core.BusinessLayer.Manager
{
    /// <summary>
    /// The server back-end check: asks the server whether this app version may still be used.
    /// </summary>
    public interface IVersionCheckManager
    {
        /// <summary>
        /// Asks the server at AppData.VersionCheckUri and saves its answer and message.
        /// </summary>
        void CheckVersion();

        /// <summary>
        /// The answer saved by the last check.
        /// </summary>
        EnumVersionCheckStatus GetSavedVersionStatus();
    }
}
