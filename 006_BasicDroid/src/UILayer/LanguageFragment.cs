/*
 * Shows the languages the localization manager supports, marks the configured one, and switches
 * the app language when a different one is chosen. OnAttach keeps the host activity and its
 * settings callback. OnCreateView resolves the managers, sets up the action bar, inflates the
 * layout and fills the list. The managers must be resolved before Initialize, because filling the
 * list reads both of them. _previousLanguage and _selectedLanguage both start at the configured
 * language. A tap changes only the selection, and ApplyLanguage acts only when the two differ,
 * after which they match again.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Basic.Core.BusinessLayer.Analytics;
using MobileFitting.Droid;
using System;
using System.Collections.Generic;
using Basic.Droid.ApplicationLayer.Managers;
using Autofac;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Manager;

namespace Basic.Droid.UILayer
{
  public class LanguageFragment : BaseFragment
  {
    #region Private Variable(s)

    private ListView _listViewLanguages;
    /// <summary>
    /// Holds the names of the supported languages in enumeration order. A list position here is the
    /// same position the click handler receives, so the two must stay in step.
    /// </summary>
    private readonly List<string> _languagesList = new List<string>();
    /// <summary>
    /// The language picked in the list. It is not applied until ApplyLanguage runs.
    /// </summary>
    private EnumLanguage _selectedLanguage;
    /// <summary>
    /// The language last applied. ApplyLanguage compares against it and reports it as the old value
    /// when tracking a change.
    /// </summary>
    private EnumLanguage _previousLanguage;
    private TextView _txtHeadLine;
    private LinearLayout _listLayout;
    private LinearLayout _layoutLanguage;
    private ISettingsFragmentCommunication _settingsDataPass;
    private Android.App.Activity _activity;
    private IFoundationConfigurationManager _foundationConfigurationManager;
    private ILocalizationManager _localizationManager;
    #endregion

    #region Other Method(s)

    /// <summary>
    /// Fills both manager fields from the container. OnCreateView calls this first, because
    /// PopulateLanguageList and ApplyLanguage depend on these fields.
    /// </summary>
    private void ResolveContainerObjects()
    {
      using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
      {
        _foundationConfigurationManager = scope.Resolve<IFoundationConfigurationManager>();
        _localizationManager = scope.Resolve<ILocalizationManager>();
      }
    }
    #endregion


    #region Life cycle

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      ResolveContainerObjects();
      HandleActionBar();
      // Passing false for attachToRoot lets the fragment framework add the view itself, while the
      // container still supplies layout parameters.
      var view = inflater.Inflate(Resource.Layout.LanguageLayout, container, false);
      Initialize(view);
      return view;
    }

    #endregion

    #region Override Method(s)

    public override void OnAttach(Android.Content.Context context)
    {
      base.OnAttach(context);
      _activity = Activity;
      // The host activity must implement ISettingsFragmentCommunication, or this cast throws
      // InvalidCastException.
      _settingsDataPass = (ISettingsFragmentCommunication)Activity;
    }

    #endregion

    #region Method(s)

    public void HandleActionBar()

    {
      if (MFApplication.AppInstance.SinglePane)
      {
        ((BaseFragmentActivity)Activity).ShowActionBar();
        ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.GeneralLanguageHeadline), GetString(Resource.String.ActionBarBackText), GetString(Resource.String.GeneralOkBtn), false, false);
      }
      else
      {
        ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.GeneralLanguageHeadline), true, false);
      }
    }

    /// <summary>
    /// Left returns without applying anything. Right applies the selection first and then returns.
    /// Other button values are ignored.
    /// </summary>
    public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
    {
      switch (actionBarButtonClicks)
      {
        case BaseFragmentActivity.ActionBarButtonClicks.Left:
          _settingsDataPass.OnBackClick();
          break;
        case BaseFragmentActivity.ActionBarButtonClicks.Right:
          ApplyLanguage();
          _settingsDataPass.OnBackClick();
          break;
      }
    }

    void Initialize(View view)
    {
      FindViewByReferences((view));
      // The headline is always hidden here, in both pane modes.
      _txtHeadLine.Visibility = ViewStates.Gone;
      PopulateLanguageList();
      if (!MFApplication.AppInstance.SinglePane) UiManipulationsForTab();
      // Startup hosts get a cream background and customer hosts get white. Any other host keeps
      // the layout's own background.
      if (Activity is BaseInitialStartupActivity)
      {
        _layoutLanguage.SetBackgroundResource(Resource.Color.cream_Background);
      }
      else if (Activity is BaseCustomerActivity)
      {
        _layoutLanguage.SetBackgroundResource(Resource.Color.white);
      }
    }

    /// <summary>
    /// Populates Language List
    /// </summary>
    void PopulateLanguageList()
    {
      // Cleared first so that a re-created view does not add the languages a second time.
      _languagesList.Clear();
      foreach (var language in _localizationManager.SupportedLanguages)
      {
        // Each enum value is stored by name, for example a value X becomes "X", so that
        // Enum.TryParse can turn the tapped entry back into an EnumLanguage.
        _languagesList.Add(language.Value.ToString());
      }

      _previousLanguage = _foundationConfigurationManager.Language;
      _selectedLanguage = _foundationConfigurationManager.Language;
      // The current language name is passed to the adapter so that the adapter can mark it as
      // selected when the list is first shown.
      _listViewLanguages.Adapter = new LanguageListAdapter(Activity, _languagesList, _selectedLanguage.ToString(), "Language_");
      _listViewLanguages.ItemClick += (sender, e) =>
      {
        // The tapped position indexes _languagesList, and the parsed value is written straight
        // into _selectedLanguage.
        Enum.TryParse(_languagesList[e.Position], out _selectedLanguage);
        ((LanguageListAdapter)_listViewLanguages.Adapter).UpdateCurrentSelection(_selectedLanguage.ToString());
        // On phones a tap applies the language at once. On tablets the choice is held until
        // ApplyLanguage is called another way, such as through the Right action-bar button.
        if (!Resources.GetBoolean(Resource.Boolean.IsTablet))
        {
          ApplyLanguage();
        }
      };
    }

    /// <summary>
    /// UI changes for Tablet
    /// </summary>
    void UiManipulationsForTab()
    {
      // The cast requires the list container's parent to be a LinearLayout, because it reads that
      // type of layout parameters.
      var layoutParams = (LinearLayout.LayoutParams)_listLayout.LayoutParameters;
      // GetDimension returns pixels as a float. The cast truncates it, so 16.7 becomes 16.
      var margin = (int)Resources.GetDimension(Resource.Dimension.TabHelpMargin);
      layoutParams.SetMargins(margin, 0, margin, 0);
      _listLayout.LayoutParameters = layoutParams;
      if (_activity is BaseInitialStartupActivity)
      {
        _listViewLanguages.SetBackgroundResource(Resource.Drawable.rounded_tab_cream);
      }
      else
      {
        _listViewLanguages.SetBackgroundResource(Resource.Drawable.rounded_tab_shape);
      }

      // From Lollipop onward the theme-aware GetDrawable overload is used, and older versions use
      // the single-argument overload. Both branches set the same divider height.
      if ((int)Build.VERSION.SdkInt >= Build.VERSION_CODES.Lollipop)
      {
        _listViewLanguages.Divider = Resources.GetDrawable(Resource.Drawable.divider_list_tablet, null);
        _listViewLanguages.DividerHeight = (int)Resources.GetDimension(Resource.Dimension.TabRestoreDataHeight);
      }
      else
      {
        _listViewLanguages.Divider = Resources.GetDrawable(Resource.Drawable.divider_list_tablet);
        _listViewLanguages.DividerHeight = (int)Resources.GetDimension(Resource.Dimension.TabRestoreDataHeight);
      }
    }

    /// <summary>
    /// Apply the selected language
    /// </summary>
    internal void ApplyLanguage()
    {

      // When the selection equals the last applied language, nothing is updated, tracked or
      // recreated.
      if (!_selectedLanguage.Equals(_previousLanguage))
      {
        _localizationManager.UpdateLanguage(_selectedLanguage, Activity);
        // Both language codes are read before _previousLanguage is overwritten, so the tracked
        // event records the change as old to new.
        AppCenterTracker.TrackLanguageChange(_localizationManager.GetLanguageCode(_previousLanguage), _localizationManager.GetLanguageCode(_selectedLanguage));
        ((BaseCustomerActivity)Activity).OnRecreate();
        // From here on the two fields match, so applying again without a new tap does nothing.
        _previousLanguage = _selectedLanguage;
        ((BaseCustomerActivity)Activity).IsLanguageChanged = true;
      }
    }

    private void FindViewByReferences(View view)
    {
      _listLayout = (LinearLayout)view.FindViewById(Resource.Id.ListLayout);
      _listViewLanguages = (ListView)view.FindViewById(Resource.Id.listViewLanguages);
      _txtHeadLine = (TextView)view.FindViewById(Resource.Id.txtHeadLine);
      _layoutLanguage = (LinearLayout)view.FindViewById(Resource.Id.languageLayout);
    }

    #endregion
  }
}
