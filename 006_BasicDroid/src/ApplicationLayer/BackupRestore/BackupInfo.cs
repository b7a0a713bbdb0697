/*
 * Holds one listed cloud backup: its cloud file id, its file name and its modified date as text.
 */
namespace Basic.Droid.ApplicationLayer.BackupRestore
{
    public class BackupInfo
    {
        public string FileId { get; set; }

        public string FileName { get; set; }

        public string ModifiedDate { get; set; }
    }
}
