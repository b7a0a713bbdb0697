/*
 * Shows a searchable list of supported countries and stores the chosen one through the
 * configuration manager. The screen is used both in the initial startup flow and from settings.
 * OnAttach reads the "FromInitial" argument and picks the matching callback interface before
 * OnCreateView resolves services, sets up the action bar and builds the list with the selected
 * country moved to the top. Search filters into a working list that item clicks index into. In
 * single-pane mode the country is saved when Accept is pressed; in two-pane settings mode a click
 * saves at once. Leaving a country tied to the current brand opens a dialog to choose a new brand
 * first.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.UILayer.Views.Customer;
using Foundation.Core.BusinessLayer.DBManager;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FoundationCoreApp = Foundation.Core.BusinessLayer.Configuration;


namespace Basic.Droid.UILayer
{
    public class CountryFragment : BaseFragment
    {
        /// <summary>
        /// Country name currently highlighted; set by item clicks and written to configuration only
        /// through UpdateCountry.
        /// </summary>
        private string _selectedCountry;
        private ListView _listViewLanguages;
        /// <summary>
        /// Full sorted country list with the selected country moved to index 0; every search
        /// filters from this list.
        /// </summary>
        private List<string> _countryList;
        /// <summary>
        /// List currently backing the adapter, either the same instance as _countryList or a
        /// filtered copy; item click positions index into it.
        /// </summary>
        private List<string> _currentCountryList;
        private TextView _txtHeadLine;
        private IInitialStartupCommunication _initialDataPass;
        private ISettingsFragmentCommunication _settingsDataPass;
        /// <summary>
        /// True when hosted by the initial startup flow; decides which of the two callback fields
        /// is set and how Accept behaves.
        /// </summary>
        private bool _fromInitial;
        private EditText _edTxtSearch;
        private TextView _txtEmptyView;
        private bool _singlePane;
        private LinearLayout _layoutCountry;
        private RelativeLayout _listLayout;
        private LanguageListAdapter _langListAdapter;
        private Activity _context;
        private LinearLayout _searchBar;
        private SupportedCountries _supportedCountires;
        private IConfigurationManager _configurationManager;
        private IFoundationConfigurationManager _foundationConfigurationManager;
        /// <summary>
        /// Brand name picked in the dialog list, parsed back into EnumHiBrand when Save is pressed.
        /// </summary>
        private string _selectedBrand;
        private BrandUpdateAdapter _brandUpdateAdapter;
        private Foundation.Core.BusinessLayer.Bootstrapper.FoundationBootstrapperConfiguration _configuration;

        /// <summary>
        /// Services must be resolved before Initialize, because PopulateCountryList reads the
        /// supported countries and configuration managers.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _singlePane = MFApplication.AppInstance.SinglePane;

            View view = inflater.Inflate(Resource.Layout.frg_country_initial, container, false);
            ResolveContainerObjects();
            _configuration = new Foundation.Core.BusinessLayer.Bootstrapper.FoundationBootstrapperConfiguration();
            HandleActionBar();
            Initialize(view);

            return view;
        }

        /// <summary>
        /// Only one callback field is assigned and the other stays null, so every later use
        /// branches on _fromInitial first. The cast throws if the host activity lacks the
        /// interface, and Arguments must have been set by the caller.
        /// </summary>
        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            _context = activity;

            _fromInitial = Arguments.GetBoolean("FromInitial", false);

            if (_fromInitial)
            {
                _initialDataPass = (IInitialStartupCommunication)activity;
            }
            else
            {
                _settingsDataPass = (ISettingsFragmentCommunication)activity;
            }

        }

        /// <summary>
        /// Three action bar layouts: the initial flow shows only an Accept button, single-pane
        /// settings shows Back and Accept, and two-pane settings uses a shorter overload.
        /// </summary>
        public void HandleActionBar()
        {
            ((BaseFragmentActivity)Activity).ShowActionBar();

            if (_fromInitial)
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.Country_Title), -1, -1, null, Resources.GetString(Resource.String.Common_Button_Accept), null, false);
            }
            else
            {
                if (_singlePane)
                {
                    ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.Country_Title), GetString(Resource.String.Common_BackAction), GetString(Resource.String.Common_Button_Accept), false, false);
                }
                else
                {
                    ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.Country_Title), true, false);
                }
            }
        }
        /// <summary>
        /// Left returns through whichever callback is set. Right saves and moves on, but in
        /// single-pane mode CheckAndUpdateBrand returns false after opening the brand dialog, and
        /// then nothing else happens here. The dialog's Save button does the saving instead. In
        /// two-pane mode the brand check already ran when the item was clicked.
        /// </summary>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {

                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                    if (!_fromInitial)
                    {
                        _settingsDataPass.OnBackClick();
                    }
                    else
                    {
                        _initialDataPass.OnBackClick();
                    }
                    break;
                case BaseFragmentActivity.ActionBarButtonClicks.Right:
                    DismissKeyboard();
                    if (!_singlePane || CheckAndUpdateBrand())
                    {
                        // Two-pane settings mode already saved the country on item click, so only
                        // single-pane mode or the initial flow saves here.
                        if (_singlePane || _fromInitial)
                        {
                            UpdateCountry();
                        }
                        if (_fromInitial)
                        {
                            // The flow only advances from Complete_County; in any other setup
                            // state Accept leaves the user on this screen.
                            if (_configurationManager.GetSetupState() == EnumSetup.Complete_County)
                            {
                                _configurationManager.SetSetupState(EnumSetup.Termsofuse);
                                _initialDataPass.GoToNextInitialScreen(EnumInitialStartup.Legitimation, false);
                            }
                        }
                        else
                        {
                            _settingsDataPass.OnBackClick();
                        }

                    }

                    break;
            }
        }

        /// <summary>
        /// FindViewByReferences must run first, because each later step uses the view fields it
        /// fills.
        /// </summary>
        private void Initialize(View view)
        {
            FindViewByReferences(view);
            RegisterEventsToView();
            StyleViews();
            PopulateCountryList();
            if (!_singlePane)
            {
                UiManipulationsForTab();
            }

            // Background depends on the host activity type; other hosts keep the layout default.
            if (Activity is BaseInitialStartupActivity)
            {
                _layoutCountry.SetBackgroundResource(Resource.Color.BackgroundColorGrayOnboarding);
            }
            else if (Activity is BaseCustomerActivity)
            {
                _layoutCountry.SetBackgroundResource(Resource.Color.Background);
                _txtHeadLine.SetTextAppearance(Activity, Resource.Style.H7Primary);
            }
        }

        private void StyleViews()
        {
            _txtHeadLine.Typeface = FontManager.Instance.Body;
            _txtEmptyView.Typeface = FontManager.Instance.Body;
            _edTxtSearch.Typeface = FontManager.Instance.Body;
            if (_fromInitial)
            {
                _searchBar.SetBackgroundColor(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.BackgroundColorGrayOnboarding)));
            }
        }

        private void FindViewByReferences(View view)
        {
            _listLayout = view.FindViewById<RelativeLayout>(Resource.Id.frg_country_lv_languages_layout_id);
            _txtHeadLine = view.FindViewById<TextView>(Resource.Id.frg_country_txt_headline_id);
            _listViewLanguages = view.FindViewById<ListView>(Resource.Id.frg_country_lst_Country_id);
            _edTxtSearch = view.FindViewById<EditText>(Resource.Id.frg_country_EdTxt_search_id);
            _txtEmptyView = view.FindViewById<TextView>(Resource.Id.frg_country_txt_list_empty_id);
            _layoutCountry = view.FindViewById<LinearLayout>(Resource.Id.frg_country_layout);
            _searchBar = view.FindViewById<LinearLayout>(Resource.Id.frg_country_search_bar_id);
        }

        private void RegisterEventsToView()
        {
            // The clear icon is added when the text reaches exactly one character and removed when
            // it becomes empty; longer text keeps the icon as it is. Every change re-filters the
            // list.
            _edTxtSearch.AfterTextChanged += (sender, args) =>
            {
                var currentString = string.Empty;
                if (args.Editable != null)
                {
                    currentString = args.Editable.ToString();
                }
                if (string.IsNullOrEmpty(currentString))
                {
                    _edTxtSearch.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
                    _edTxtSearch.SetPadding(10, 10, 10, 10);
                }
                else if (currentString.Length == 1)
                {
                    _edTxtSearch.SetCompoundDrawablesWithIntrinsicBounds(null, null, ContextCompat.GetDrawable(_context, Android.Resource.Drawable.IcMenuCloseClearCancel), null);
                    _edTxtSearch.SetPadding(10, 0, 10, 0);
                }
                SearchInLanguageList(currentString);
            };

            // Index 2 of the compound drawables is the right-hand one. A touch released within its
            // width from the right edge clears the text, which fires AfterTextChanged and restores
            // the full list.
            _edTxtSearch.Touch += (sender, e) =>
            {
                if ((e.Event.Action == MotionEventActions.Up))
                {
                    if (_edTxtSearch.GetCompoundDrawables() != null && _edTxtSearch.GetCompoundDrawables()[2] != null)
                    {
                        if (e.Event.RawX >= (_edTxtSearch.Right - _edTxtSearch.GetCompoundDrawables()[2].Bounds.Width()))
                        {
                            _edTxtSearch.Text = string.Empty;
                            e.Handled = true;
                        }
                    }
                }

                e.Handled = false;
            };

            // Scrolling the list hides the soft keyboard so it does not cover the items.
            _listViewLanguages.ScrollStateChanged += (o, e) =>
            {
                DismissKeyboard();
            };
        }
        private void DismissKeyboard()
        {
            Android.Views.InputMethods.InputMethodManager keyboard = (Android.Views.InputMethods.InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
            keyboard.HideSoftInputFromWindow(_edTxtSearch.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
        }
        /// <summary>
        /// Two-pane only: adds horizontal margins around the list, picks a list background by host
        /// activity, and sets a custom divider and its height.
        /// </summary>
        private void UiManipulationsForTab()
        {
            LinearLayout.LayoutParams layoutParams = (LinearLayout.LayoutParams)_listLayout.LayoutParameters;
            int margin = (int)Resources.GetDimension(Resource.Dimension.activity_horizontal_margin);
            layoutParams.SetMargins(margin, 0, margin, 0);
            _listLayout.LayoutParameters = layoutParams;

            if (_context is BaseInitialStartupActivity)
            {
                _listViewLanguages.SetBackgroundResource(Resource.Drawable.ExpandableListColorBackgroundGrayOnboarding);
            }
            else
            {
                _listViewLanguages.SetBackgroundResource(Resource.Drawable.ExpandableListColorBackgroundWhite);
            }
            _listViewLanguages.Divider = ContextCompat.GetDrawable(_context, Resource.Drawable.ic_divider_shadow_initial);
            _listViewLanguages.DividerHeight = (int)Resources.GetDimension(Resource.Dimension.dim_11);
        }

        /// <summary>
        /// The selected country falls back from the saved value, to the device locale's display
        /// country, to the default country. Then SetSelectedCountryPosition may replace it with the
        /// default if the list lacks it. Example: list [A, B, C] with C selected gives position 2,
        /// and RemoveAt plus Insert yield [C, A, B]. The default country is expected to be in the
        /// list, since a position of -1 would make RemoveAt throw.
        /// </summary>
        private void PopulateCountryList()
        {
            _countryList = new List<string>();

            var brand = _foundationConfigurationManager.AppBrand;
            _countryList = _supportedCountires.SortedList(EnumApplication.Basic, brand);
            _selectedCountry = _configurationManager.GetCountry();

            if (string.IsNullOrEmpty(_selectedCountry))
            {
                _selectedCountry = Java.Util.Locale.Default.DisplayCountry;
            }

            if (string.IsNullOrEmpty(_selectedCountry))
            {
                _selectedCountry = _supportedCountires.DefaultCountry(EnumApplication.Basic);
            }

            var position = SetSelectedCountryPosition();
            _countryList.RemoveAt(position);
            _countryList.Insert(0, _selectedCountry);
            // Assigns the same list instance, not a copy, so an unfiltered view and the full list
            // are one object.
            _currentCountryList = _countryList;
            _langListAdapter = new LanguageListAdapter(Activity, _currentCountryList, _selectedCountry, "Country_");
            _listViewLanguages.Adapter = _langListAdapter;
            // The handler is registered once per view creation. Because positions index
            // _currentCountryList, a click after filtering maps to the filtered item.
            _listViewLanguages.ItemClick += (sender, e) =>
            {
                _selectedCountry = _currentCountryList.ElementAt(e.Position);
                if (!_singlePane)
                {
                    CheckAndUpdateBrand();
                }
                else
                {
                    UpdateCountrySelected(_selectedCountry);
                }
            };
        }

        /// <summary>
        /// Compares the saved country from configuration, not the previously highlighted one, with
        /// the new selection. It returns false only when a dialog was shown, either because the
        /// saved country is "Taiwan" and the brand is VIBE_TW while the selection is another
        /// country, or because the saved country is in the VIBE set and the selection is not while
        /// the brand is VIBE_WW. In those cases nothing is highlighted or saved. Every other case
        /// highlights the selection, may save it, and returns true.
        /// </summary>
        private bool CheckAndUpdateBrand()
        {
            var currentCountry = _configurationManager.GetCountry();
            if (currentCountry == "Taiwan" && _selectedCountry != "Taiwan")
            {
                if (_configurationManager.GetHiBrand() != EnumHiBrand.VIBE_TW)
                {
                    UpdateCountrySelected(_selectedCountry);
                }
                else
                {
                    ShowBrandChangePopup();
                    return false;
                }
            }
            else if ((_supportedCountires.GetVibeSupportedContries().Contains(currentCountry)) && (!_supportedCountires.GetVibeSupportedContries().Contains(_selectedCountry)))
            {
                if (_configurationManager.GetHiBrand() != EnumHiBrand.VIBE_WW)
                {
                    UpdateCountrySelected(_selectedCountry);
                }
                else
                {
                    ShowBrandChangePopup(false);
                    return false;
                }
            }
            else
            {
                UpdateCountrySelected(_selectedCountry);
            }
            return true;
        }
        /// <summary>
        /// Highlights only while the list is visible, since a search with no match leaves the list
        /// hidden with a null adapter. It saves immediately only in two-pane settings mode.
        /// </summary>
        private void UpdateCountrySelected(string selectedCountry)
        {
            if (_listViewLanguages.Visibility == ViewStates.Visible)
            {
                ((LanguageListAdapter)_listViewLanguages.Adapter).UpdateCurrentSelection(selectedCountry);
            }
            if (!_singlePane && !_fromInitial)
            {
                UpdateCountry();
            }
        }

        /// <summary>
        /// Offers the three fixed brands, plus VIBE_WW when the new country is in the VIBE set, or
        /// VIBE_TW when it is "Taiwan". The second message replaces "&lt;&gt;" with the localized
        /// country name. That name is found by reflection on a resource name built from "Country_"
        /// plus the country with spaces, '&amp;', '/', '.' and ',' removed. Example: "United
        /// States" becomes "Country_UnitedStates". A country without such a resource field makes
        /// GetField return null.
        /// </summary>
        private void ShowBrandChangePopup(bool prevCountryTaiwan = true)
        {
            List<string> supportedBrandsList = new List<string>() { EnumHiBrand.C.ToString(), EnumHiBrand.HI.ToString(), EnumHiBrand.ELROTO.ToString() };
            if (_supportedCountires.GetVibeSupportedContries().Contains(_selectedCountry))
            {
                supportedBrandsList.Add(EnumHiBrand.VIBE_WW.ToString());
            }
            else if (_selectedCountry == "Taiwan")
            {
                supportedBrandsList.Add(EnumHiBrand.VIBE_TW.ToString());
            }
            View popupView = LayoutInflater.From(_context).Inflate(Resource.Layout.dailog_brand_update, null);
            TextView txtSuccessMessage = popupView.FindViewById<TextView>(Resource.Id.dailog_brand_update_txt_globalerror_message_id);
            if (prevCountryTaiwan)
            {
                txtSuccessMessage.Text = Resources.GetString(Resource.String.Country_Update_Pop_Text1);
            }
            else
            {
                var message = Resources.GetString(Resource.String.Country_Update_Pop_Text2);
                Regex rgx = new Regex("[ &/.,]");
                string currentCountry = "Country_" + rgx.Replace(_selectedCountry, "");
                int resourceId = (int)typeof(Resource.String).GetField(currentCountry).GetValue(null);
                string country = _context.Resources.GetString(resourceId);
                message = message.Replace("<>", country);
                txtSuccessMessage.Text = message;
            }
            _brandUpdateAdapter = new BrandUpdateAdapter(_context, supportedBrandsList);
            Android.App.AlertDialog builder = new Android.App.AlertDialog.Builder(_context).Create();
            builder.SetView(popupView);
            builder.SetCanceledOnTouchOutside(false);
            var saveButton = popupView.FindViewById<Button>(Resource.Id.dailog_brand_update_btn_save_id);
            var cancelButton = popupView.FindViewById<Button>(Resource.Id.dailog_brand_update_btn_cancel_id);
            ListView brandsListView = popupView.FindViewById<ListView>(Resource.Id.frg_settings_lst_favorite_brand_id);
            saveButton.Typeface = FontManager.Instance.Body;
            cancelButton.Typeface = FontManager.Instance.Body;
            txtSuccessMessage.Typeface = FontManager.Instance.Headline;
            brandsListView.Adapter = _brandUpdateAdapter;
            brandsListView.ItemClick += (sender, e) =>
            {
                // A brand must be picked before Save is used, because Save parses _selectedBrand.
                saveButton.Enabled = true;
                _selectedBrand = supportedBrandsList[e.Position];
                ((BrandUpdateAdapter)brandsListView.Adapter).UpdateCurrentSelection(_selectedBrand);
            };
            // Cancel closes the dialog and leaves the saved country and brand unchanged.
            cancelButton.Click += (b, c) =>
            {
                builder.Dismiss();
            };

            // Save highlights and stores the country, stores the brand, then mirrors the brand
            // into the foundation layer. In single-pane settings mode it also returns to the
            // previous screen, since the Accept handler stopped when the dialog opened.
            saveButton.Click += (b, c) =>
            {
                var selectedBrand = (EnumHiBrand)Enum.Parse(typeof(EnumHiBrand), _selectedBrand);
                UpdateCountrySelected(_selectedCountry);
                UpdateCountry();
                _configurationManager.SetHiBrand(selectedBrand);
                SetFoundationAppBrand();
                builder.Dismiss();
                if (_singlePane && !_fromInitial)
                {
                    _settingsDataPass.OnBackClick();
                }
            };
            builder.Show();
        }

        /// <summary>
        /// VIBE_WW maps to VIBE; every other brand, VIBE_TW included, maps to OpenHearing. Both the
        /// static AppData value and the foundation manager are set so they agree.
        /// </summary>
        private void SetFoundationAppBrand()
        {
            if (_configurationManager.GetHiBrand() == EnumHiBrand.VIBE_WW)
            {
                FoundationCoreApp.AppData.ApplicationBrand = FoundationCoreApp.EnumBrand.VIBE;
                _foundationConfigurationManager.AppBrand = FoundationCoreApp.EnumBrand.VIBE;
            }
            else
            {
                FoundationCoreApp.AppData.ApplicationBrand = FoundationCoreApp.EnumBrand.OpenHearing;
                _foundationConfigurationManager.AppBrand = FoundationCoreApp.EnumBrand.OpenHearing;
            }
        }

        /// <summary>
        /// Empty or whitespace selections are never written, so the stored country stays as it was.
        /// </summary>
        private void UpdateCountry()
        {
            if (!string.IsNullOrWhiteSpace(_selectedCountry))
            {
                _configurationManager.SetCountry(_selectedCountry);
            }
        }

        /// <summary>
        /// Matching is case-insensitive substring search through ToLower, so "an" matches any name
        /// containing "an" or "AN". A new adapter is built on each call. An empty search restores
        /// the full list. No match hides the list and headline, shows the empty text and leaves the
        /// adapter null.
        /// </summary>
        private void SearchInLanguageList(string searchString)
        {
            if (string.IsNullOrEmpty(searchString))
            {
                if (_countryList != null && _countryList.Count > 0)
                {
                    _currentCountryList = _countryList;
                    _langListAdapter = new LanguageListAdapter(Activity, _currentCountryList, _selectedCountry, "Country_");
                    _txtEmptyView.Visibility = ViewStates.Gone;
                    _listViewLanguages.Visibility = ViewStates.Visible;
                    SetVisible();
                }
                else
                {
                    _langListAdapter = null;
                    _txtEmptyView.Text = Resources.GetString(Resource.String.File_Not_Found_Country_Text);
                    _txtEmptyView.Visibility = ViewStates.Visible;
                    _listViewLanguages.Visibility = ViewStates.Invisible;
                    SetInvisible();
                }
            }
            else
            {
                if (_countryList != null && _countryList.Count > 0)
                {
                    _edTxtSearch.SetTypeface(FontManager.Instance.Body, Android.Graphics.TypefaceStyle.Normal);

                    searchString = searchString.ToLower();

                    var searchList = _countryList.Where(u => u.ToLower().Contains(searchString));

                    // Where never returns null; Count() enumerates the filter once, and ToList
                    // enumerates it again.
                    if (searchList != null && searchList.Count() > 0)
                    {
                        _currentCountryList = searchList.ToList();
                        _langListAdapter = new LanguageListAdapter(Activity, _currentCountryList, _selectedCountry, "Country_");
                        _txtEmptyView.Visibility = ViewStates.Gone;
                        _listViewLanguages.Visibility = ViewStates.Visible;
                        SetVisible();
                    }
                    else
                    {
                        _langListAdapter = null;
                        _txtEmptyView.Text = Resources.GetString(Resource.String.File_Not_Found_Language_Text);
                        _txtEmptyView.Visibility = ViewStates.Visible;
                        _listViewLanguages.Visibility = ViewStates.Invisible;
                        SetInvisible();
                    }
                }
                else
                {
                    _txtEmptyView.Text = Resources.GetString(Resource.String.File_Not_Found_Language_Text);
                    _listViewLanguages.Visibility = ViewStates.Invisible;
                    SetInvisible();
                }

            }
            // Assigned once at the end for every branch; a null adapter empties the list.
            _listViewLanguages.Adapter = _langListAdapter;
        }

        private void SetVisible()
        {
            _txtHeadLine.Visibility = ViewStates.Visible;
        }

        private void SetInvisible()
        {
            _txtHeadLine.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Besides returning the index, this may replace _selectedCountry with the default country
        /// when the current one is not in the list.
        /// </summary>
        private int SetSelectedCountryPosition()
        {
            var position = -1;
            position = _countryList.IndexOf(_selectedCountry);
            if (position == -1)
            {
                _selectedCountry = _supportedCountires.DefaultCountry(Foundation.Core.BusinessLayer.Configuration.EnumApplication.Basic);
                position = _countryList.IndexOf(_selectedCountry);
            }

            return position;
        }

        /// <summary>
        /// The scope is disposed right after resolving, and only the resolved references are kept
        /// in fields.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var topLevelScope = FoundationCoreApp.AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _supportedCountires = topLevelScope.Resolve<SupportedCountries>();
                _configurationManager = topLevelScope.Resolve<IConfigurationManager>();
                _foundationConfigurationManager = topLevelScope.Resolve<IFoundationConfigurationManager>();
            }
        }
    }
}
