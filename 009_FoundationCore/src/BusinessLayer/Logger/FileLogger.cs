using System;
using System.Diagnostics;
using Foundation.Core.BusinessLayer.Configuration;

namespace Foundation.Core.BusinessLayer.Logger
{
    /// <summary>
    /// Logger appending one line an entry to the file at AppData.LogFilePath, in the form
    /// "[timestamp] [Log] - tag: message" (the form LogPage's LogMessage prints).
    /// </summary>
    public class FileLogger : ILogger
    {
        #region Fields

        private static readonly object FileLock = new object();

        #endregion

        #region Public Methods

        public void Log(string tag, string message)
        {
            Debug.WriteLine(tag + ": " + message);
            File(tag, message);
        }

        public void File(string tag, string message)
        {
            var path = AppData.LogFilePath;
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            var line = $"[{DateTime.Now}] [Log] - {tag}: {message}" + Environment.NewLine;
            lock (FileLock)
            {
                System.IO.File.AppendAllText(path, line);
            }
        }

        #endregion
    }
}
