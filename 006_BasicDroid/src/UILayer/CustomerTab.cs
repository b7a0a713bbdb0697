/*
 * Customer tab container built from a ViewPager fed by CustomerPageAdapter and three clickable tab
 * items (info, client list, settings) whose icons and label colors mark the current page.
 * Selecting a page, by swipe or tab tap, clears the back stack and replaces a fragment through
 * FragmentTransactionManager with that page's companion screen, then sets the action bar title.
 * The starting page is the client list unless SetFragment changes it; a language change selects
 * settings, and a pending restore refresh opens settings with the backup and restore screens.
 * _attached follows OnAttach and OnDetach so label colors are only updated while an Activity
 * exists.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Fragment = Android.Support.V4.App.Fragment;


namespace Basic.Droid.UILayer
{
    public class CustomerTab : BaseFragment
    {
        private CustomerPageAdapter _adapter;
        /// <summary>
        /// Page shown after setup, where 1 is the client list. It is updated on every page change
        /// and by SetFragment, and forced to 2 after a language change.
        /// </summary>
        private int _initialPosition = 1;
        /// <summary>
        /// True between OnAttach and OnDetach; HighlightedSelectedTabText checks it because it
        /// reads Activity to resolve colors.
        /// </summary>
        private bool _attached;
        private ViewPager _customerViewPager;
        private ImageView _imgCutomerInfo;
        private ImageView _imgCutomerClientList;
        private ImageView _imgCutomerSettings;
        private bool _singlePane;
        private LinearLayout _tabCustomerInfo;
        private LinearLayout _tabCustomerClientList;
        private LinearLayout _tabCustomerSettings;
        private TextView _txtCustomerInfo;
        private TextView _txtCustomerClientList;
        private TextView _txtCustomerSettings;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.FragmentCustomerTab, container, false);
            // Cached pane mode, returned by IsSinglePane.
            _singlePane = MFApplication.AppInstance.SinglePane;
            Initialize(view);
            return view;
        }

        public override void OnAttach(Android.App.Activity activity)
        {
            base.OnAttach(activity);
            _attached = true;
        }

        private void Initialize(View view)
        {
            FindViewReferences(view);
            SetStyles();
            RegisterEventsToView();
            // Adapter setup comes after RegisterEventsToView so the PageSelected handler is
            // already in place when the initial page is selected.
            Populatefragments();
        }

        private void FindViewReferences(View view)
        {
            _tabCustomerInfo = view.FindViewById<LinearLayout>(Resource.Id.tabCustomerInfo);
            _tabCustomerClientList = view.FindViewById<LinearLayout>(Resource.Id.tabCustomerClientList);
            _tabCustomerSettings = view.FindViewById<LinearLayout>(Resource.Id.tabCustomerSettings);
            _imgCutomerInfo = view.FindViewById<ImageView>(Resource.Id.imgCutomerInfo);
            _imgCutomerClientList = view.FindViewById<ImageView>(Resource.Id.imgCutomerClientList);
            _imgCutomerSettings = view.FindViewById<ImageView>(Resource.Id.imgCutomerSettings);
            _txtCustomerInfo = view.FindViewById<TextView>(Resource.Id.txtCustomerInfo);
            _txtCustomerClientList = view.FindViewById<TextView>(Resource.Id.txtCustomerClientList);
            _txtCustomerSettings = view.FindViewById<TextView>(Resource.Id.txtCustomerSettings);
            _customerViewPager = view.FindViewById<ViewPager>(Resource.Id.customerViewPager);
        }

        private void SetStyles()
        {
            _tabCustomerInfo.Clickable = true;
            _tabCustomerClientList.Clickable = true;
            _tabCustomerSettings.Clickable = true;
            _txtCustomerInfo.Typeface = FontManager.Instance.Body;
            _txtCustomerClientList.Typeface = FontManager.Instance.Body;
            _txtCustomerSettings.Typeface = FontManager.Instance.Body;
        }

        private void Populatefragments()
        {
            // A pending language change opens the settings page and clears the flag, so it applies
            // only once.
            if (MFApplication.LanguageChange)
            {
                _initialPosition = 2;
                MFApplication.LanguageChange = false;
            }

            // The child fragment manager is used because the pages are nested inside this
            // fragment.
            _adapter = new CustomerPageAdapter(ChildFragmentManager);
            _customerViewPager.Adapter = _adapter;
            // Deferred with Post so the item is set after the pager is ready. A pending
            // RestoreRefresh forces page 2 regardless of _initialPosition, and the PageSelected
            // handler clears that flag later. Passing false jumps straight to the page without
            // scrolling.
            _customerViewPager.Post(() =>
            {
                _customerViewPager.SetCurrentItem((MFApplication.RestoreRefresh) ? 2 : _initialPosition, false);
            });
        }

        /// <summary>
        /// To affect the starting page, this must run before the posted SetCurrentItem reads
        /// _initialPosition; the default selects the client list.
        /// </summary>
        public void SetFragment(int initialPosition = 1)
        {
            _initialPosition = initialPosition;
        }

        private void RegisterEventsToView()
        {
            // Reads the pager's current item and stores it in _initialPosition before swapping in
            // the companion screen for that page.
            _customerViewPager.PageSelected += delegate
            {
                var position = _customerViewPager.CurrentItem;
                _initialPosition = position;
                if (position == 0)
                {
                    // Page 0 highlights the info tab, shows MedicalInfoFragment after clearing the
                    // back stack and sets the medical background title.
                    HighlightSelectedTab(Resource.Drawable.ic_info_blue, Resource.Drawable.ic_customer_new, Resource.Drawable.ic_setting_new);
                    HighlightedSelectedTabText(true, false, false);
                    Fragment medInfo = new MedicalInfoFragment();
                    var fragMgr = new FragmentTransactionManager(Activity);
                    fragMgr.ClearBackStack();
                    fragMgr.ReplaceFragment(medInfo, null, "MedicalInfo");
                    fragMgr.CommitFragmentTransaction();
                    ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.heading_medicalBackgroundInfo), false, false);
                    // Null when page 0 has not been instantiated; the type check then fails and
                    // SetTextViewBackGroungDefault is not called.
                    var currentTabFragment = _adapter.GetCustomerTabFragment(position);
                    if (currentTabFragment is InfoFragment)
                    {
                        ((InfoFragment)currentTabFragment).SetTextViewBackGroungDefault();
                    }
                }
                else if (position == 1)
                {
                    HighlightSelectedTab(Resource.Drawable.ic_customer, Resource.Drawable.ic_info_blue_new, Resource.Drawable.ic_setting_new);
                    HighlightedSelectedTabText(false, true, false);
                    // Created without arguments, so in dual-pane mode this CustomerPhone builds
                    // the new-customer form rather than the list.
                    Fragment customersPhoneFeature = new CustomerPhone();
                    var fragMgr = new FragmentTransactionManager(Activity);
                    fragMgr.ClearBackStack();
                    fragMgr.ReplaceFragment(customersPhoneFeature, null, "Customer");
                    fragMgr.CommitFragmentTransaction();
                    ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.text_customer), -1, -1, null, null, null, false);
                    ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.text_customerClient), true, false);
                }
                else if (position == 2)
                {
                    HighlightSelectedTab(Resource.Drawable.ic_customer, Resource.Drawable.ic_customer_new, Resource.Drawable.ic_setting);
                    HighlightedSelectedTabText(false, false, true);
                    // Restore refresh: the info screen replaces the current fragment with both
                    // storage arguments set to Others. The backup-restore screen is then added in
                    // a second transaction pushed on the back stack, so Back returns to the info
                    // screen. The flag is cleared so later visits to this page show the language
                    // screen.
                    if (MFApplication.RestoreRefresh)
                    {
                        Fragment backupRestoreInfoFx = new BackupRestoreInfoFragment();
                        Fragment backupRestoreFx = new BackupRestoreFragment();
                        var fragMgr = new FragmentTransactionManager(Activity);
                        fragMgr.ClearBackStack();
                        var bundle = new Bundle();
                        bundle.PutInt("StorageName", (int)ApplicationLayer.BackupRestore.Storage.Others);
                        bundle.PutInt("StorageType", (int)ApplicationLayer.BackupRestore.StorageAction.Others);
                        fragMgr.ReplaceFragment(backupRestoreInfoFx, bundle, InfoDetailEnum.BackupRestoreInfo.ToString());
                        fragMgr.CommitFragmentTransaction();

                        var transaction = new FragmentTransactionManager(Activity);
                        transaction.AddFragment(backupRestoreFx, null, InfoDetailEnum.BackupRestore.ToString());
                        transaction.AddToFragmentBackStack(InfoDetailEnum.BackupRestore.ToString());
                        transaction.CommitFragmentTransaction();
                        MFApplication.RestoreRefresh = false;
                    }
                    else
                    {
                        // Normal settings path: language screen and language title, then
                        // SetTextViewBackGroungDefault on the settings page if that page has been
                        // instantiated.
                        Fragment langFrag = new LanguageFragment();
                        var fragMgr = new FragmentTransactionManager(Activity);
                        fragMgr.ClearBackStack();
                        fragMgr.ReplaceFragment(langFrag, null, "Language");
                        fragMgr.CommitFragmentTransaction();
                        ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.title_language), false, false);
                        var currentTabFragment = _adapter.GetCustomerTabFragment(position);
                        if (currentTabFragment is SettingsFragment)
                        {
                            ((SettingsFragment)currentTabFragment).SetTextViewBackGroungDefault();
                        }
                    }
                }
            };

            // Tab taps update the highlight immediately and jump to the page without animation;
            // when the page changes, the PageSelected handler swaps the companion screen.
            _tabCustomerInfo.Click += delegate
            {
                HighlightSelectedTab(Resource.Drawable.ic_info_blue, Resource.Drawable.ic_customer_new, Resource.Drawable.ic_setting_new);
                HighlightedSelectedTabText(true, false, false);
                _customerViewPager.SetCurrentItem(0, false);
            };
            _tabCustomerClientList.Click += delegate
            {
                HighlightSelectedTab(Resource.Drawable.ic_customer, Resource.Drawable.ic_info_blue_new, Resource.Drawable.ic_setting_new);
                HighlightedSelectedTabText(false, true, false);
                _customerViewPager.SetCurrentItem(1, false);
            };
            _tabCustomerSettings.Click += delegate
            {
                HighlightSelectedTab(Resource.Drawable.ic_customer, Resource.Drawable.ic_customer_new, Resource.Drawable.ic_setting);
                HighlightedSelectedTabText(false, false, true);
                _customerViewPager.SetCurrentItem(2, false);
            };
        }

        /// <summary>
        /// Sets all three tab icons at once; callers pass the active drawable for the selected tab
        /// and the inactive drawables for the others.
        /// </summary>
        private void HighlightSelectedTab(int infoTab, int clientListTab, int settingsTab)
        {
            _imgCutomerInfo.SetImageResource(infoTab);
            _imgCutomerClientList.SetImageResource(clientListTab);
            _imgCutomerSettings.SetImageResource(settingsTab);
        }

        /// <summary>
        /// Only the first true flag takes effect: that label gets the dark blue hint color and the
        /// other two get the plain hint color. The method returns early when detached because
        /// resolving colors needs Activity.
        /// </summary>
        private void HighlightedSelectedTabText(bool infoText, bool clientListText, bool settingsText)
        {
            if (!_attached)
            {
                return;
            }

            if (infoText)
            {
                _txtCustomerInfo.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.colorHintPrimaryDarkBlue)));
                _txtCustomerClientList.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.colorHintText)));
                _txtCustomerSettings.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.colorHintText)));
            }
            else if (clientListText)
            {
                _txtCustomerClientList.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.colorHintPrimaryDarkBlue)));
                _txtCustomerInfo.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.colorHintText)));
                _txtCustomerSettings.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.colorHintText)));
            }
            else if (settingsText)
            {
                _txtCustomerSettings.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.colorHintPrimaryDarkBlue)));
                _txtCustomerClientList.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.colorHintText)));
                _txtCustomerInfo.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.colorHintText)));
            }
        }

        /// <summary>
        /// Dual-pane refresh: reloads the list on the live client page, but only when the adapter
        /// exists and page 1 has been instantiated as a CustomerPhone.
        /// </summary>
        internal void ClearAndSetDefaultsDualPane()
        {
            if (_adapter != null)
            {
                var customerClient = _adapter.GetCustomerTabFragment(1);
                if (customerClient is CustomerPhone)
                {
                    ((CustomerPhone)customerClient).RefreshCustomerList();
                }
            }
        }

        public bool IsSinglePane()
        {
            return _singlePane;
        }

        /// <summary>
        /// Delegates to SetButtonWidth on a new SetViewStyle created for the current Activity.
        /// </summary>
        public void SetButtonSizeForTab(TextView textView)
        {
            var setViewStyle = new SetViewStyle(Activity);
            setViewStyle.SetButtonWidth(textView);
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _attached = false;
        }
    }
}
