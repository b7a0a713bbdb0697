// Stand-in for Dropbox.Api.Common. DropboxHandler imports the namespace and calls none of it; this type is here so
// that the namespace exists: the root the paths are read from (the account's root, the only one here).
namespace Dropbox.Api.Common
{
    public class PathRoot
    {
        public static readonly PathRoot Home = new PathRoot();
    }
}
