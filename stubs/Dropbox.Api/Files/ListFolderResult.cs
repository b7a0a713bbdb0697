// Stand-in for Dropbox.Api.Files.ListFolderResult: the entries of a listed folder.
using System.Collections.Generic;

namespace Dropbox.Api.Files
{
    public class ListFolderResult
    {
        public ListFolderResult(IList<Metadata> entries)
        {
            Entries = entries;
        }

        public IList<Metadata> Entries { get; }
    }
}
