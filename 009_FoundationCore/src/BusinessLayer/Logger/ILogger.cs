namespace Foundation.Core.BusinessLayer.Logger
{
    /// <summary>
    /// Writes log entries to the log file (AppData.LogFilePath).
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Logs a message: to the debug output and the log file.
        /// </summary>
        void Log(string tag, string message);

        /// <summary>
        /// Logs a message to the log file only.
        /// </summary>
        void File(string tag, string message);
    }
}
