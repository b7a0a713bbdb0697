// Stand-in for Dropbox.Api's download response: the file's metadata and its content.
using System.Threading.Tasks;

namespace Dropbox.Api.Files
{
    public class DownloadResponse
    {
        private readonly byte[] _content;

        internal DownloadResponse(Metadata response, byte[] content)
        {
            Response = response;
            _content = content;
        }

        public Metadata Response { get; }

        public Task<byte[]> GetContentAsByteArrayAsync()
        {
            return Task.FromResult(_content);
        }
    }
}
