/*
 * Hosts a debug screen that embeds a Xamarin.Forms log page inside a native Android activity as a
 * support fragment. OnCreate first resolves ApplicationUtils and ILocator from the Autofac
 * container, then builds the toolbar, then builds the page. AddDebugView uses the locator to
 * resolve the logger, command factory and platform navigation provider. It initialises
 * Xamarin.Forms, binds a LogViewModel to a new LogPage and registers the view-model-to-page
 * mapping. It then converts the page into a fragment and commits it into fragment_container. The
 * order matters because SetActionBar and AddDebugView both dereference fields that
 * ResolveContainerObjects fills.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Widget;
using Autofac;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Foundation.Core.BusinessLayer.Configuration;
using FoundationUI.Core.MVVM;
using FoundationUI.Core.Navigation;
using FoundationUI.Core.ViewModel;
using FoundationUI.Core.Views;
using FoundationUI.Core.Views.DebugView;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Basic.Droid.UILayer.Screens.Home.Info
{
    /// <summary>
    /// The activity handles orientation, screen-size and font-scale changes itself instead of being
    /// recreated. SingleTask reuses an existing instance rather than stacking a new one.
    /// </summary>
    [Activity(Theme = "@style/ActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.FontScale, LaunchMode = LaunchMode.SingleTask)]
	public class DebugViewActivity : AppCompatActivity
	{
		private Android.Views.View _toolbarView;
		private Android.Support.V7.Widget.Toolbar _toolbar;
        private ApplicationUtils _applicationUtils;
        private ILocator _locator;
        private INavigationService<PropertyChangedHandlerBase> _navigationService;
        private IDebugViewItemService _debugViewItemService;
        protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.DebugViewLayout);
            // Must run before SetActionBar and AddDebugView, which dereference _applicationUtils
            // and _locator.
            ResolveContainerObjects();
            // SetActionBar searches inside this view for the toolbar, so it has to be found first.
            _toolbarView = FindViewById<Android.Views.View>(Resource.Id.toolbarView);
			SetActionBar();
			AddDebugView();
		}
		private void SetActionBar()
		{
			_toolbar = _toolbarView.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(_toolbar);
			// The built-in title is blanked because the toolbar's own title TextView shows the
			// text instead.
			SupportActionBar.Title = "";
            FrameLayout _parentFrame = FindViewById<FrameLayout>(Resource.Id.fragment_container);
            _parentFrame.SetBackgroundColor(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(this, Resource.Color.app_background)));
            TextView _title = _toolbar.FindViewById<TextView>(Resource.Id.title);
			_title.Text = "Debug View";
            _title.Typeface = FontManager.Instance.Headline;
			_title.Selected = true;

			TextView _txtBack = _toolbar.FindViewById<TextView>(Resource.Id.txtLeft);
			TextView _txtRight = _toolbar.FindViewById<TextView>(Resource.Id.txtRight);
			// Clears any drawables from the layout before the close icon is set as the left
			// drawable.
			_txtBack.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
			_txtBack.Text = "";
            Android.Graphics.Drawables.Drawable buttonDrawable = _applicationUtils.GetPressedDrawable(Resource.Drawable.CloseSaveTransparent);
            _txtBack.SetCompoundDrawablesWithIntrinsicBounds(Android.Support.V4.Content.ContextCompat.GetDrawable(this, Resource.Drawable.CloseSaveTransparent), null, null, null);
			_txtBack.SetPadding(_txtBack.PaddingLeft, _txtBack.PaddingTop,
										   _txtBack.PaddingTop, _txtBack.PaddingBottom);
			// The left toolbar item acts as a close button that ends this activity.
			_txtBack.Click += delegate
			{
				Finish();
			};
		}
		private void AddDebugView()
		{
            _navigationService = _locator.Resolve<INavigationService<PropertyChangedHandlerBase>>();
            _debugViewItemService = _locator.Resolve<IDebugViewItemService>();

            var _logger = _locator.Resolve<Foundation.Core.BusinessLayer.Logger.ILogger>();
            var _commandFactory = _locator.Resolve<FoundationUI.Core.MVVM.ICommandFactoryService>();
            var _platformNavigationProvider = _locator.Resolve<FoundationUI.Core.Navigation.IPlatformNavigationProvider>();

            // Forms must be initialised before a Forms page is created or turned into a native
            // fragment.
            Xamarin.Forms.Forms.Init(this, null);
            LogPage _page = new LogPage();
            _page.BindingContext = new LogViewModel(_logger, _commandFactory);
            // The LogViewModel-to-LogPage mapping is registered before the page becomes the
            // current navigation root.
            InitializeAppNavigation();
            var _debugViewFragment = _page.CreateSupportFragment(this);
            _platformNavigationProvider.SetCurrentNavigation(_page);
            // The fragment is added under the tag "DebugView" and only appears once the
            // transaction is committed.
            FragmentTransactionManager fragmentTransactionManager =new FragmentTransactionManager(this, Resource.Id.fragment_container);
            fragmentTransactionManager.AddFragment(_debugViewFragment, null, "DebugView");
            fragmentTransactionManager.CommitFragmentTransaction();
        }

        /// <summary>
        /// Static, so it resolves the mappings service straight from the container rather than
        /// through _locator.
        /// </summary>
        private static void InitializeAppNavigation()
        {
            var _ioc = AutofacContainer.IoCContainer;
            var _navigationMappingsService = _ioc.Resolve<INavigationMappingsService>();

            _navigationMappingsService.RegisterMappings(new HashSet<NavigationMapping<Type, Type>>
            {
                NavigationMapping<Type, Type>.FromTypes(
                    typeof(LogViewModel),
                    typeof(LogPage))
            });
        }
        private void ResolveContainerObjects()
        {
            // The scope is disposed when the using block ends, but the fields keep the resolved
            // references for the activity's lifetime.
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _locator = scope.Resolve<ILocator>();
            }
            }
    }
}
