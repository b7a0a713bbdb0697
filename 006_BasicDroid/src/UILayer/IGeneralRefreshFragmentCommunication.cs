namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Interface for the general settings fragments
    /// </summary>
    public interface IGeneralRefreshFragmentCommunication
    {
        /// <summary>
        /// Handles the Left (back) action bar button of a general settings fragment.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        void Left(EnumGeneralSettingsFragments fragment);

        /// <summary>
        /// Called when the screen size warning has been answered.
        /// </summary>
        /// <param name="size">The chosen image size.</param>
        void IsScreenSizeWarningSeen(EnumImageView size);
    }
}
