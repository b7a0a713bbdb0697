/*
 * Backs up the app database to a Google Drive folder, restores it, and keeps the Drive sign-in
 * tokens fresh. Backup finds or creates the Drive folder and has CommonHandler copy and rekey the
 * database into the secondary backup directory. It uploads that copy, then has CommonHandler point
 * the connection back at the main database. Restore downloads a file by its Drive id into the same
 * secondary path, has CommonHandler open and check it, then copies it over the main database file.
 * The access token, refresh token, token lifespan and sign-in time live in the configuration
 * manager, and IsConnected renews the access token once its lifespan has passed.
 */
using Android.Content;
using Android.Preferences;
using Android.App;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.GoogleDrive;
using Basic.Droid.ApplicationLayer.BackupRestore.GoogleDrive;
using Basic.Droid.ApplicationLayer.Managers.GoogleDrive;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GoogleConfig = Basic.Core.BusinessLayer.GoogleDrive.GoogleDriveConfig;

namespace Basic.Droid.ApplicationLayer.BackupRestore
{
    public class CloudHandler : IBackupRestoreHandler
    {
        private readonly CommonHandler _commonHandler;
        private readonly IConfigurationManager _configurationManager;
        private readonly IGoogleDriveService _googleDriveServices;
        /// <summary>
        /// The constructor overwrites this initial value, so every folder search, creation and
        /// upload uses "Backup-Fit2Go".
        /// </summary>
        private readonly string _backupFolderName = "Backup-MobileFitting";
        /// <summary>
        /// Cached Drive folder id. Backup searches only while this is null, and
        /// IsBackupAlreadyExists refreshes it on every call.
        /// </summary>
        private string _folderId;
        /// <summary>
        /// Private preferences file that only stores the time of the last successful backup made
        /// through this handler.
        /// </summary>
        private readonly ISharedPreferences _prefs;
        private readonly string PreferencesName = "googledrive-prefs";
        private IGoogleAuthenticator _googleAuthenticator;
        /// <summary>
        /// File name part of the main database path, for example "BASIC_DB.db". It is computed when
        /// the handler is constructed, so DbData.DbMainPath must already be set. The same name is
        /// used for the copy in DbSecondaryBackupDirectory.
        /// </summary>
        private readonly string _sourceFileName = DbData.DbMainPath.Split('/').Last();

        public CloudHandler(CommonHandler commonHandler, IGoogleDriveService googleDriveServices, IConfigurationManager configurationManager)
        {
            _commonHandler = commonHandler;
            _backupFolderName = "Backup-Fit2Go";
            // MFApplication.AppInstance must exist before this handler is created.
            _prefs = MFApplication.AppInstance.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
            _googleDriveServices = googleDriveServices;
            _configurationManager = configurationManager;
        }

