/*
 * Customer screen that shows a new-customer form, a customer list, or both behind a New/List radio
 * switch, depending on pane mode. OnCreateView reads the pane mode and resolves the configuration,
 * utility and customer-data services. Initialize then finds views, styles them, hooks events and
 * builds content views from CustomerInfoContent and CustomerListContent into the main relative
 * layout. In single-pane mode the fragment hides the activity's bar and draws its own action row
 * with info and settings buttons. In dual-pane mode the "List" argument picks list or form; with
 * the list it watches global layout to infer keyboard visibility and toggle the list's indexer.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Foundation.Core.BusinessLayer;
using Foundation.Core.BusinessLayer.Configuration;


namespace Basic.Droid.UILayer
{
    public class CustomerPhone : BaseFragment,
     ViewTreeObserver.IOnGlobalLayoutListener
    {
        private RelativeLayout _layoutMain;
        private RadioButton _rdBtnNew;
        private RadioButton _rdBtnList;
        private TextView _btnActionBarLeft;
        private TextView _btnActionBarRight;
        private RadioGroup _rdGrpNewList;
        private TextView _txtActionBarTitle;
        private LinearLayout _layoutActionControl;
        private bool _singlePane;
        private CustomerInfoContent _customerInfoContent;
        private CustomerListContent _customerListContent;
        private View _customerInfoContentView;
        private View _customerListContentview;
        /// <summary>
        /// Last keyboard state derived in OnGlobalLayout. It starts as hidden, so the indexer is
        /// only toggled once the state actually changes.
        /// </summary>
        private bool _keyboardHidden = true;
        /// <summary>
        /// Set only in dual-pane list mode; OnGlobalLayout returns early while it is null.
        /// </summary>
        private View _decorView;
        private IConfigurationManager _configurationManager;
        private ApplicationUtils _applicationUtils;
        private ICustomerDataManager _customerDataManager;

        /// <summary>
        /// Resolves the three services inside a lifetime scope that is disposed at the end of the
        /// using block; the instances stay in fields and are used afterwards.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Pane mode must be read before Initialize, which branches on it.
            _singlePane = MFApplication.AppInstance.SinglePane;
            View view = inflater.Inflate(Resource.Layout.FragmentCustomerPhone, container, false);
            // Services are resolved before Initialize because the single-pane branch calls
            // _applicationUtils and _customerDataManager.
            ResolveContainerObjects();
            Initialize(view);
            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            // Offers the rating dialog when the fitting counter is at least 20, the stored rating
            // is still No and the pop-up has not been shown. For example, a counter of 19 shows
            // nothing, while 20 shows the dialog if the other two conditions hold.
            int counter = _configurationManager.GetFittingCounter();
            if (counter >= 20 && _configurationManager.GetAppRating() == EnumRate.No && !_applicationUtils.IsRateTheAppPopUpShown())
            {
                _applicationUtils.ShowRateUserDialog(Activity);
            }
        }

        private void Initialize(View view)
        {
            HandleActionBar();
            FindViewReferences(view);
            StyleViews();
            // Events are hooked before the radio group is checked below, so the CheckedChange
            // handler runs and decides which content view is visible.
            RegisterEventsToView();
            if (_singlePane)
            {
                _layoutActionControl.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.colorPrimary)));
                _txtActionBarTitle.Text = GetString(Resource.String.text_customer);
                _btnActionBarLeft.SetCompoundDrawablesWithIntrinsicBounds(_applicationUtils.GetPressedDrawable(Resource.Drawable.ic_info), null, null, null);
                _btnActionBarRight.SetCompoundDrawablesWithIntrinsicBounds(null, null, _applicationUtils.GetPressedDrawable(Resource.Drawable.ic_settings), null);
                // Both content views are added to the same layout and overlap; the radio selection
                // controls which one is visible.
                CreateInfoInstances();
                CreateListInstances();
                // Starts on the list when at least one customer exists, otherwise on the
                // new-customer form.
                if (_customerDataManager.GetCustomersCount() > 0)
                {
                    _rdGrpNewList.Check(Resource.Id.radioList);
                }
                else
                {
                    _rdGrpNewList.Check(Resource.Id.radioNew);
                }
            }
            else
            {
                _layoutActionControl.Visibility = ViewStates.Gone;
                // Missing arguments count as false and lead to the form; CustomerPageAdapter
                // passes true for its list page.
                var showList = Arguments != null && Arguments.GetBoolean("List", false);
                if (showList)
                {
                    CreateListInstances();
                    _decorView = Activity.Window.DecorView;
                    // The fragment registers itself on the window's decor view so OnGlobalLayout
                    // can follow keyboard changes.
                    _decorView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
                }
                else
                {
                    CreateInfoInstances();
                }
            }
        }

        public void HandleActionBar()
        {
            // Single pane hides the activity bar because layoutActionControl takes its place; dual
            // pane leaves the bar untouched.
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).HideActionBar();
            }
        }

        /// <summary>
        /// Acts only in single-pane mode: it empties the back stack and has the host
        /// BaseCustomerActivity run Initialize again. In dual-pane mode nothing happens.
        /// </summary>
        public void RefreshAfterLanguageChange()
        {
            if (_singlePane)
            {
                var _fragMgr = new FragmentTransactionManager(Activity);
                _fragMgr.ClearBackStack();
                ((BaseCustomerActivity)Activity).Initialize();
            }

        }

        private void FindViewReferences(View view)
        {
            _layoutActionControl = view.FindViewById<LinearLayout>(Resource.Id.layoutActionControl);
            _txtActionBarTitle = view.FindViewById<TextView>(Resource.Id.txtActionBarTitle);
            _btnActionBarLeft = view.FindViewById<TextView>(Resource.Id.btnActionBarLeft);
            _btnActionBarRight = view.FindViewById<TextView>(Resource.Id.btnActionBarRight);
            _rdGrpNewList = view.FindViewById<RadioGroup>(Resource.Id.radioCustomerNewList);
            _rdBtnNew = view.FindViewById<RadioButton>(Resource.Id.radioNew);
            _rdBtnList = view.FindViewById<RadioButton>(Resource.Id.radioList);
            _layoutMain = view.FindViewById<RelativeLayout>(Resource.Id.layoutCustomerPhone);
        }

        private void StyleViews()
        {
            _txtActionBarTitle.Typeface = FontManager.Instance.Headline;
            _rdBtnNew.Typeface = FontManager.Instance.Body;
            _rdBtnList.Typeface = FontManager.Instance.Body;
        }

        private void RegisterEventsToView()
        {
            // The info and settings buttons add their fragment to the master area through
            // FragmentTransactionManager, tagged "Info" and "Settings".
            _btnActionBarLeft.Click += delegate
            {
                Fragment patientInfoFrag = new InfoFragment();
                var fragMgr = new FragmentTransactionManager(Activity);
                fragMgr.AddFragmentToMaster(patientInfoFrag, null, "Info", false);
                fragMgr.CommitFragmentTransaction();
            };

            _btnActionBarRight.Click += delegate
            {
                Fragment patientInfoFrag = new SettingsFragment();
                var fragMgr = new FragmentTransactionManager(Activity);
                fragMgr.AddFragmentToMaster(patientInfoFrag, null, "Settings", false);
                fragMgr.CommitFragmentTransaction();
            };

            // Switches visibility between the two overlapping content views. The list gets
            // AdjustPan as soft-input mode and the form gets AdjustResize. Invisible, unlike Gone,
            // keeps the hidden view's layout space.
            _rdGrpNewList.CheckedChange += delegate
            {
                var selectedId = _rdGrpNewList.CheckedRadioButtonId;
                if (selectedId == Resource.Id.radioList)
                {
                    _customerListContentview.Visibility = ViewStates.Visible;
                    _customerInfoContentView.Visibility = ViewStates.Invisible;
                    Activity?.Window.SetSoftInputMode(SoftInput.AdjustPan);
                }
                else if (selectedId == Resource.Id.radioNew)
                {
                    _customerInfoContentView.Visibility = ViewStates.Visible;
                    _customerListContentview.Visibility = ViewStates.Invisible;
                    Activity?.Window.SetSoftInputMode(SoftInput.AdjustResize);
                }

                // After a switch, any open keyboard is closed using the focused view's window
                // token; with no focused view this step is skipped.
                if (Activity?.CurrentFocus != null)
                {
                    var imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                    imm.HideSoftInputFromWindow(Activity.CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
                }
            };
        }

        /// <summary>
        /// Creates the form content by type name through reflection, and if the type is not found
        /// nothing is created or added. Activator.CreateInstance with a null assembly name searches
        /// the executing assembly and returns a handle that Unwrap turns into the object.
        /// </summary>
        private void CreateInfoInstances()
        {
            var customerInfoContentType = Type.GetType("Basic.Droid.UILayer.CustomerInfoContent");
            if (customerInfoContentType != null)
            {
                var instance = Activator.CreateInstance(null, "Basic.Droid.UILayer.CustomerInfoContent");
                _customerInfoContent = (CustomerInfoContent)instance.Unwrap();
                _customerInfoContentView = _customerInfoContent.GetContentView(Activity, null, true);
                _layoutMain.AddView(_customerInfoContentView);
            }
        }

        /// <summary>
        /// Same reflective pattern for the list content, whose GetContentView takes only the
        /// activity.
        /// </summary>
        private void CreateListInstances()
        {
            var customerListContentType = Type.GetType("Basic.Droid.UILayer.CustomerListContent");
            if (customerListContentType != null)
            {
                var instance = Activator.CreateInstance(null, "Basic.Droid.UILayer.CustomerListContent");
                _customerListContent = (CustomerListContent)instance.Unwrap();
                _customerListContentview = _customerListContent.GetContentView(Activity);
                _layoutMain.AddView(_customerListContentview);
            }
        }

        /// <summary>
        /// Single-pane reset: reloads the list, clears the form fields and selects the List button,
        /// which shows the list through CheckedChange.
        /// </summary>
        internal void ClearAndSetDefaultsSinglePane()
        {
            _customerListContent.PopulateList();
            _customerInfoContent.ClearEntryFields();
            _rdGrpNewList.Check(_rdBtnList.Id);
        }

        public void RefreshCustomerList()
        {
            // Posting queues the reload on the layout's UI-thread message queue, so it runs after
            // the current work instead of inside the caller.
            _layoutMain.Post(() =>
            {
                _customerListContent.PopulateList();
            });
        }

        public void OnGlobalLayout()
        {
            var r = new Android.Graphics.Rect();
            if (_decorView == null)
            {
                return;
            }

            // The visible display frame shrinks when the soft keyboard covers part of the window.
            // If visible height divided by decor height exceeds 0.8, the keyboard counts as
            // hidden. For example, 1500 visible pixels of 2000 gives 0.75, so the keyboard counts
            // as shown and the list's indexer is hidden.
            _decorView.GetWindowVisibleDisplayFrame(r);
            int screenHeight = r.Bottom - r.Top;
            int decorHeight = _decorView.Height;
            var keyboardHidden = ((double)screenHeight / decorHeight) > 0.8;
            // Acts only when the state changes, since global layout fires on many layout passes.
            if (keyboardHidden != _keyboardHidden)
            {
                _keyboardHidden = keyboardHidden;
                if (!_keyboardHidden)
                {
                    _customerListContent?.ShowHideIndexerLayout(false);
                }
                else
                {
                    _customerListContent?.ShowHideIndexerLayout(true);
                }
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            // On pause the soft-input mode is set so the keyboard stays hidden when the window is
            // next shown.
            Activity.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
        }

        /// <summary>
        /// Asks the list content to refresh its adapter; the list content must already have been
        /// created.
        /// </summary>
        public void UpdateList()
        {
            _customerListContent.UpdateListAdapter();
        }
    }
}
