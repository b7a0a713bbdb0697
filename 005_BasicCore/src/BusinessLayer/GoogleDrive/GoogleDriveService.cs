/*
 * Calls the Google Drive REST endpoints through HttpClient. Every endpoint path and query fragment
 * comes from the embedded configuration dictionary, and every call carries a bearer token supplied
 * by the caller. UploadFile is the main path: it resolves the brand folder with SearchFolder and
 * checks for a same-named file with IsFileExist. It then either overwrites that file with a PATCH
 * or creates it through a resumable upload session. The other public methods each wrap one request
 * (list, download, delete, create folder, token refresh) and turn the HTTP outcome into a bool,
 * stream, id or raw string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Basic.Core.BusinessLayer.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Basic.Core.BusinessLayer.GoogleDrive
{
    public class GoogleDriveService : IGoogleDriveService
    {
        private readonly HttpClient _httpClient;
        private readonly IDictionary<string, string> _mfConfig;

        /// <summary>
        /// A supplied HttpClient is used as given. Otherwise a new one gets its BaseAddress and a
        /// timeout in whole seconds from config; for example, "30" gives a 30-second timeout. A
        /// missing key or a non-numeric timeout throws at this point.
        /// </summary>
        public GoogleDriveService(HttpClient httpClient = null)
        {
            _mfConfig = MFAppConfiguration.ConfigDictionary;
            _httpClient = httpClient ?? new HttpClient
            {
                BaseAddress = new Uri(_mfConfig["GDriveBaseUri"]),
                Timeout = new TimeSpan(0, 0, int.Parse(_mfConfig["GDriveTimeOutSec"]))
            };
        }

        /// <summary>
        /// Upload file to google drive
        /// </summary>
        /// <param name="accessToken">Google drive access token</param>
        /// <param name="folderName">It is the name of the brand folder the file is uploaded to.</param>
        /// <param name="fileName">Name of the file</param>
        public async Task<bool> UploadFile(string accessToken, string folderName, string fileName, long fileSize, Stream stream)
        {
            // If no non-trashed folder with that name is found, nothing is uploaded and false is
            // returned.
            var folderId = await SearchFolder(accessToken, folderName);

            if (string.IsNullOrEmpty(folderId))
                return false;

            // IsFileExist and GetFileId each list the folder, so this branch issues two list
            // requests. When several files share the name, the most recently modified one is the
            // file overwritten.
            if (await IsFileExist(fileName, folderId, accessToken))
            {
                var fileId = await GetFileId(fileName, folderId, accessToken);
                return await UpdateFile(accessToken, fileId, fileSize, stream);
            }

            //using of Resumable Session URI instead of Permalink
            var response = await CreateResumableSession(accessToken, fileName, fileSize, folderId);

            if (!response.IsSuccessStatusCode)
                return false;

            var sessionUri = response.Headers.Location;
            return await UploadFileUsingResumableSession(accessToken, fileSize, stream, sessionUri);
        }

        private async Task<bool> UploadFileUsingResumableSession(string accessToken, long fileSize, Stream stream,
            Uri sessionUri)
        {
            // Only the path and query of the session URI are used, so the request resolves against
            // the client's BaseAddress. The caller's stream becomes the body, and its length is
            // declared with the same fileSize announced when the session was created.
            var request = new HttpRequestMessage(HttpMethod.Post, sessionUri.PathAndQuery);
            request.Headers.Add("Authorization", "Bearer " + accessToken);

            HttpContent content = new StreamContent(stream);
            content.Headers.ContentType = new MediaTypeHeaderValue("*/*");
            content.Headers.ContentLength = fileSize;
            request.Content = content;

            using (var response = await _httpClient.SendAsync(request))
            {
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }
            }

            return false;
        }

        private async Task<HttpResponseMessage> CreateResumableSession(string accessToken, string fileName, long fileSize,
            string folderId)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, _mfConfig["GDriveResumableSessionUri"]);
            request.Headers.Add("Authorization", "Bearer " + accessToken);
            request.Headers.Add("X-Upload-Content-Type", "*/*");
            request.Headers.Add("X-Upload-Content-Length", fileSize.ToString());

            // The metadata JSON is assembled by string concatenation and places the new file
            // inside the folder given by folderId.
            var contentString = "{\"name\": \"" + fileName + "\", \"parents\": [\"" + folderId + "\"]}";
            request.Content = new StringContent(contentString);
            request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            using (var response = await _httpClient.SendAsync(request))
            {
                return response;
            }
        }

        private async Task<bool> UpdateFile(string accessToken, string fileId, long fileSize, Stream stream)
        {
            // A PATCH to the configured update URI plus the file id replaces the content of an
            // existing file and keeps its id.
            var request = new HttpRequestMessage(new HttpMethod("PATCH"), _mfConfig["GDriveUpdateFileUri"] + fileId);
            request.Headers.Add("Authorization", "Bearer " + accessToken);
            request.Headers.Add("X-Upload-Content-Type", "*/*");
            request.Headers.Add("X-Upload-Content-Length", fileSize.ToString());

            request.Content = new StreamContent(stream);
            request.Content.Headers.ContentType = new MediaTypeHeaderValue("*/*");

            using (var response = await _httpClient.SendAsync(request))
            {
                return response.IsSuccessStatusCode;
            }
        }

        private async Task<string> GetFileId(string fileName, string folderId, string accessToken)
        {
            var items = await GetFiles(folderId, accessToken);

            // Names are compared case-insensitively through ToLower, and the newest match by
            // ModifiedTime wins. The result is null when the listing or its Files array is
            // missing, or when nothing matches.
            var latestFile = items?.Files?.Where(x => x.Name.ToLower().Equals(fileName.ToLower()))
                .OrderByDescending(x => x.ModifiedTime)
                .FirstOrDefault();

            return latestFile?.Id;
        }

        public async Task<Stream> DownloadFile(string accessToken, string fileId)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, _mfConfig["GDriveFileUri"] + "/" + fileId + _mfConfig["GDriveDownloadFileParam"]);
            request.Headers.Add("Authorization", "Bearer " + accessToken);

            // The response is not disposed here, because its content stream is handed to the
            // caller, who then owns it. Any non-success status yields null.
            var response = await _httpClient.SendAsync(request);

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadAsStreamAsync();
            }

            return null;
        }

        public async Task<bool> IsFileExist(string fileName, string folderId, string accessToken)
        {
            var items = await GetFiles(folderId, accessToken);
            // A null listing or a null Files array counts as not found.
            return items?.Files?.Any(x => x.Name.ToLower().Equals(fileName.ToLower())) ?? false;
        }

        public async Task<bool> DeleteFile(string accessToken, string fileId)
        {
            var request = new HttpRequestMessage(HttpMethod.Delete, _mfConfig["GDriveFileUri"] + "/" + fileId);
            request.Headers.Add("Authorization", "Bearer " + accessToken);

            using (var response = await _httpClient.SendAsync(request))
            {
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }
            }

            return false;
        }

        public async Task<GoogleDriveItem> GetFiles(string folderId, string accessToken)
        {
            // The folder id is spliced between two configured query fragments, and Cache-Control
            // no-cache asks for a fresh listing. The body is deserialized whatever the status
            // code.
            var request = new HttpRequestMessage(HttpMethod.Get, _mfConfig["GDriveFileUri"]+ _mfConfig["GDriveGetFilesParam1"] + folderId + _mfConfig["GDriveGetFilesParam2"]);
            request.Headers.Add("Authorization", "Bearer " + accessToken);
            request.Headers.Add("Accept", "application/json");
            request.Headers.CacheControl = new CacheControlHeaderValue
            {
                NoCache = true
            };
            using (var response = await _httpClient.SendAsync(request))
            {
                var responseString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GoogleDriveItem>(responseString);
            }
        }

        public async Task<string> SearchFolder(string accessToken, string folderName)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, _mfConfig["GDriveFileUri"] + _mfConfig["GDriveGetFolderParam1"] + folderName + _mfConfig["GDriveGetFolderParam2"]);
            request.Headers.Add("Authorization", "Bearer " + accessToken);

            using (var response = await _httpClient.SendAsync(request))
            {
                var responseString = await response.Content.ReadAsStringAsync();
                var items = JsonConvert.DeserializeObject<GoogleDriveItem>(responseString);

                // Trashed entries are skipped, and the oldest remaining match by ModifiedTime
                // wins, so a same-named folder created later is not picked. The result is null
                // when nothing matches.
                return items?.Files?.Where(x => !x.Trashed)
                    .OrderBy(x => x.ModifiedTime)
                    .Select(x => x.Id)
                    .ToList()
                    .FirstOrDefault();
            }
        }

        public async Task<bool> CreateFolder(string accessToken, string brandFolderName)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, _mfConfig["GDriveFileUri"]);
            request.Headers.Add("Authorization", "Bearer " + accessToken);
            var data = new JObject();
            data.Add("name", brandFolderName);
            // This mime type makes Drive create a folder rather than a file. No parents are sent
            // in the request.
            data.Add("mimeType", "application/vnd.google-apps.folder");
            var dataAsString = JsonConvert.SerializeObject(data);
            request.Content = new StringContent(dataAsString, Encoding.UTF8, "application/json");

            using (var response = await _httpClient.SendAsync(request))
            {
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }
            }

            return false;
        }

        public async Task<string> RenewToken(string refreshToken, string clientId)
        {
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, GoogleDriveConfig.AccessTokenUri);

                // Sends a form-encoded refresh-token grant. The raw response body is returned for
                // the caller to parse whatever the status, and any exception, such as a timeout,
                // yields an empty string.
                var data = new Dictionary<string, string>
            {
                { "refresh_token", refreshToken},
                { "grant_type", "refresh_token"},
                { "client_id", clientId}
            };
                var content = new FormUrlEncodedContent(data);
                request.Content = content;
                using (HttpResponseMessage response = await _httpClient.SendAsync(request))
                {
                    return await response.Content.ReadAsStringAsync();
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
