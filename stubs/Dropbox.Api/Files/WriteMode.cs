// Stand-in for Dropbox.Api.Files.WriteMode: what an upload does when the file exists (Overwrite replaces it).
namespace Dropbox.Api.Files
{
    public class WriteMode
    {
        /// <summary>
        /// Only Overwrite exists here; Dropbox.Api also has Add and Update.
        /// </summary>
        public sealed class Overwrite : WriteMode
        {
            public static readonly Overwrite Instance = new Overwrite();

            private Overwrite()
            {
            }
        }
    }
}
