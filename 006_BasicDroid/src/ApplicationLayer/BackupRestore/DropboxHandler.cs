/*
 * Backs up, lists, restores and deletes database backup files in a Dropbox folder, and links the
 * app to a Dropbox account through an OAuth2 token sign-in. Backup and Restore wrap each transfer
 * in CommonHandler's preparation calls and move the database through a staging copy in
 * DbSecondaryBackupDirectory. Every request builds a new DropboxClient from the access token kept
 * in a private shared-preferences file, which AuthCompleted fills after a successful sign-in. The
 * transfer methods catch failures and report them as false or an empty list instead of throwing.
 */
using Android.App;
using Android.Content;
using Android.Webkit;
using Basic.Core.BusinessLayer.DBManager;
using Dropbox.Api;
using Dropbox.Api.Common;
using Dropbox.Api.Files;
using MobileFitting.Droid;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Auth;
using Encoding = System.Text.Encoding;

namespace Basic.Droid.ApplicationLayer.BackupRestore
{
    public class DropboxHandler : IBackupRestoreHandler
    {
        #region Fields

        private readonly CommonHandler _commonHandler;
        private DropboxClient _dropboxApiClient;
        private static readonly string PreferencesName = "dropbox-prefs";
        /// <summary>
        /// Static, so every instance shares one preferences file, opened once when the type is
        /// first used; it holds "ModifiedDate" and the access token under
        /// DropboxConfig.AccessToken.
        /// </summary>
        private static readonly ISharedPreferences Prefs = MFApplication.AppInstance.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
        /// <summary>
        /// Keeps only the part after the last '/', e.g. "data/db/main.db" gives "main.db"; a path
        /// without '/' is kept whole.
        /// </summary>
        private readonly string _sourceFileName = DbData.DbMainPath.Split('/').Last();

        #endregion Fields

        #region Constructor

        public DropboxHandler(CommonHandler commonHandler)
        {
            _commonHandler = commonHandler;
            _dropboxApiClient = ClientApi.DropboxClient;
        }

        #endregion Constructor

        #region IBackupRestoreHandler

        /// <summary>
        /// Lists the all backups.
        /// </summary>
        /// <returns>List of backup info entities</returns>
        public async Task<List<BackupInfo>> ListAllBackups()
        {
            var backupFiles = new List<BackupInfo>();

            try
            {
                using (var client = GenerateClient())
                {
                    // Folders are skipped below, entries are ordered by name, and FileId holds the
                    // display path; ModifiedDate stays empty because this listing does not fill
                    // it.
                    var list = await client.Files.ListFolderAsync(new ListFolderArg(path: DropboxConfig.FolderPath));
                    foreach (var item in list.Entries.OrderBy((x) => x.Name))
                    {
                        if (!item.IsFolder)
                        {
                            backupFiles.Add(new BackupInfo
                            {
                                FileName = item.Name,
                                FileId = item.PathDisplay,
                                ModifiedDate = ""
                            });
                        }
                    }
                }
            }
            catch (HttpException)
            {
                // Both handlers return the list gathered so far, so a network or authorization
                // failure shows up as an empty list rather than an error.
                return backupFiles;
            }
            catch (Exception)
            {
                return backupFiles;
            }

            return backupFiles;
        }

        /// <summary>
        /// Gets the last backup time.
        /// </summary>
        /// <returns>modified date</returns>
        public string GetLastBackupDate()
        {
             // Returns the text StoreModifiedDate wrote after the last successful upload, or an
             // empty string if no backup has succeeded yet.
             return Prefs.GetString("ModifiedDate", string.Empty);
        }

