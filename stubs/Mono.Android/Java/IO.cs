// Stands in for Android (Mono.Android): java.io.File as Xamarin binds it, on this machine's file system.
// Android is a host that is not rebuilt.
using System.IO;
using System.Linq;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public File(File parent, string child) : this(System.IO.Path.Combine(parent.Path, child))
        {
        }

        public File(string parent, string child) : this(System.IO.Path.Combine(parent, child))
        {
        }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        /// <summary>
        /// Java resolves symbolic links here, but this stub returns the absolute path unchanged.
        /// </summary>
        public string CanonicalPath => AbsolutePath;
        public string Name => System.IO.Path.GetFileName(Path.TrimEnd('/', '\\'));
        public string Parent => System.IO.Path.GetDirectoryName(AbsolutePath);
        public File ParentFile => Parent == null ? null : new File(Parent);
        public bool IsDirectory => Directory.Exists(Path);
        public bool IsFile => System.IO.File.Exists(Path);

        public bool Exists() => IsDirectory || IsFile;
        public bool Mkdirs()
        {
            if (IsDirectory)
            {
                return false;
            }
            Directory.CreateDirectory(Path);
            return true;
        }

        /// <summary>
        /// Unlike Java's mkdir, which fails when the parent is missing, this also creates missing
        /// parents.
        /// </summary>
        public bool Mkdir() => Mkdirs();
        public long Length() => IsFile ? new FileInfo(Path).Length : 0;
        public long LastModified() => IsFile ? new System.DateTimeOffset(System.IO.File.GetLastWriteTimeUtc(Path)).ToUnixTimeMilliseconds() : 0;
        /// <summary>
        /// Both check only that the path exists. Unlike Java, they check no permissions, so a
        /// read-only file counts as writable.
        /// </summary>
        public bool CanRead() => Exists();
        public bool CanWrite() => Exists();

        public bool Delete()
        {
            if (IsFile)
            {
                System.IO.File.Delete(Path);
                return true;
            }
            if (IsDirectory && !Directory.EnumerateFileSystemEntries(Path).Any())
            {
                Directory.Delete(Path);
                return true;
            }
            return false;
        }

        public File[] ListFiles() => IsDirectory ? Directory.GetFileSystemEntries(Path).Select(p => new File(p)).ToArray() : null;
        public string[] List() => IsDirectory ? Directory.GetFileSystemEntries(Path).Select(System.IO.Path.GetFileName).ToArray() : null;

        public override string ToString() => Path;
    }

    public class IOException : System.IO.IOException
    {
        public IOException()
        {
        }

        public IOException(string message) : base(message)
        {
        }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message)
        {
        }
    }
}
