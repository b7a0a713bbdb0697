/*
 * A base activity for screens that share one custom toolbar. OnCreate resolves services from the
 * Autofac container, sets the screen orientation from the app's single-pane flag and applies the
 * configured language. SetActionBar must run before any other toolbar method, because Hide/Show,
 * RegisterActionBarEvents, the InitializeActionBar overloads and EnableOrDisableRightAction all
 * read the toolbar fields it sets. On two-pane layouts with split enabled, a second detail title
 * and a second pair of buttons are styled and wired alongside the main ones. Button taps reach
 * subscribers through OnActionBarButtonClicked. Three taps on a title that matches one localized
 * string open DebugViewActivity.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Screens.Home.Info;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Foundation.Core.BusinessLayer.Manager;
using FoundationUI.Core.MVVM;
using FoundationUI.Core.Navigation;
using FoundationUI.Core.ViewModel;
using FoundationUI.Core.Views;
using FoundationUI.Core.Views.DebugView;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// SingleTask keeps a single instance of the activity in its task. Because font-scale,
    /// orientation and screen-size changes are declared here, the activity handles them itself
    /// instead of being recreated, so state set in OnCreate and SetActionBar survives a rotation.
    /// </summary>
    [Activity(Theme = "@style/ActionBarTheme", LaunchMode = LaunchMode.SingleTask, ConfigurationChanges = ConfigChanges.FontScale | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class BaseFragmentActivity : AppCompatActivity
    {
        private ApplicationUtils _applicationUtils;
        private IFoundationConfigurationManager _foundationConfigurationManager;
        private ILocalizationManager _localizationManager;
        /// <summary>
        /// Copied from the application in OnCreate. False means a two-pane layout, and only then
        /// can the detail title and detail buttons be used.
        /// </summary>
        private bool _singlePane;
        private Toolbar _toolbar;
        /// <summary>
        /// The layout given to SetActionBar. It stays null until that call, so HideActionBar and
        /// ShowActionBar fail if they run first.
        /// </summary>
        private View _toolbarMainView;
        private int _actionBarLayoutId = Resource.Layout.action_bar_main_layout;
        /// <summary>
        /// Stored by SetActionBar. Together with !_singlePane it decides whether the detail title
        /// and buttons are styled and wired.
        /// </summary>
        private bool _isSplit;
        private ILocator _locator;
        public static bool CustomerModified { get; set; }

        /// <summary>
        /// The underlying values are Left=0, Right=1, LeftDetail=2, RightDetail=3, and each alias
        /// shares one of them. A switch therefore cannot have separate cases for Left and BackNav,
        /// because duplicate case values do not compile.
        /// </summary>
        public enum ActionBarButtonClicks
        {
            Left = 0,
            Right,
            LeftDetail,
            RightDetail,

            // the back key (OnBackPressed hands it on as Left)
            OnBackButtonClicked = Left,

            // the names the fitting screens use: the back button (Left) and the tablet's detail buttons
            BackNav = Left,
            LeftCustomer = Left,
            MiddleLeft = LeftDetail,
            MiddleRight = RightDetail
        }

        public delegate void ActionBarButtonClicked(ActionBarButtonClicks actionBarButtonClicks);

        /// <summary>
        /// Raised only by the click handlers that RegisterActionBarEvents attaches, with the value
        /// that says which button was tapped.
        /// </summary>
        public event ActionBarButtonClicked OnActionBarButtonClicked;

        /// <summary>
        /// This class only ever sets it, to true, just before it starts DebugViewActivity from the
        /// title taps.
        /// </summary>
        public bool IsDebugView { get; set; }

        /// <summary>
        /// Fills the four service fields, which are kept after the lifetime scope ends. OnCreate
        /// calls it right after base.OnCreate, because every later step reads these fields.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _localizationManager = scope.Resolve<ILocalizationManager>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _foundationConfigurationManager = scope.Resolve<IFoundationConfigurationManager>();
                _locator = scope.Resolve<ILocator>();
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ResolveContainerObjects();
            // Read once each time the activity is created, and used from then on for orientation,
            // detail widgets and button choice.
            _singlePane = MFApplication.AppInstance.SinglePane;
            // Single-pane devices are fixed to portrait. Two-pane devices follow the sensor
            // between the two landscape orientations.
            RequestedOrientation = _singlePane ? ScreenOrientation.Portrait : ScreenOrientation.SensorLandscape;
            // Applies the configured language on every creation, so a newly created activity uses
            // the current language setting.
            _localizationManager.UpdateLanguage(_foundationConfigurationManager.Language, null);
        }

        public void SetActionBar(View layout, bool isSplit = true)
        {
            _isSplit = isSplit;
            _toolbarMainView = layout;
            // The given layout must contain toolbar_main. Every later FindViewById in this class
            // searches inside this toolbar.
            _toolbar = layout.FindViewById<Toolbar>(Resource.Id.toolbar_main);
            SetSupportActionBar(_toolbar);
            // The default title is blanked so that only the layout's own title TextViews show
            // text.
            SupportActionBar.Title = "";

            var txtActionBarTitle = _toolbar.FindViewById<TextView>(Resource.Id.txtActionBarTitle);

            txtActionBarTitle.Typeface = FontManager.Instance.Headline;
            // On Android a TextView with marquee ellipsizing scrolls only while it is selected, so
            // long titles can scroll rather than stay cut off.
            txtActionBarTitle.Selected = true;

            // The detail title is looked up and styled only in two-pane split mode. Other layouts
            // may not contain it.
            if (!_singlePane && _isSplit)
            {
                var txtActionBarTitleDetail = _toolbar.FindViewById<TextView>(Resource.Id.txtActionBarTitleDetail);

                txtActionBarTitleDetail.Typeface = FontManager.Instance.Headline;
                txtActionBarTitleDetail.Selected = true;
            }
        }

        public void HideActionBar()
        {
            _toolbarMainView.Visibility = ViewStates.Gone;
        }

        public void ShowActionBar()
        {
            _toolbarMainView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Call this after subscribing to OnActionBarButtonClicked. Each call adds another handler
        /// to every button, so calling it twice makes one tap raise the event twice.
        /// </summary>
        public void RegisterActionBarEvents()
        {
            var btnActionBarLeft = _toolbar.FindViewById<TextView>(Resource.Id.btnActionBarLeft);
            var btnActionBarRight = _toolbar.FindViewById<TextView>(Resource.Id.btnActionBarRight);
            var btnActionBarLeftDetail = _toolbar.FindViewById<TextView>(Resource.Id.btnActionBarMainLeft);
            var btnActionBarRightDetail = _toolbar.FindViewById<TextView>(Resource.Id.btnActionBarMainRight);

            // The check runs once, at the moment of the call. With no subscriber yet, no button
            // gets a handler, and anything that subscribes later is never reached from these
            // buttons.
            if (OnActionBarButtonClicked != null)
            {
                btnActionBarLeft.Click += (sender, e) =>
                {
                    OnActionBarButtonClicked(ActionBarButtonClicks.Left);
                };

                btnActionBarRight.Click += (sender, e) =>
                {
                    OnActionBarButtonClicked(ActionBarButtonClicks.Right);
                };

                // The btnActionBarMainLeft/Right buttons report LeftDetail/RightDetail, and they
                // are wired only in two-pane split mode.
                if (!_singlePane && _isSplit)
                {
                    btnActionBarLeftDetail.Click += (sender, e) =>
                    {
                        OnActionBarButtonClicked(ActionBarButtonClicks.LeftDetail);
                    };

                    btnActionBarRightDetail.Click += (sender, e) =>
                    {
                        OnActionBarButtonClicked(ActionBarButtonClicks.RightDetail);
                    };
                }
            }
        }

        public void InitializeActionBar(string title, int leftResId, int rightResId, string leftString, string rightString, string automationId = null, bool noMarginRightDrawable = false)
        {
            var txtActionBarTitle = _toolbar.FindViewById<TextView>(Resource.Id.txtActionBarTitle);
            var btnActionBarLeft = _toolbar.FindViewById<TextView>(Resource.Id.btnActionBarLeft);
            var btnActionBarRight = _toolbar.FindViewById<TextView>(Resource.Id.btnActionBarRight);

            // Both buttons are re-enabled first, because an earlier call may have disabled them.
            // Any disabling through EnableOrDisableRightAction must therefore come after this
            // method.
            btnActionBarLeft.Clickable = true;
            btnActionBarLeft.Enabled = true;
            btnActionBarRight.Clickable = true;
            btnActionBarRight.Enabled = true;

            txtActionBarTitle.Text = title;

            // The old icon and text are cleared so that nothing from the previous screen is left
            // on the button.
            btnActionBarLeft.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
            btnActionBarLeft.Text = "";

            // An icon id wins over text, and -1 means no icon. For example, leftResId=-1 with
            // leftString="Back" shows the text. If there is neither an icon nor text, the button
            // is disabled.
            if (leftResId != -1)
            {
                Drawable drawable = _applicationUtils.GetPressedDrawable(leftResId);

                btnActionBarLeft.SetCompoundDrawablesWithIntrinsicBounds(drawable, null, null, null);
                btnActionBarLeft.SetPadding(btnActionBarLeft.PaddingLeft, btnActionBarLeft.PaddingTop, btnActionBarLeft.PaddingTop, btnActionBarLeft.PaddingBottom);
            }
            else if (!string.IsNullOrEmpty(leftString))
            {
                btnActionBarLeft.Text = leftString;
                btnActionBarLeft.SetPadding(btnActionBarLeft.PaddingLeft, btnActionBarLeft.PaddingTop, btnActionBarLeft.PaddingTop, btnActionBarLeft.PaddingBottom);
            }
            else
            {
                btnActionBarLeft.Clickable = false;
                btnActionBarLeft.Enabled = false;
            }

            btnActionBarRight.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
            btnActionBarRight.Text = "";

            if (rightResId != -1)
            {
                Drawable drawable = _applicationUtils.GetPressedDrawable(rightResId);
                btnActionBarRight.SetCompoundDrawablesWithIntrinsicBounds(null, null, drawable, null);
                // GetDimension returns pixels as a float, and the cast truncates it. With
                // noMarginRightDrawable the icon sits with zero right padding.
                var paddingRight = noMarginRightDrawable ? 0 : (int)Resources.GetDimension(Resource.Dimension.appbar_margin);
                btnActionBarRight.SetPadding(btnActionBarRight.PaddingTop,
                                             btnActionBarRight.PaddingTop, paddingRight, btnActionBarRight.PaddingBottom);
            }
            else if (!string.IsNullOrEmpty(rightString))
            {
                btnActionBarRight.Text = rightString;
                btnActionBarRight.SetPadding(btnActionBarRight.PaddingTop, btnActionBarRight.PaddingTop, (int)Resources.GetDimension(Resource.Dimension.appbar_margin), btnActionBarRight.PaddingBottom);
            }
            else
            {
                btnActionBarRight.Clickable = false;
                btnActionBarRight.Enabled = false;
            }

            btnActionBarRight.Typeface = FontManager.Instance.BodyBold;
            btnActionBarLeft.Typeface = FontManager.Instance.Body;
            // Set on the right button only. A null automationId clears whatever description was
            // there before.
            btnActionBarRight.ContentDescription = automationId;

            //Smart center middle title
            btnActionBarLeft.Post(new Action(() =>
            {
                int btnLeftWidth = Math.Max(btnActionBarLeft.Width, btnActionBarRight.Width);
                txtActionBarTitle.SetPadding(btnLeftWidth, txtActionBarTitle.PaddingTop, btnLeftWidth, txtActionBarTitle.PaddingBottom);
            }));

            // Decides, from the new title text, whether this title gets the debug-view tap
            // handler.
            AddClickEventToMedicalInfoTitleText(txtActionBarTitle);
        }

        public void InitializeDetailActionBar(string title, int leftResId, int rightResId, string leftString, string rightString, string automationId = null, bool noMarginRightDrawable = false)
        {
            var txtActionBarTitleDetail = _toolbar.FindViewById<TextView>(Resource.Id.txtActionBarTitleDetail);
            var btnActionBarMainLeft = _toolbar.FindViewById<TextView>(Resource.Id.btnActionBarMainLeft);
            var btnActionBarMainRight = _toolbar.FindViewById<TextView>(Resource.Id.btnActionBarMainRight);
            var toolbarActionIcon = _toolbar.FindViewById<View>(Resource.Id.toolbarActionIcon);
            var toolbarRightSlash = _toolbar.FindViewById<View>(Resource.Id.toolbarRightSlash);

            btnActionBarMainLeft.Clickable = true;
            btnActionBarMainLeft.Enabled = true;
            btnActionBarMainRight.Clickable = true;
            btnActionBarMainRight.Enabled = true;

            // For this one brand value the slash view in the detail toolbar is hidden. This
            // happens before the null check, so it applies even when the detail title is missing.
            if (_foundationConfigurationManager.AppBrand == EnumBrand.MidanoNZ)
            {
                toolbarRightSlash.Visibility = ViewStates.Gone;
            }

            // A layout without a detail title gets only the enabling and brand steps above, and
            // the rest of the method is skipped.
            if (txtActionBarTitleDetail == null)
                return;

            txtActionBarTitleDetail.Text = title;

            btnActionBarMainLeft.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
            btnActionBarMainLeft.Text = "";

            // Same order of choice as the main bar: icon id, then text, otherwise disabled. The
            // detail left button keeps its padding unchanged.
            if (leftResId != -1)
            {
                Drawable drawable = _applicationUtils.GetPressedDrawable(leftResId);
                btnActionBarMainLeft.SetCompoundDrawablesWithIntrinsicBounds(drawable, null, null, null);
            }
            else if (!string.IsNullOrEmpty(leftString))
            {
                btnActionBarMainLeft.Text = leftString;
            }
            else
            {
                btnActionBarMainLeft.Clickable = false;
                btnActionBarMainLeft.Enabled = false;
            }

            btnActionBarMainRight.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
            btnActionBarMainRight.Text = "";

            if (rightResId != -1)
            {
                Drawable drawable = _applicationUtils.GetPressedDrawable(rightResId);
                btnActionBarMainRight.SetCompoundDrawablesWithIntrinsicBounds(null, null, drawable, null);

                // This branch puts the icon flush against the parent's right edge, with zero right
                // padding and zero margin. The other branch uses appbar_margin padding and an
                // appbar_subtitle_margin margin.
                if (noMarginRightDrawable)
                {
                    btnActionBarMainRight.SetPadding(btnActionBarMainRight.PaddingLeft,
                                                     btnActionBarMainRight.PaddingTop, 0, btnActionBarMainRight.PaddingBottom);

                    var btnActionBarMainRightParameters =
                        (RelativeLayout.LayoutParams)btnActionBarMainRight.LayoutParameters;

                    // The parameters must be RelativeLayout ones, or the cast throws. Adding the
                    // same rules again on a later call leaves them as they were, and assigning the
                    // parameters back makes the new margin take effect.
                    btnActionBarMainRightParameters.AddRule(LayoutRules.AlignParentRight);
                    btnActionBarMainRightParameters.AddRule(LayoutRules.CenterVertical);
                    btnActionBarMainRightParameters.RightMargin = 0;

                    btnActionBarMainRight.LayoutParameters = btnActionBarMainRightParameters;
                }
                else
                {
                    btnActionBarMainRight.SetPadding(btnActionBarMainRight.PaddingLeft,
                                                     btnActionBarMainRight.PaddingTop, (int)Resources.GetDimension(Resource.Dimension.appbar_margin), btnActionBarMainRight.PaddingBottom);

                    var btnActionBarMainRightParameters =
                        (RelativeLayout.LayoutParams)btnActionBarMainRight.LayoutParameters;

                    btnActionBarMainRightParameters.AddRule(LayoutRules.AlignParentRight);
                    btnActionBarMainRightParameters.AddRule(LayoutRules.CenterVertical);
                    btnActionBarMainRightParameters.RightMargin = (int)Resources.GetDimension(Resource.Dimension.appbar_subtitle_margin);

                    btnActionBarMainRight.LayoutParameters = btnActionBarMainRightParameters;
                }
            }
            else if (!string.IsNullOrEmpty(rightString))
            {
                // Text buttons get the same right padding and margin as the icon branch without
                // noMarginRightDrawable.
                btnActionBarMainRight.Text = rightString;
                btnActionBarMainRight.SetPadding(btnActionBarMainRight.PaddingLeft, btnActionBarMainRight.PaddingTop, (int)Resources.GetDimension(Resource.Dimension.appbar_margin), btnActionBarMainRight.PaddingBottom);

                var btnActionBarMainRightParameters =
                    (RelativeLayout.LayoutParams)btnActionBarMainRight.LayoutParameters;

                btnActionBarMainRightParameters.AddRule(LayoutRules.AlignParentRight);
                btnActionBarMainRightParameters.AddRule(LayoutRules.CenterVertical);
                btnActionBarMainRightParameters.RightMargin = (int)Resources.GetDimension(Resource.Dimension.appbar_subtitle_margin);
                btnActionBarMainRight.LayoutParameters = btnActionBarMainRightParameters;
            }
            else
            {
                btnActionBarMainRight.Clickable = false;
                btnActionBarMainRight.Enabled = false;
            }

            btnActionBarMainRight.Typeface = FontManager.Instance.BodyBold;
            btnActionBarMainLeft.Typeface = FontManager.Instance.Body;
            btnActionBarMainRight.ContentDescription = automationId;

            // The detail title goes through the same title check as the main title, so it can also
            // open the debug view.
            AddClickEventToMedicalInfoTitleText(txtActionBarTitleDetail);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Published on every resume, so the most recently resumed activity is the context that
            // other code obtains through MFApplication.
            MFApplication.ActivityContext = this;
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnRestart()
        {
            base.OnRestart();

            // OnRestart runs only when a stopped activity comes back, not on the first start, so
            // the tracking call marks a return to the screen.
            AppCenterTracker.Track();
        }

        internal void InitializeActionBar(string title, string leftString, string rightString, bool detail = false, bool noMarginRightDrawable = false)
        {
            if (!detail)
            {
                // Text-only buttons. Passing -1 for both ids makes leftString and rightString
                // decide what each button shows.
                InitializeActionBar(title, -1, -1, leftString, rightString, null, noMarginRightDrawable);
            }
            else
            {
                InitializeDetailActionBar(title, -1, -1, leftString, rightString, null, noMarginRightDrawable);
            }
        }

        internal void InitializeActionBar(string title, int leftId, int rightId, bool detail = false, string automationId = null, bool noMarginRightDrawable = false)
        {
            if (!detail)
            {
                // Icon-only buttons. The empty strings mean that an id of -1 leaves that button
                // disabled.
                InitializeActionBar(title, leftId, rightId, "", "", automationId, noMarginRightDrawable);
            }
            else
            {
                InitializeDetailActionBar(title, leftId, rightId, "", "", automationId, noMarginRightDrawable);
            }
        }

        internal void InitializeActionBar(string title, bool detail = false, bool noMarginRightDrawable = false)
        {
            if (!detail)
            {
                // Title only. With no ids and no text, both buttons end up disabled.
                InitializeActionBar(title, -1, -1, "", "", null, noMarginRightDrawable);
            }
            else
            {
                InitializeDetailActionBar(title, -1, -1, "", "", null, noMarginRightDrawable);
            }
        }

        internal void InitializeActionBar(string title, int leftId, string rightString, bool detail = false, bool noMarginRightDrawable = false)
        {
            if (!detail)
            {
                // Left icon with right text. The right id is forced to -1 so that rightString is
                // used.
                InitializeActionBar(title, leftId, -1, "", rightString, null, noMarginRightDrawable);
            }
            else
            {
                InitializeDetailActionBar(title, leftId, -1, "", rightString, null, noMarginRightDrawable);
            }
        }

        /// <summary>
        /// Action bar with a left icon and a title in the given colour (-1: white).
        /// </summary>
        internal void InitializeActionBar(string title, int leftId, int? titleColor)
        {
            // The title colour is never reset by the full InitializeActionBar, so passing null
            // keeps whatever colour the title had before. The int is read as an ARGB colour value.
            InitializeActionBar(title, leftId, -1, "", "", null, false);
            if (titleColor.HasValue)
            {
                _toolbar.FindViewById<TextView>(Resource.Id.txtActionBarTitle).SetTextColor(new Android.Graphics.Color(titleColor.Value));
            }
        }

        /// <summary>
        /// Detail action bar (two pane) with the title only; clears the back stack first when asked.
        /// </summary>
        internal void InitializeActionBar(string title, bool? clearBackstack, bool? showDownArrow)
        {
            // Only true clears the back stack. Null and false leave it alone. The clear runs
            // before the detail bar is filled in.
            if (clearBackstack == true)
            {
                new FragmentTransactionManager(this).ClearBackStack();
            }
            InitializeDetailActionBar(title, -1, -1, "", "", null, false);
        }

        public void EnableOrDisableRightAction(bool enabled)
        {
            TextView btnActionBarRight = null;

            // Two-pane screens act on the detail right button, and single-pane screens act on the
            // main right button. A layout without that button is skipped through the null check.
            if (!_singlePane)
            {
                btnActionBarRight = _toolbar.FindViewById<TextView>(Resource.Id.btnActionBarMainRight);
            }
            else
            {
                btnActionBarRight = _toolbar.FindViewById<TextView>(Resource.Id.btnActionBarRight);
            }

            if (btnActionBarRight != null)
            {
                btnActionBarRight.Enabled = enabled;
            }
        }

        #region ActionBar Title for Sanitizing

        /// <summary>
        /// One counter shared by the main and detail titles. It is reset whenever a matching title
        /// gets the handler, and after every third tap.
        /// </summary>
        int _tapCount;
        private INavigationService<PropertyChangedHandlerBase> _navigationService;
        private IDebugViewItemService _debugViewItemService;

        private void TxtActionBarTitle_Click(object sender, EventArgs e)
        {
            // Taps are not timed, so any three taps open the debug view. Taps 1 and 2 return at
            // once. Tap 3 sets the count back to 0, resolves the navigation and debug-view
            // services into fields and then starts DebugViewActivity.
            _tapCount++;
            if (_tapCount < 3)
            {
                return;
            }
            _tapCount = 0;
            _navigationService = _locator.Resolve<INavigationService<PropertyChangedHandlerBase>>();
            _debugViewItemService = _locator.Resolve<IDebugViewItemService>();
            var logger = _locator.Resolve<ILogger>();
            var commandFactoryService = _locator.Resolve<ICommandFactoryService>();
            var platformNavigationProvider = _locator.Resolve<IPlatformNavigationProvider>();
            IsDebugView = true;
            StartActivity(new Intent(this, typeof(DebugViewActivity)));
        }

        /// <summary>
        /// Registers a single mapping that pairs LogViewModel with LogPage in the container's
        /// navigation mappings service.
        /// </summary>
        private static void InitializeAppNavigation()
        {
            var container = AutofacContainer.IoCContainer;
            var navigationMappingsService = container.Resolve<INavigationMappingsService>();
            navigationMappingsService.RegisterMappings(new HashSet<NavigationMapping<Type, Type>>
            {
                NavigationMapping<Type, Type>.FromTypes(typeof(LogViewModel), typeof(LogPage)),
            });
        }

        private void AddClickEventToMedicalInfoTitleText(TextView txtActionBarTitle)
        {
            var title = Resources.GetString(Resource.String.medicalinfo_title);
            // An exact, case-sensitive match against the localized medicalinfo_title string
            // decides whether this title can be tapped.
            if (txtActionBarTitle.Text.Equals(title))
            {
                txtActionBarTitle.Clickable = true;
                _tapCount = 0;
                // This method runs on every bar initialization. Removing the handler before adding
                // it keeps exactly one subscription, so one tap is never counted twice.
                txtActionBarTitle.Click -= TxtActionBarTitle_Click;
                txtActionBarTitle.Click += TxtActionBarTitle_Click;
            }
            else
            {
                txtActionBarTitle.Clickable = false;
            }
        }

        #endregion
    }
}
