// Stand-in for Dropbox.Api.Files.Metadata: a file's or folder's name and path.
namespace Dropbox.Api.Files
{
    public class Metadata
    {
        public Metadata(string name, string pathDisplay, bool isFolder)
        {
            Name = name;
            PathDisplay = pathDisplay;
            IsFolder = isFolder;
        }

        public string Name { get; }

        public string PathDisplay { get; }

        public bool IsFolder { get; }
    }
}
