/*
 * Calls GoogleDriveService directly, using tokens that SignIn gets from the authorize and token
 * endpoints in GoogleDriveConfig. The backup test walks the folder search, create, upload, list,
 * download and delete that the backup handler performs. The other test checks token renewal and
 * that unknown tokens are refused. Upload always writes the same file name, so a second upload
 * replaces the first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Basic.Core.BusinessLayer.GoogleDrive;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Basic.Tests.BasicCore
{
    [Collection("Global")]
    public class CloudGoogleDriveTests : IClassFixture<CloudServerFixture>
    {
        /// <summary>
        /// The folder name that every call here uses.
        /// </summary>
        private const string BackupFolder = "Backup-Fit2Go";

        /// <summary>
        /// What 006's GoogleAuthenticator gets after sign-in (not rebuilt): the code from the authorize page's redirect,
        /// exchanged at the token endpoint; access and refresh token.
        /// </summary>
        private static (string Access, string Refresh) SignIn()
        {
            // Redirects are off, so the redirect from the authorize page is kept and its Location
            // header can be read instead of being followed.
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var redirect = client.GetAsync(GoogleDriveConfig.AuthorizeUri + "?response_type=code&client_id=" + GoogleDriveConfig.Fit2GoClientId
                    + "&redirect_uri=" + Uri.EscapeDataString(GoogleDriveConfig.Fit2GoRedirectUri) + "&scope=" + GoogleDriveConfig.Scope).Result.Headers.Location;
                // Takes the value of the code= query part and unescapes it; for
                // ?state=x&code=ab%2Fc it gives "ab/c".
                string code = Uri.UnescapeDataString(redirect.Query.TrimStart('?').Split('&').First(part => part.StartsWith("code=")).Substring(5));
                var form = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "grant_type", "authorization_code" }, { "code", code },
                    { "client_id", GoogleDriveConfig.Fit2GoClientId }, { "redirect_uri", GoogleDriveConfig.Fit2GoRedirectUri }
                });
                // The form sends the code back with the same client id and redirect uri as the
                // authorize request.
                var tokens = JObject.Parse(client.PostAsync(GoogleDriveConfig.AccessTokenUri, form).Result.Content.ReadAsStringAsync().Result);
                return ((string)tokens["access_token"], (string)tokens["refresh_token"]);
            }
        }

        private static bool Upload(GoogleDriveService drive, string token, string content)
        {
            var bytes = Encoding.UTF8.GetBytes(content);
            // The file name is fixed, so the content string shows which upload a download
            // received.
            return drive.UploadFile(token, BackupFolder, "BASIC_DB.bak", bytes.Length, new MemoryStream(bytes)).Result;
        }

        private static string Download(GoogleDriveService drive, string token, string fileId)
        {
            // ReadToEnd returns the whole downloaded content as text.
            return new StreamReader(drive.DownloadFile(token, fileId).Result).ReadToEnd();
        }

        // CloudHandler's flow: folder searched, else created; backup uploaded (a second time: the file is updated),
        // listed, downloaded and deleted.
        [Fact]
        public void Backup_UploadedListedDownloadedDeleted()
        {
            var drive = new GoogleDriveService();
            string token = SignIn().Access;

            // Before the folder exists, the search returns null and an upload fails.
            Assert.Null(drive.SearchFolder(token, BackupFolder).Result);
            Assert.False(Upload(drive, token, "no folder yet"));
            Assert.True(drive.CreateFolder(token, BackupFolder).Result);
            string folderId = drive.SearchFolder(token, BackupFolder).Result;
            Assert.True(Upload(drive, token, "backup 1"));
            // The second upload uses the same name and updates the file, as the single listed file
            // holding "backup 2" shows.
            Assert.True(Upload(drive, token, "backup 2"));

            var file = Assert.Single(drive.GetFiles(folderId, token).Result.Files);
            // The name checked differs in case from the uploaded one and is still found.
            Assert.True(drive.IsFileExist("basic_db.BAK", folderId, token).Result);
            Assert.Equal("backup 2", Download(drive, token, file.Id));
            Assert.True(drive.DeleteFile(token, file.Id).Result);
            Assert.Empty(drive.GetFiles(folderId, token).Result.Files);
            // Once the file is deleted, a download returns null.
            Assert.Null(drive.DownloadFile(token, file.Id).Result);
        }

        [Fact]
        public void RenewToken_GivesAWorkingAccessToken_UnknownRefreshTokenAnError()
        {
            var drive = new GoogleDriveService();
            string refreshToken = SignIn().Refresh;

            // Both replies are JSON strings; the unknown refresh token gives an error field rather
            // than an exception.
            var renewed = JObject.Parse(drive.RenewToken(refreshToken, GoogleDriveConfig.Fit2GoClientId).Result);
            var refused = JObject.Parse(drive.RenewToken("unknown", GoogleDriveConfig.Fit2GoClientId).Result);

            // The renewal reports a lifetime of 3600 seconds, and its access token can create a
            // folder.
            Assert.Equal(3600, (int)renewed["expires_in"]);
            Assert.True(drive.CreateFolder((string)renewed["access_token"], "Renewed").Result);
            Assert.False(drive.CreateFolder("unknown", "Refused").Result);
            // An unknown token makes create return false and search return null, not an exception.
            Assert.Null(drive.SearchFolder("unknown", "Renewed").Result);
            Assert.NotNull(refused["error"]);
        }
    }
}
