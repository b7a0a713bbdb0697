// Stand-in for Dropbox.Api.Files.DeleteResult: what was deleted.
namespace Dropbox.Api.Files
{
    public class DeleteResult
    {
        public DeleteResult(Metadata metadata)
        {
            Metadata = metadata;
        }

        public Metadata Metadata { get; }
    }
}
