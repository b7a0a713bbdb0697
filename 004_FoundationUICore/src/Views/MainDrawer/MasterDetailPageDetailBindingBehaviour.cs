using System;
using System.Diagnostics;
using Xamarin.Forms;

namespace FoundationUI.Core.Views.MainDrawer {
    /// <summary>
    /// Behavior which solves a binding problem for the Detail element of MasterDetailPage.
    /// Purpose: 
    /// 1.) Decouples pages (of PCL) from MasterPage and enables removal of hard references
    /// to MasterDetailPage.Detail (e.g. INavigation.Remove/InsertPageBefore)
    /// (Currently NavigationPages are set to Detail property. This is a hard reference.
    ///  When replacing a NavigationPage, InsertPageBefore or RemovePage methods could
    /// be used, but they don't work, because the MasterDetailPage does not know
    /// that the Detail Page has changed.)
    /// 2.) Solves a bug with the MasterDetailPage.Detail bindable property itself: 
    /// When using a PropertyBinding to this property, the object this is bound to
    /// leaves the MasterDetailPage automatically if the Detail is set.
    /// </summary>
    public class MasterDetailPageDetailBindingBehaviour : Behavior<MasterDetailPage>
    {
        /// <summary>
        /// Replacement for the <see cref="MasterDetailPage.Detail"/> property.
        /// There is a known issue, that changing the Detail-Page (e.g. in MainPageViewModel)
        /// does not reset the binding of the Detail properties.
        /// </summary>
        public static readonly BindableProperty DetailProperty = BindableProperty.Create(
            propertyName: "Detail",
            returnType: typeof (Page),
            declaringType: typeof (MasterDetailPageDetailBindingBehaviour),
            defaultValue: new Page(),
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null,
            propertyChanged: OnDetailChanged);

        /// <summary>
        /// The Detail property of the MasterDetailPage.
        /// </summary>
        public Page Detail
        {
            get { return (Page) GetValue(DetailProperty); }
            set { SetValue(DetailProperty, value); }
        }

        /// <summary>
        /// The MasterDetailPage that contains the behaviour itself.
        /// </summary>
        public MasterDetailPage ContainingMasterDetailPage { get; set; }

        // Hook up to the containing MasterDetailPage, when the behavior is attached to it.
        protected override void OnAttachedTo(MasterDetailPage bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.BindingContextChanged += OnMasterDetailBindingContextChanged;
            // The event fires only on later changes, so the current context is copied now.
            // Otherwise a page whose context is already set would leave the behaviour unbound.
            OnMasterDetailBindingContextChanged(bindable, EventArgs.Empty);

            // Give the detail page some initial value.
            SetDetailPage(this, new Page());
        }

        private void OnMasterDetailBindingContextChanged(object sender, EventArgs e) {
            var masterPage = sender as MasterDetailPage;
            if (masterPage == null) {
                return;
            }
            // Behaviours do not inherit the page's BindingContext. It is mirrored here so a
            // binding on Detail resolves against the page's view model.
            BindingContext = masterPage.BindingContext;
        }

        // The property changed handler
        private static void OnDetailChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var behavior=bindable as MasterDetailPageDetailBindingBehaviour;
            if (behavior == null)
            {
                // Reached only when DetailProperty was set on another kind of object. The change
                // is logged and otherwise ignored.
                Debug.WriteLine("Type of BindableObject is wrong {0}", bindable.GetType());
                return;
            }
            var page = newvalue as Page;
            // A null or non-Page value keeps the current Detail unchanged.
            if (page==null)
            {
                return;
            }
            SetDetailPage(behavior, page);
        }

        /// <summary>
        /// Set the Detail Property of the MasterDetailPage to the value given.
        /// </summary>
        /// <param name="behavior">The behavior holding the containing MasterDetailPage.</param>
        /// <param name="newDetailPage">The page to be shown as Detail.</param>
        private static void SetDetailPage(MasterDetailPageDetailBindingBehaviour behavior, Page newDetailPage)
        {
            // Detail changes reach the page only after ContainingMasterDetailPage has been
            // assigned. Until then, every value, including the initial one, is dropped.
            var masterDetailPage = behavior.ContainingMasterDetailPage;
            if (masterDetailPage == null)
            {
                return;
            }
            masterDetailPage.Detail = newDetailPage;
        }
    }
}
