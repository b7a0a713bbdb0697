namespace Basic.Droid.ApplicationLayer.Utilities
{
    /// <summary>
    /// Checks the device's external storage.
    /// </summary>
    public static class DeviceStoragecheck
    {
        /// <summary>
        /// Whether the external storage is missing (not mounted), so that nothing can be stored there.
        /// </summary>
        /// <returns><c>true</c> when there is no usable external storage.</returns>
        public static bool StorageCheck()
        {
            return Android.OS.Environment.ExternalStorageState != Android.OS.Environment.MediaMounted;
        }
    }
}