        /// <summary>
        /// Backups the specified selected file name. (without path)
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>
        ///   <c>true</c> if file uploaded.
        /// </returns>
        public async Task<bool> Backup(string password, string fileName)
        {
            try
            {
                var preBackupPrepResult = _commonHandler.PreBackupPrep(password);
                if (!preBackupPrepResult)
                {
                    // The failure path still calls PostBackupPrep, as the success and exception
                    // paths do.
                    _commonHandler.PostBackupPrep();
                    return false;
                }

                // Internal storage path

                using (var stream = File.OpenRead(Path.Combine(DbData.DbSecondaryBackupDirectory, _sourceFileName)))
                {
                    var size = stream.Length;
                    // The whole staging file is copied into memory so that the upload body is a
                    // MemoryStream that can be rewound for the retry below.
                    var buffer = new byte[size];
                    stream.Read(buffer, 0, (int)size);

                    var fileStream = new MemoryStream(buffer);

                    try
                    {
                        // Overwrite mode replaces any file with the same name in the folder.
                        await GenerateClient().Files.UploadAsync(DropboxConfig.FolderPath + "/" + fileName, mode: WriteMode.Overwrite.Instance, body: fileStream);
                    }
                    catch (RateLimitException err)
                    {
                        //Handle this exception according to the Dropbox backoff recommendation for your app.
                        try
                        {
                            // RetryAfter is in seconds, so a value of 3 waits 3000 ms; this blocks
                            // the calling thread for that time.
                            Java.Lang.Thread.Sleep(err.RetryAfter * 1000);
                            // The first attempt may have consumed the stream, so it is rewound to
                            // send the whole body again.
                            fileStream.Position = 0;
                            await GenerateClient().Files.UploadAsync(DropboxConfig.FolderPath + "/" + fileName, mode: WriteMode.Overwrite.Instance, body: fileStream);
                        }
                        catch (RateLimitException)
                        {
                            //if request failes again return false directly
                            return false;
                        }
                    }
                }
                _commonHandler.PostBackupPrep();
                // The date is stored only after a successful upload, as day/month/year with
                // 24-hour time in invariant culture.
                StoreModifiedDate(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
                return true;
            }
            catch (Exception)
            {
                _commonHandler.PostBackupPrep();
                return false;
            }
        }

        /// <summary>
        /// Restores the specified selected file name.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="fileId">Not used in dropbox engine</param>
        /// <returns>
        ///   <c>true</c> if file downloaded.
        /// </returns>
        public async Task<bool> Restore(string password, string fileName, string fileId = null)
        {
            try
            {
                // The parameterless overload runs before the staging file is overwritten; the
                // password overload runs after the download.
                _commonHandler.PreRestorePrep();
                // File.Create creates or truncates the staging file, and the using block closes it
                // before the check and copy below read it.
                using (var fileStream = File.Create(Path.Combine(DbData.DbSecondaryBackupDirectory, _sourceFileName)))
                {
                    //download large file as a stream 
                    var downloadInfo = await GenerateClient().Files.DownloadAsync(DropboxConfig.FolderPath + "/" + fileName);
                    // The whole download is held in memory before it is written.
                    var bytes = await downloadInfo.GetContentAsByteArrayAsync();
                    fileStream.Write(bytes, 0, bytes.Length);
                }
                // If this check fails, the main database at DbMainPath is not overwritten.
                var preRestorePrepResult = _commonHandler.PreRestorePrep(password);
                if (!preRestorePrepResult)
                {
                    _commonHandler.PostRestorePrep(false);
                    return false;
                }
                // Replaces the main database with the checked staging copy.
                File.Copy(Path.Combine(DbData.DbSecondaryBackupDirectory, _sourceFileName), DbData.DbMainPath, true);
                _commonHandler.PostRestorePrep(true);
            }
            catch (Exception)
            {
                _commonHandler.PostRestorePrep(false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the specified file name.
        /// </summary>
        /// <param name="fileName">Name of the file to be deleted.</param>
        /// <param name="fileId">Not used in dropbox engine</param>
        /// <returns>
        ///   <c>true</c> if file deleted.
        /// </returns>
        public async Task<bool> Delete(string fileName, string fileId = null)
        {
            try
            {
                // fileId is ignored; any failure, including a missing file, gives false.
                await GenerateClient().Files.DeleteV2Async(DropboxConfig.FolderPath + "/" + fileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion IBackupRestoreHandler

        #region Dropbox API

        public async Task<bool> IsBackupAlreadyExists(string fileName)
        {
            try
            {
                if (_dropboxApiClient == null)
                {
                    _dropboxApiClient = ClientApi.DropboxClient;
                }
                using (var client = GenerateClient())
                {
                    var list = await client.Files.ListFolderAsync(new ListFolderArg(path: DropboxConfig.FolderPath));
                    foreach (var item in list.Entries.OrderBy((x) => x.Name))
                    {
                        if (!item.IsFolder)
                        {
                            // Exact, case-sensitive match on the name; a folder with that name
                            // does not count.
                            if (item.Name.Equals(fileName))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (HttpException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Stores the modified date.
        /// </summary>
        /// <param name="date">The date.</param>
        private void StoreModifiedDate(string date)
        {
            var prefsEdit = Prefs.Edit();
            prefsEdit.PutString("ModifiedDate", date);
            // Apply updates the in-memory preferences at once and writes to disk in the
            // background.
            prefsEdit.Apply();
        }

        /// <summary>
        /// Event as Action Delegate to notify Dropbox authentication completion
        /// </summary>
        public event Action DropBoxAuthenticationCompleted;

        #endregion Dropbox API

        #region Dropbox Linkage

        public OAuth2Authenticator BuildAuthenticator()
        {
            // Token response type requests the access token directly in the redirect; the same
            // redirect URI is given to the authenticator.
            var authorizeUri = DropboxOAuth2Helper.GetAuthorizeUri(OAuthResponseType.Token, DropboxConfig.AppKey, new Uri(DropboxConfig.DropboxRedirectUri), state: DropboxConfig.DropboxOAuth2State);

            var authenticator = new OAuth2Authenticator(DropboxConfig.AppKey, DropboxConfig.Scope, authorizeUri, new Uri(DropboxConfig.DropboxRedirectUri));
            // Only AuthCompleted does anything; the error and browsing handlers are empty.
            authenticator.Completed += AuthCompleted;
            authenticator.Error += AuthError;
            authenticator.BrowsingCompleted += AuthBrowsingCompleted;
            return authenticator;
        }

        /// <summary>
        /// Event handler for dropbox OAuth2 authentication success
        /// </summary>
        public void AuthCompleted(object sender, AuthenticatorCompletedEventArgs ee)
        {
            // A cancelled or failed sign-in returns without storing anything or raising the event.
            if (!ee.IsAuthenticated)
                return;

            try
            {
                // Saved under service DropboxConfig.AppToken, the same service GetAccesCode
                // searches.
                AccountStore.Create().Save(ee.Account, DropboxConfig.AppToken);
                var accesCode = GetAccesCode();
                var editor = Prefs.Edit();
                // The token is copied into Prefs, which is where GenerateClient reads it.
                editor.PutString(DropboxConfig.AccessToken, accesCode);
                editor.Apply();

                //send authentication completion notification back to calling class
                DropBoxAuthenticationCompleted?.Invoke();
            }
            catch (Exception)
            {
                //ignored
            }
        }

        public void AuthError(object sender, AuthenticatorErrorEventArgs ee)
        {
            //ignored
        }

        public void AuthBrowsingCompleted(object sender, EventArgs ee)
        {
            //ignored
        }

        private string GetAccesCode()
        {
            // Only the first stored account is read; the result is null when there is none or its
            // token is blank.
            var accounts = AccountStore.Create().FindAccountsForService(DropboxConfig.AppToken);
            var account = accounts.FirstOrDefault();
            if (account == null || string.IsNullOrWhiteSpace(account.Properties["access_token"]))
            {
                return null;
            }

            return account.Properties["access_token"];
        }


        /// <summary>
        /// Checks whether a dropbox access token is stored.
        /// </summary>
        public bool Authenticate()
        {
            //get dropbox api access token
            if (GetAccesCode() != null)
            {
                // Checks the AccountStore, not the copy in Prefs.
                return true;
            }

            return false;
        }
        /// <summary>
        /// Generates the client.
        /// </summary>
        public DropboxClient GenerateClient()
        {
            // A new HttpClient with a 20-minute timeout is made for each call, allowing long
            // transfers.
            var httpClient = new HttpClient { Timeout = TimeSpan.FromMinutes(20) };
            var config = new DropboxClientConfig(DropboxConfig.AppName) { HttpClient = httpClient };
            // With no stored token the client gets an empty string.
            return new DropboxClient(Prefs.GetString(DropboxConfig.AccessToken, string.Empty), config);
        }

        /// <summary>
        /// Links to dropbox.
        /// </summary>
        /// <param name="activity">The activity.</param>
        public void LinkToDropbox(Activity activity)
        {
            try
            {
                var authenticator = this.BuildAuthenticator();
                // GetUI returns an intent for the sign-in page; if no activity can handle it, the
                // exception is swallowed and nothing happens.
                var intent = authenticator.GetUI(activity);
                activity.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                //ignored
            }
        }

        public bool IsConnected(Activity activity)
        {
            if (!this.Authenticate())
            {
                // Starts linking and returns false; success is signalled later through
                // DropBoxAuthenticationCompleted.
                this.LinkToDropbox(activity);
                return false;
            }

            return true;
        }

        #endregion Dropbox Linkage
    }
}
