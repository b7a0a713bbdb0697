// Stand-in for Dropbox's storage: the folder on this machine that holds the account's files.
using System;
using System.IO;

namespace Dropbox.Api
{
    public static class DropboxFolder
    {
        /// <summary>Environment variable naming the folder (default: ~/.basic-dropbox).</summary>
        public const string Variable = "BASIC_DROPBOX_DIR";

        /// <summary>The folder that stands for the root ("/") of the Dropbox account.</summary>
        public static string Root
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable(Variable);
                return string.IsNullOrEmpty(folder)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".basic-dropbox")
                    : folder;
            }
        }
    }
}
