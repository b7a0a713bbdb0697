// Stand-in for Dropbox.Api.Files.ListFolderArg: the folder to list.
namespace Dropbox.Api.Files
{
    public class ListFolderArg
    {
        public ListFolderArg(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }
}