        /// <summary>
        /// Performs backup
        /// </summary>
        /// <param name="password">Password for local file</param>
        /// <param name="fileName">File name to be use for backup on cloud</param>
        /// <returns>True if backup is successful otherwise false</returns>
        public async Task<bool> Backup(string password, string fileName)
        {
            // The access token is read from configuration on each call, so a token renewed by
            // IsConnected is picked up here.
            _folderId = _folderId ?? await _googleDriveServices.SearchFolder(_configurationManager.GetGoogleDriveAccessToken(), _backupFolderName);
            if (_folderId == null)
            {
                // When the folder is missing it is created, and a failed creation ends the backup
                // before any local file is touched. _folderId stays null here because the upload
                // below addresses the folder by name.
                if (!await _googleDriveServices.CreateFolder(_configurationManager.GetGoogleDriveAccessToken(), _backupFolderName))
                {
                    return false;
                }
            }

            //Prepare local file for backup
            if (!_commonHandler.PreBackupPrep(password))
            {
                // Runs even when preparation fails, so AppData.DbPath goes back to the main
                // database and any partial copy is deleted.
                _commonHandler.PostBackupPrep();
                return false;
            }

            //Upload local file to drive folder
            FileStream insertedFileStream = File.OpenRead(Path.Combine(DbData.DbSecondaryBackupDirectory, _sourceFileName));
            // The upload receives the folder name, the cloud file name, the byte length of the
            // rekeyed copy and an open read stream over that copy.
            if (await _googleDriveServices.UploadFile(_configurationManager.GetGoogleDriveAccessToken(), _backupFolderName, fileName, GetFileSize(Path.Combine(DbData.DbSecondaryBackupDirectory, _sourceFileName)), insertedFileStream))
            {
                _commonHandler.PostBackupPrep();
                // Stored with the invariant culture as day/month/year and a 24-hour time.
                // GetLastBackupDate later returns this exact text.
                StoreModifiedDate(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
                return true;
            }

            // The upload failed, but the connection still has to move back to the main database.
            _commonHandler.PostBackupPrep();
            return false;
        }

        /// <summary>
        /// Performs restore
        /// </summary>
        /// <param name="password">Password to be used for local file</param>
        /// <param name="fileName">File name to be restored</param>
        /// <param name="fileId">File id to be restored</param>
        /// <returns>True if restore is successful, otherwise false</returns>
        public async Task<bool> Restore(string password, string fileName, string fileId)
        {
            //Prepare local files for restore
            _commonHandler.PreRestorePrep();

            // The file is fetched by its Drive id alone. The parameterless PreRestorePrep above
            // makes sure the secondary directory exists so RestoreBackup can create the file
            // there.
            Stream cloudFile = await _googleDriveServices.DownloadFile(_configurationManager.GetGoogleDriveAccessToken(), fileId);
            // On a failed download or write this returns false before AppData.DbPath has changed,
            // so the main database connection is left as it was.
            if (!await RestoreBackup(cloudFile))
            {
                return false;
            }

            // Opens the downloaded copy with the given password (or the app password when empty),
            // checks its brand and rekeys it to the app password. PostRestorePrep without the flag
            // is used on failure because the connection is already closed at that point.
            if (!_commonHandler.PreRestorePrep(password))
            {
                _commonHandler.PostRestorePrep();
                return false;
            }

            // The main file is overwritten while the connection is open on the copy, not on the
            // main file.
            File.Copy(Path.Combine(DbData.DbSecondaryBackupDirectory, _sourceFileName), DbData.DbMainPath, true);
            // Passing true makes PostRestorePrep disconnect from the copy before reconnecting to
            // the main path and deleting the copy.
            _commonHandler.PostRestorePrep(true);
            return true;
        }

        /// <summary>
        /// Deletes by Drive file id. Any exception thrown by the service is turned into false.
        /// </summary>
        public async Task<bool> Delete(string fileName, string fileId)
        {
            try
            {
                if (await _googleDriveServices.DeleteFile(_configurationManager.GetGoogleDriveAccessToken(), fileId))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Returns an empty list when the backup folder does not exist. Otherwise there is one
        /// entry for each file the service returns for that folder.
        /// </summary>
        public async Task<List<BackupInfo>> ListAllBackups()
        {
            var backupFiles = new List<BackupInfo>();

            var folderId = await _googleDriveServices.SearchFolder(_configurationManager.GetGoogleDriveAccessToken(),
                _backupFolderName);
            if (folderId == null)
            {
                return backupFiles;
            }
            var response = await _googleDriveServices.GetFiles(folderId, _configurationManager.GetGoogleDriveAccessToken());
            foreach (var file in response.Files)
            {
                // ModifiedTime is converted with Convert.ToDateTime and formatted without a
                // culture argument, so the '/' separators follow the current culture.
                var backupItem = new BackupInfo()
                {
                    FileId = file.Id,
                    FileName = file.Name,
                    ModifiedDate = Convert.ToDateTime(file.ModifiedTime).ToString("dd/MM/yyyy HH:mm:ss")
                };
                backupFiles.Add(backupItem);
            }
            return backupFiles;
        }

        /// <summary>
        /// Returns the date stored by StoreModifiedDate, or an empty string if no backup has
        /// succeeded on this device.
        /// </summary>
        public string GetLastBackupDate()
        {
            return GetModifiedDate();
        }

        /// <summary>
        /// Raised by OnConnected and OnConnectionFailed once the authenticator started in
        /// ConnectToGoogleDrive reports back.
        /// </summary>
        public event Action GoogleDriveAuthenticationCompleted;
        public event Action GoogleDriveAuthenticationFailed;

        /// <summary>
        /// Always searches again and caches the found folder id, which the next Backup then reuses.
        /// </summary>
        public async Task<bool> IsBackupAlreadyExists(string fileName)
        {
            _folderId = await _googleDriveServices.SearchFolder(_configurationManager.GetGoogleDriveAccessToken(), _backupFolderName);

            if (_folderId == null)
            {
                return false;
            }

            return await _googleDriveServices.IsFileExist(fileName, _folderId, _configurationManager.GetGoogleDriveAccessToken());
        }

        /// <summary>
        /// Reads the whole file into memory and returns its length in bytes.
        /// </summary>
        private static long GetFileSize(string fileName)
        {
            using (var stream = new StreamReader(fileName))
            {
                using (var memoryStream = new MemoryStream())
                {
                    stream.BaseStream.CopyTo(memoryStream);
                    return memoryStream.ToArray().Length;
                }
            }
        }

        /// <summary>
        /// Writes the downloaded stream to the secondary backup path, replacing any earlier file
        /// there. Both streams are closed in the finally block even on error. Any exception,
        /// including a null stream, yields false.
        /// </summary>
        private async Task<bool> RestoreBackup(Stream fileContent)
        {
            Stream inputStream = null;
            Stream outputStream = null;
            try
            {
                inputStream = fileContent;
                outputStream = File.Create(Path.Combine(DbData.DbSecondaryBackupDirectory, _sourceFileName));
                await inputStream.CopyToAsync(outputStream);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                inputStream?.Close();
                outputStream?.Close();
            }

            return true;
        }

        /// <summary>
        /// Apply updates the in-memory preferences at once and writes them to disk in the
        /// background.
        /// </summary>
        void StoreModifiedDate(string date)
        {
            var editor = _prefs.Edit();
            editor.PutString("ModifiedDate", date);
            editor.Apply();
        }

        string GetModifiedDate()
        {
            return _prefs.GetString("ModifiedDate", string.Empty);
        }

        /// <summary>
        /// A null refresh token returns false, which means the user never signed in. Otherwise,
        /// with a lifespan of 3600 s, a sign-in 3700 s ago triggers renewal, while a sign-in 1800 s
        /// ago returns true without a network call.
        /// </summary>
        public async Task<bool> CheckAccessTokenValidityAndRenew(string refreshToken)
        {
            if(refreshToken == null)
            {
                return false;
            }
            double accessTokenLifeTimeSpan = _configurationManager.GetGoogleDriveAccessTokenLifeSpan();

            //Subtract both the times to know how much time has passed since device is authenticated.
            double totalTimePassedForTokenInSec = (DateTime.Now - _configurationManager.GetGoogleDriveDeviceAuthenticationTime()).TotalSeconds;

            //If the time passed since device is authenticated is greater than the total life span of token then renew the access token
            if (totalTimePassedForTokenInSec > accessTokenLifeTimeSpan)
            {
                // Item1 is the client id. The reply is parsed as a flat JSON object of strings.
                var result = await _googleDriveServices.RenewToken(refreshToken, GetClientIdAnRedirectUri().Item1);
                var dictObj = JsonConvert.DeserializeObject<Dictionary<string, string>>(result);
                // The renewal is accepted only for a non-empty reply without an "error" key. The
                // new access token, its expires_in lifespan and the current time then replace the
                // stored values, and the stored refresh token is kept.
                if (dictObj != null && dictObj.Any() && !dictObj.ContainsKey("error"))
                {
                    _configurationManager.SetGoogleDriveAccessToken(dictObj["access_token"]);
                    double tokenLifeSpan = double.Parse(dictObj["expires_in"]);
                    _configurationManager.SetGoogleDriveAccessTokenLifeSpan(tokenLifeSpan);
                    _configurationManager.SetGoogleDriveDeviceAuthenticationTime(DateTime.Now);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True only when a refresh token is stored and the access token is still within its
        /// lifespan or was renewed.
        /// </summary>
        public async Task<bool> IsConnected()
        {
            if (await CheckAccessTokenValidityAndRenew(_configurationManager.GetGoogleDriveRefreshToken()))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Creates a new authenticator on each call and starts the browser sign-in. The outcome
        /// arrives later through OnConnected or OnConnectionFailed. Exceptions thrown here are
        /// swallowed, so they raise neither event.
        /// </summary>
        public void ConnectToGoogleDrive(Activity activity)
        {
            try
            {
                var clientIdAndRedirectUriObj = GetClientIdAnRedirectUri();
                _googleAuthenticator = new GoogleAuthenticator(clientIdAndRedirectUriObj.Item1, GoogleConfig.Scope,
                    new Uri(GoogleConfig.AuthorizeUri), new Uri(clientIdAndRedirectUriObj.Item2), null);

                _googleAuthenticator.AuthenticationCompleted -= OnConnected;
                _googleAuthenticator.AuthenticationCompleted += OnConnected;
                _googleAuthenticator.AuthenticationFailed += OnConnectionFailed;
                _googleAuthenticator.SignInToDrive(activity);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Item1 is the Fit2Go client id and Item2 is the redirect URI, both taken from
        /// GoogleDriveConfig.
        /// </summary>
        private Tuple<string, string> GetClientIdAnRedirectUri()
        {
            string clientId = "";
            string redirectUri = "";
            clientId = GoogleConfig.Fit2GoClientId;
            redirectUri = GoogleConfig.Fit2GoRedirectUri;

            return new Tuple<string, string>(clientId, redirectUri);
        }

        /// <summary>
        /// Stores both tokens, the lifespan in seconds and the current time as the sign-in time,
        /// then raises GoogleDriveAuthenticationCompleted. A lifespan string that does not parse as
        /// a double throws before the event is raised.
        /// </summary>
        public void OnConnected(string accessToken, string refreshToken, string tokenLifeSpan)
        {
            _configurationManager.SetGoogleDriveAccessToken(accessToken);
            _configurationManager.SetGoogleDriveRefreshToken(refreshToken);
            double tokenLifeSpanValue = double.Parse(tokenLifeSpan);
            _configurationManager.SetGoogleDriveAccessTokenLifeSpan(tokenLifeSpanValue);
            _configurationManager.SetGoogleDriveDeviceAuthenticationTime(DateTime.Now);
            GoogleDriveAuthenticationCompleted?.Invoke();
        }

        /// <summary>
        /// Forwards the authenticator's failure to subscribers of GoogleDriveAuthenticationFailed.
        /// </summary>
        public void OnConnectionFailed()
        {
            GoogleDriveAuthenticationFailed?.Invoke();
        }
    }
}
