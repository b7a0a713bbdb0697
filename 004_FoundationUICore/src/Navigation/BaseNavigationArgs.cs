namespace FoundationUI.Core.Navigation
{
    /// <summary>
    /// Tells a navigated view model and the navigation service how a navigation step is done.
    /// </summary>
    public class BaseNavigationArgs
    {
        /// <summary>
        /// Data handed to the view model navigated to (reset once it has processed it).
        /// </summary>
        public object Payload { get; set; }

        /// <summary>
        /// How the view model was navigated to.
        /// </summary>
        public NavigationMode NavigationMode { get; set; }

        /// <summary>
        /// True when the platform (e.g. the back button) started the navigation.
        /// </summary>
        public bool IsInvokedByPlatform { get; set; }

        /// <summary>
        /// Toolbar item to be added to the page navigated to.
        /// </summary>
        public ToolbarArgs ToolbarItem { get; set; }

        /// <summary>
        /// Extra feature of the page navigated to (e.g. wrapped in its own navigation root).
        /// </summary>
        public NavigationFeature NavigationFeature { get; set; }

        /// <summary>
        /// True only for NavigationMode.Modal; every other mode counts as non-modal.
        /// </summary>
        public bool IsNavigationModeModal()
        {
            return NavigationMode == NavigationMode.Modal;
        }
    }
}
