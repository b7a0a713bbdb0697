namespace Basic.Droid.ApplicationLayer.Cloud
{
    /// <summary>
    /// Enum for StartActivityIntercept
    /// </summary>
    public enum SsoStartActivityEnum
    {
        /// <summary>
        /// Each value names an activity, such as BaseCustomerActivity.
        /// </summary>
        BaseInitialStartupActivity,
        BaseCustomerActivity
    }
}
