/*
 * Declares asynchronous Google Drive operations: upload, download, delete, existence check,
 * listing, folder search and creation, and token renewal. Every call except RenewToken needs an
 * access token.
 */
using Basic.Core.ServiceAccessLayer;
using System.Threading.Tasks;
using System.IO;

namespace Basic.Core.BusinessLayer.GoogleDrive
{
    /// <summary>
    /// Provide Google Drive Service.
    /// </summary>
    public interface IGoogleDriveService
    {
        Task<bool> UploadFile(string accessToken, string folderName, string fileName, long fileSize, Stream stream);

        Task<Stream> DownloadFile(string accessToken, string fileID);

        Task<bool> DeleteFile(string accessToken, string fileId);

        /// <summary>
        /// Here the access token comes last, while UploadFile, DownloadFile and DeleteFile take it
        /// first, so check the argument order when calling.
        /// </summary>
        Task<bool> IsFileExist(string fileName, string folderId, string accessToken);

        Task<GoogleDriveItem> GetFiles(string folderId, string accessToken);

        Task<string> SearchFolder(string accessToken, string folderName);

        Task<bool> CreateFolder(string accessToken, string folderName);

        /// <summary>
        /// Takes a refresh token and a client id rather than an access token and returns a string.
        /// </summary>
        Task<string> RenewToken(string refreshToken, string clientId);
    }
}
