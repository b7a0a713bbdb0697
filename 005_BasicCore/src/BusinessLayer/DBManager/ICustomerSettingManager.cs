namespace Basic.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// The settings the user picks for the customer screens.
    /// </summary>
    public interface ICustomerSettingManager
    {
        /// <summary>
        /// The image size chosen on the screen size warning (e.g. "IMGSIZE_SMALLHORZ").
        /// </summary>
        string ScreenSize { get; set; }
    }
}
