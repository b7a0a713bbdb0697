/*
 * Collects a password for restoring a backup and passes it to the host activity. The file name and
 * id come from the fragment arguments. OnAttach keeps the host as the settings callback.
 * OnCreateView sets up the action bar, inflates the layout, finds the views, attaches the checkbox
 * handler and sets fonts. A Right-type button hides the keyboard and sends the password, file name
 * and file id through SettingsPop. A Left-type button only returns.
 */
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Basic.Droid.ApplicationLayer.Managers;
using MobileFitting.Droid;
using System;

namespace Basic.Droid.UILayer
{
  /// <summary>
  ///   Restore User Input Fragment
  /// </summary>
  public class RestoreUserInputFragment : BaseFragment
  {
    #region Member Variable(s)

    TextView _importantInfoText;
    TextView _checkboxMessage;
    EditText _password;
    CheckBox _checkbox;
    private bool _singlePane;
    /// <summary>
    /// The host activity, cast in OnAttach. Both the back action and the restore hand-off go
    /// through it.
    /// </summary>
    ISettingsFragmentCommunication _dataPass;
    #endregion

    #region LifeCycle

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle bundle)
    {
      HandleActionBar();
      var view = inflater.Inflate(Resource.Layout.RestoreUserInputLayout, container, false);
      Initialize(view);
      return view;
    }

    #endregion

    #region Override Method(s)

    public override void OnAttach(Android.Content.Context context)
    {
      base.OnAttach(context);
      // The host must implement ISettingsFragmentCommunication, or the cast throws
      // InvalidCastException.
      _dataPass = (ISettingsFragmentCommunication)Activity;
    }

    #endregion

    #region Other Method(s)


    /// <summary>
    /// To manage UI of menu item (Action Bar)
    /// </summary>
    public void HandleActionBar()
    {
      // The two branches differ only in whether the action bar is explicitly shown and in the
      // fourth argument, which is false for single pane and true otherwise.
      _singlePane = MFApplication.AppInstance.SinglePane;
      if (_singlePane)
      {
        ((BaseFragmentActivity)Activity).ShowActionBar();
        ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.BackupHeadline), Resource.Drawable.back_action, GetString(Resource.String.ActionBarOkText), false, false);
      }
      else
      {
        ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.BackupHeadline), Resource.Drawable.back_action, GetString(Resource.String.ActionBarOkText), true, false);
      }
    }

    /// <summary>
    /// The plain and Detail variants of each side are handled alike, so both pane layouts reach the
    /// same actions.
    /// </summary>
    public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
    {
      switch (actionBarButtonClicks)
      {
        case BaseFragmentActivity.ActionBarButtonClicks.Left:
        case BaseFragmentActivity.ActionBarButtonClicks.LeftDetail:
          _dataPass.OnBackClick();
          break;
        case BaseFragmentActivity.ActionBarButtonClicks.Right:
        case BaseFragmentActivity.ActionBarButtonClicks.RightDetail:
          // The keyboard is hidden before the restore request is handed off.
          DismissKeyboard();
          OnRestoreOperation();
          break;
      }
    }

    /// <summary>
    /// Calls Presenter to handle Restore operation
    /// </summary>
    void OnRestoreOperation()
    {
      // The receiver reads this array by position: index 0 is the password, 1 is the file name and
      // 2 is the file id.
      var data = new string[3];
      data[0] = _password.Text;
      // The fragment must be created with an arguments bundle. A missing key makes GetString
      // return null for that slot.
      data[1] = Arguments.GetString("FileName");
      data[2] = Arguments.GetString("FileId");
      _dataPass.SettingsPop(InfoDetailEnum.BackupRestore, data);
    }

    /// <summary>
    ///   To initiate Restore User Input class members
    /// </summary>
    /// <param name="view">Fragment UI</param>
    private void Initialize(View view)
    {
      FindViewReferences((view));
      RegisterEventsToView();
      SetStyles();
    }

    /// <summary>
    ///   Finds the references of controls with the object
    /// </summary>
    /// <param name="view">Fragment UI</param>
    private void FindViewReferences(View view)
    {
      _importantInfoText = (TextView)view.FindViewById(Resource.Id.txtRestoreImportant);
      _checkboxMessage = (TextView)view.FindViewById(Resource.Id.txtRestoreCheckPassword);
      _password = (EditText)view.FindViewById(Resource.Id.txtPassword);
      _checkbox = (CheckBox)view.FindViewById(Resource.Id.checkboxShowPassword);
      // The field starts masked, as a text password.
      _password.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
    }

    /// <summary>
    ///   Registers the events for various UI element
    /// </summary>
    private void RegisterEventsToView()
    {
      // Each click switches the field's input type between the password variant and plain text,
      // depending on the checkbox state after the click.
      _checkbox.Click += (o, e) =>
                         {
                           if (_checkbox.Checked)
                             _password.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
                           else
                             _password.InputType = InputTypes.ClassText;
                         };
    }

    /// <summary>
    ///   Method to set the Font Styles
    /// </summary>
    private void SetStyles()
    {
      // Only the three text controls get the body font. The checkbox keeps its default typeface.
      _importantInfoText.Typeface = FontManager.Instance.Body;
      _checkboxMessage.Typeface = FontManager.Instance.Body;
      _password.Typeface = FontManager.Instance.Body;
    }

    /// <summary>
    /// Dismiss Keyboard
    /// </summary>
    void DismissKeyboard()
    {
      // CurrentFocus is null when no view has focus, and then there is no keyboard to hide.
      var view = Activity.CurrentFocus;
      if (view != null)
      {
        var inputManager = (InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
        // The window token of the focused view tells the input method manager which window's
        // keyboard to close.
        inputManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
      }
    }

    #endregion
  }
}
