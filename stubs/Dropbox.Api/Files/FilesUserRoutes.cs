// Stand-in for Dropbox.Api's file routes (DropboxClient.Files): upload, download, list and delete, done on the
// local folder that stands for the account (DropboxFolder.Root). Paths are Dropbox paths ("/Folder/name").
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Dropbox.Api.Files
{
    public class FilesUserRoutes
    {
        private readonly string _accessToken;

        internal FilesUserRoutes(string accessToken)
        {
            _accessToken = accessToken;
        }

        /// <summary>The entries (files and folders) directly in a folder.</summary>
        public async Task<ListFolderResult> ListFolderAsync(ListFolderArg listFolderArg)
        {
            var folder = new DirectoryInfo(Local(listFolderArg.Path));
            if (!folder.Exists)
            {
                throw new HttpException(409, "path/not_found/");
            }
            var display = listFolderArg.Path.TrimEnd('/');
            var entries = folder.GetFileSystemInfos()
                .Select(entry => new Metadata(entry.Name, display + "/" + entry.Name, entry is DirectoryInfo))
                .ToList();
            return new ListFolderResult(entries);
        }

        /// <summary>Writes a file (its folders are made as needed); an existing file is replaced only in Overwrite mode.</summary>
        public async Task<Metadata> UploadAsync(string path, WriteMode mode = null, bool autorename = false, Stream body = null)
        {
            var file = Local(path);
            if (File.Exists(file) && !(mode is WriteMode.Overwrite))
            {
                throw new HttpException(409, "path/conflict/file/");
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var target = File.Create(file))
            {
                await body.CopyToAsync(target);
            }
            return new Metadata(Path.GetFileName(file), path, false);
        }

        /// <summary>A file's metadata and content.</summary>
        public async Task<DownloadResponse> DownloadAsync(string path)
        {
            var file = Local(path);
            if (!File.Exists(file))
            {
                throw new HttpException(409, "path/not_found/");
            }
            return new DownloadResponse(new Metadata(Path.GetFileName(file), path, false), File.ReadAllBytes(file));
        }

        /// <summary>Deletes a file or a folder with what it holds.</summary>
        public async Task<DeleteResult> DeleteV2Async(string path)
        {
            var local = Local(path);
            if (File.Exists(local))
            {
                File.Delete(local);
                return new DeleteResult(new Metadata(Path.GetFileName(local), path, false));
            }
            if (Directory.Exists(local))
            {
                Directory.Delete(local, true);
                return new DeleteResult(new Metadata(Path.GetFileName(local), path, true));
            }
            throw new HttpException(409, "path_lookup/not_found/");
        }

        /// <summary>The local path of a Dropbox path, once the token is taken.</summary>
        private string Local(string path)
        {
            if (string.IsNullOrEmpty(_accessToken))
            {
                throw new HttpException(401, "invalid_access_token/");
            }
            var parts = (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            return Path.Combine(new[] { DropboxFolder.Root }.Concat(parts).ToArray());
        }
    }
}
