/*
 * Describes one backup storage row: its name, last-modified text, image resource, error text and
 * disabled flag.
 */
namespace Basic.Droid.UILayer
{
	public class StorageInfo
	{
		public string StorageName { get; set; }
		public string LastModifiedDate { get; set; }
		public int StorageImageResource { get; set; }
		public string ErrorText { get; set; }
		public bool Disabled { get; set; }
		public StorageInfo ()
		{
		}
	}
}
