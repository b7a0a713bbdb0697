using System.Collections.ObjectModel;
using System.Windows.Input;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;
using FoundationUI.Core.Logging;
using FoundationUI.Core.Models;
using FoundationUI.Core.MVVM;

namespace FoundationUI.Core.ViewModel
{
    /// <summary>
    /// View model of the LogPage: the entries the logger wrote to its log file (AppData.LogFilePath).
    /// </summary>
    public class LogViewModel : PropertyChangedHandlerBase
    {
        public LogViewModel(ILogger logger, ICommandFactoryService commandFactoryService)
        {
            LogEntries = new ObservableCollection<LogEntry>();
            ClearCommand = commandFactoryService.Create(ClearLog);
            // The file is read once, at construction, so entries written later appear only in a
            // new instance.
            foreach (var logMessage in LogFile.Read(AppData.LogFilePath))
            {
                LogEntries.Add(new LogEntry(logMessage));
            }
        }

        public ObservableCollection<LogEntry> LogEntries { get; private set; }

        /// <summary>
        /// Empties the log file and the list.
        /// </summary>
        public ICommand ClearCommand { get; private set; }

        private void ClearLog()
        {
            // The file is cleared first, so the list stays intact if clearing the file throws.
            LogFile.Clear(AppData.LogFilePath);
            LogEntries.Clear();
        }
    }
}
