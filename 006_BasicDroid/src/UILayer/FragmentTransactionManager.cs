using Android.Support.V4.App;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Wraps one FragmentTransaction that is begun in the constructor. Add, Replace, Detach/Attach
    /// and AddToBackStack calls only queue onto it, and nothing reaches the UI until
    /// CommitFragmentTransaction. A transaction can be committed only once, so use a new instance
    /// for each batch.
    /// </summary>
    public class FragmentTransactionManager
    {
        #region ATTRIBUTES

        private readonly int _detailContainer;

        private readonly FragmentActivity _fragmentActivity;

        private readonly Android.Support.V4.App.FragmentManager _fragmentManager;

        private readonly Android.Support.V4.App.FragmentTransaction _fragmentTransaction;

        private readonly int _masterContainer;

        /// <summary>
        /// In single-pane mode every operation aimed at the detail container goes to the master
        /// container instead.
        /// </summary>
        private readonly bool _isSinglePane;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// The context must be a FragmentActivity, or the cast throws InvalidCastException.
        /// </summary>
        public FragmentTransactionManager(Android.Content.Context context)
        {
            _fragmentActivity = (FragmentActivity)context;
            _fragmentManager = _fragmentActivity.SupportFragmentManager;
            _fragmentTransaction = _fragmentActivity.SupportFragmentManager.BeginTransaction();
            _isSinglePane = MFApplication.AppInstance.SinglePane;
            _masterContainer = Resource.Id.trConsultMasterContainer;
            _detailContainer = Resource.Id.trConsultationContainerDetail;
        }

        /// <summary>
        /// Forces single-pane mode, so AddFragment and ReplaceFragment target containerId.
        /// _detailContainer keeps its default of 0.
        /// </summary>
        public FragmentTransactionManager(Android.Content.Context context,int containerId)
        {
            _fragmentActivity = (FragmentActivity)context;
            _fragmentManager = _fragmentActivity.SupportFragmentManager;
            _fragmentTransaction = _fragmentActivity.SupportFragmentManager.BeginTransaction();
            _isSinglePane = true;
            _masterContainer = containerId;
        }
        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Clears everything in the backstack and pops the fragment in all containers.
        /// </summary>
        public void ClearBackStack()
        {
            // A null name combined with PopBackStackInclusive pops every entry. The pop is
            // scheduled and runs asynchronously, not before this method returns.
            _fragmentActivity.SupportFragmentManager.PopBackStack(null,
                Android.Support.V4.App.FragmentManager.PopBackStackInclusive);
        }

        /// <summary>
        /// Method to add new fragment in the detail container.
        /// </summary>
        /// <param name="fragment">Instance of the detail fragment to be added into the container</param>
        /// <param name="bundle">Contains values if any has to be set for the fragment</param>
        /// <param name="fragmentIdentifier">Tag name for the fragment</param>
        public void AddFragment(Android.Support.V4.App.Fragment fragment, Android.OS.Bundle bundle, string fragmentIdentifier)
        {
            // Arguments have to be set before the fragment is added, because Android rejects
            // setting them on a fragment that is already added and whose state is saved.
            fragment.Arguments = bundle;
            _fragmentTransaction.Add(_isSinglePane ? _masterContainer : _detailContainer, fragment, fragmentIdentifier);
        }

        public void AddFragmentToMaster(Android.Support.V4.App.Fragment fragment,
            Android.OS.Bundle bundle, string fragmentIdentifier, bool addToBackStack = false)
        {
            fragment.Arguments = bundle;
            _fragmentTransaction.Add(_masterContainer, fragment, fragmentIdentifier);            
            // In single-pane mode master additions always go on the back stack, under the
            // fragment's tag, so Back returns to the previous master content.
            if(addToBackStack || _isSinglePane)
                AddToFragmentBackStack(fragmentIdentifier);
        } 

        /// <summary>
        /// Method to replace fragment in detail container.
        /// </summary>
        /// <param name="fragment">Instance of the detail fragment to be added into the container</param>
        /// <param name="bundle">Contains values if any has to be set for the fragment</param>
        /// <param name="fragmentIdentifier">Tag name for the fragment</param>
        public void ReplaceFragment(Android.Support.V4.App.Fragment fragment, Android.OS.Bundle bundle, string fragmentIdentifier)
        {
            fragment.Arguments = bundle;
            _fragmentTransaction.Replace(_isSinglePane?_masterContainer:_detailContainer, fragment,
                fragmentIdentifier);
        }

        /// <summary>
        /// Method to add new fragment in the backstack.
        /// </summary>
        /// <param name="fragmentIdentifier">Tag name for the fragment</param>
        public void AddToFragmentBackStack(string fragmentIdentifier)
        {
            _fragmentTransaction.AddToBackStack(fragmentIdentifier);
        }

        /// <summary>
        /// Method to commit a transaction to the UI. 
        /// </summary>
        public int CommitFragmentTransaction()
        {
            // Commits even after the activity state is saved, without throwing, but such changes
            // can be lost if the activity is restored. Returns the back stack entry id, or a
            // negative value when nothing was added to the back stack.
            return _fragmentTransaction.CommitAllowingStateLoss();
        }

        /// <summary>
        /// Method to pop the backstack up to the fragment with the given tag.
        /// </summary>
        /// <param name="fragmentTag">Tag name for the fragment</param>
        public void PopFragmentsUptoFragmentId(string fragmentTag)
        {
            // Flag 0 pops the entries above the named one and keeps the named entry itself. If no
            // entry has this name, nothing is popped.
            _fragmentActivity.SupportFragmentManager.PopBackStack(fragmentTag, 0);
        }

        /// <summary>
        /// Method to replace fragment in the master container.
        /// </summary>
        /// <param name="fragment">Instance of the detail fragment to be added into the container</param>
        /// <param name="bundle">Contains values if any has to be set for the fragment</param>
        /// <param name="fragmentIdentifier">Tag name for the fragment</param>
        public void ReplaceFragmentToMaster(Android.Support.V4.App.Fragment fragment, Android.OS.Bundle bundle, string fragmentIdentifier)
        {
            fragment.Arguments = bundle;
            _fragmentTransaction.Replace(_masterContainer, fragment, fragmentIdentifier);
        }

        /// <summary>
        ///  To get the current fragment based on the tag identifier
        /// </summary>
        /// <param name="tag">Tag Identifier</param>
        /// <returns>Android.Support.V4.App.Fragment</returns>
        public Android.Support.V4.App.Fragment GetCurrentFragment(string tag)
        {
            return _fragmentActivity.SupportFragmentManager.FindFragmentByTag(tag);
        }

        /// <summary>
        ///  Refresh the fragment passed in
        /// </summary>
        /// <param name="fragment">Fragment as Object</param>
        public void RefreshFragment(Android.Support.V4.App.Fragment fragment)
        {
            // Detaching and then attaching in the same transaction destroys and recreates the
            // fragment's view, so OnCreateView runs again, but only after the commit.
            _fragmentTransaction.Detach(fragment);
            _fragmentTransaction.Attach(fragment);
        }

        /// <summary>
        ///  To get the current fragment based on its Id
        /// </summary>
        /// <returns>Android.Support.V4.App.Fragment</returns>
        public Android.Support.V4.App.Fragment GetCurrentFragmentById()
        {
            // In two-pane mode the current fragment is the one in the detail container; in
            // single-pane mode it is the one in the master container.
            return GetCurrentFragmentById(!_isSinglePane);
        }

        public Android.Support.V4.App.Fragment GetCurrentFragmentById(bool isDetailPane)
        {
            return _fragmentActivity.SupportFragmentManager.FindFragmentById(isDetailPane ? _detailContainer : _masterContainer);
        }

        /// <summary>
        /// Get's the BackStack Count
        /// </summary>
        /// <returns>Integer value giving the number of entries in BackStack</returns>
        public int BackStackCount()
        {
            return _fragmentManager.BackStackEntryCount;
        }

        /// <summary>
        /// Get's the Fragment Tag from the BackStack
        /// </summary>
        /// <returns>String value</returns>
        public string GetFragmentTagFromBackStack(int index)
        {
            // Index 0 is the oldest entry and an out-of-range index throws. Name is the string
            // passed to AddToBackStack.
            return _fragmentManager.GetBackStackEntryAt(index).Name;
        }

        #endregion PUBLIC METHODS
    }
}
