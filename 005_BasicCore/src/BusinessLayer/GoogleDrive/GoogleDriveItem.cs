/*
 * These are plain Json.NET targets for Drive file listings: GoogleDriveItem holds the files array
 * and GoogleDriveItemInfo holds the fields read from each entry.
 */
using System;

namespace Basic.Core.BusinessLayer.GoogleDrive
{
    public class GoogleDriveItem
    {
        public GoogleDriveItemInfo[] Files { get; set; }
    }

    public class GoogleDriveItemInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string[] Parents { get; set; }
        public string MimeType { get; set; }
        public DateTime ModifiedTime { get; set; }
        public bool Trashed { get; set; }
    }
}
