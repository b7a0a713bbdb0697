using System;

namespace FoundationUI.Core.Navigation
{
    /// <summary>
    /// Item within the navigation stack. Holds a view model and a navigation argument object.
    /// </summary>
    public class NavigationItem<TViewModel>
    {
        /// <summary>
        /// View model which will navigated to
        /// </summary>
        public TViewModel ViewModel { get; private set; }

        /// <summary>
        /// Contains information about how the current view model should process navigation
        /// </summary>
        public BaseNavigationArgs NavigationArg { get; set; }

        /// <summary>
        /// Create a new navigation item
        /// </summary>
        /// <param name="viewModel">View model for which a navigation item will be created</param>
        public NavigationItem(TViewModel viewModel)
        {
            // The view model is fixed after construction. NavigationArg stays null until assigned,
            // and ToString then prints it as empty.
            ViewModel = viewModel;
        }

        /// <summary>
        /// Gets the string representation of this NavigationItem.
        /// </summary>
        /// <returns>String representing this NavigationItem.</returns>
        public override string ToString()
        {
            return $"ViewModel: {ViewModel} NavigationArg: {NavigationArg}";
        }
    }
}
