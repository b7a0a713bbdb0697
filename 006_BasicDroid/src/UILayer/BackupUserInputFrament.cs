/*
 * Collects a backup file name and a password entered twice for the storage target the caller
 * picked. Before returning, it checks whether a backup with that name already exists. OnCreateView
 * resolves the local, Google Drive and Dropbox handlers, reads the "StorageName" argument while
 * setting up the action bar, and then wires the views. The action bar's right button runs Validate
 * and then CheckIfBackupExists, which shows an overlay and asks the matching handler. The result
 * is a network alert, an overwrite confirmation, or Navigate, which hands the password and file
 * name back through the activity's SettingsPop.
 */
using System;
using System.Net.Http;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Basic.Droid.ApplicationLayer.BackupRestore;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.UILayer.Views;
using Org.Json;
using System.Globalization;
using System.Threading.Tasks;
using Autofac;
using Foundation.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// The host activity must implement ISettingsFragmentCommunication, because OnAttach casts
    /// Activity to it and any other host throws InvalidCastException.
    /// </summary>
    public class BackupUserInputFrament : BaseFragment
    {
        private TextView _importantInfoText;
        private TextView _cautionText;
        private TextView _checkboxMessage;

        private EditText _backupFileName;
        private EditText _password;
        private EditText _passwordConfirmation;
        private CheckBox _checkbox;

        /// <summary>
        /// Copied from the application in HandleActionBar; it only chooses between the two action
        /// bar setups.
        /// </summary>
        private bool _singlePane;
        private ISettingsFragmentCommunication _dataPass;

        private RelativeLayout _overlay;
        private TextView _overlayTextview;

        /// <summary>
        /// Cast from the "StorageName" int argument. It picks the handler in CheckIfBackupExists
        /// and decides whether FindViewReferences prefills a file name. A value not handled by the
        /// switch leaves isBackupExists false, so the flow goes straight to Navigate.
        /// </summary>
        private Storage _storageName;
        private CloudHandler _cloudHandler;
        private LocalHandler _localHandler;
        private DropboxHandler _dropboxHandler;

        /// <summary>
        /// Resolves the container objects.
        /// </summary>
        private void ResolveContainerObjects()
        {
            // The handlers are resolved inside a scope that the using block disposes immediately,
            // but the fields keep the resolved references for the fragment's lifetime.
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _cloudHandler = scope.Resolve<CloudHandler>();
                _localHandler = scope.Resolve<LocalHandler>();
                _dropboxHandler = scope.Resolve<DropboxHandler>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle bundle)
        {
            View view = inflater.Inflate(Resource.Layout.fragmentBackupUserInput, container, false);
            ResolveContainerObjects();
            // HandleActionBar must run before Initialize, because it sets _storageName and
            // FindViewReferences reads it to decide on the Dropbox default name.
            HandleActionBar();
            Initialize(view);
            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // Stored once on attach and used later by Navigate and the back button to talk to the
            // activity.
            _dataPass = (ISettingsFragmentCommunication)Activity;
        }

        /// <summary>
        /// Handles the action bar.
        /// </summary>
        public void HandleActionBar()
        {
            _singlePane = MFApplication.AppInstance.SinglePane;
            _storageName = (Storage)Arguments.GetInt("StorageName");
            // Both branches set the same title, back icon and OK label. Single pane also shows the
            // bar and passes false as the fourth argument, where dual pane passes true.
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.Settings), Resource.Drawable.icon_arrow_Back, GetString(Resource.String.ButtonOk), false, false);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.Settings), Resource.Drawable.icon_arrow_Back, GetString(Resource.String.ButtonOk), true, false);
            }
        }

        /// <summary>
        /// Handles the action bar events.
        /// </summary>
        /// <param name="actionBarButtonClicks">The action bar button clicks.</param>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Left and LeftDetail go back. Right and RightDetail (the OK label) validate and then
            // start the existence check. Any other value is ignored.
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                case BaseFragmentActivity.ActionBarButtonClicks.LeftDetail:
                    _dataPass.OnBackClick();
                    break;

                case BaseFragmentActivity.ActionBarButtonClicks.Right:
                case BaseFragmentActivity.ActionBarButtonClicks.RightDetail:
                    if (Validate())
                    {
                        CheckIfBackupExists();
                    }
                    break;
            }
        }

        /// <summary>
        /// Validates the entered texts.
        /// </summary>
        /// <returns><c>true</c>, if the values entered for both the fields and are matching, <c>false</c> otherwise.</returns>
        private bool Validate()
        {
            // Checks run in order (file name, password, confirmation) and stop at the first
            // failure. Only that field is cleared and given a red hint, so one error shows at a
            // time. Whitespace-only text counts as empty, so "   " fails the file name check.
            var fileName = _backupFileName.Text;
            if (string.IsNullOrEmpty(fileName?.Trim()))
            {
                _backupFileName.Text = string.Empty;
                _backupFileName.SetHintTextColor(Android.Graphics.Color.Red);
                _backupFileName.Hint = GetString(Resource.String.FileNameHint);
                return false;
            }

            var password = _password.Text;
            var passwordConfirmation = _passwordConfirmation.Text;
            if (string.IsNullOrEmpty(password?.Trim()))
            {
                _password.Text = string.Empty;
                _password.SetHintTextColor(Android.Graphics.Color.Red);
                _password.Hint = GetString(Resource.String.EnterPassword);
                return false;
            }
            // The comparison is ordinal and case-sensitive on the untrimmed text, so "abc " and
            // "abc" count as a mismatch and only the confirmation field is cleared.
            if (!password.Equals(passwordConfirmation))
            {
                _passwordConfirmation.Text = string.Empty;
                _passwordConfirmation.SetHintTextColor(Android.Graphics.Color.Red);
                _passwordConfirmation.Hint = GetString(Resource.String.PasswordMisMatch);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks if a backup already exists in the storage
        /// </summary>
        private async void CheckIfBackupExists()
        {
            // The overlay covers the form while the check runs. DismissOverlay below runs after
            // whichever storage branch finishes.
            ShowOverlay(Resources.GetString(Resource.String.Storage_Activity_progress_verify_file));

            // Any exception from the Google Drive or Dropbox check sets isTimeout, which shows the
            // network timeout alert and stops the flow without navigating.
            bool isTimeout = false;
            bool isBackupExists = false;

            string fileName = _backupFileName.Text;

            switch (_storageName)
            {
                case Storage.Local:
                    // The local check runs on a background task so the file lookup does not block
                    // the UI thread. The cloud handlers already return tasks.
                    isBackupExists = await Task.Factory.StartNew(() => _localHandler.IsBackupAlreadyExists(fileName));
                    break;

                case Storage.Googledrive:
                    try
                    {
                        isBackupExists = await _cloudHandler.IsBackupAlreadyExists(fileName);
                    }
                    catch (Exception)
                    {
                        isTimeout = true;
                    }
                    break;

                case Storage.Dropbox:
                    try
                    {
                        isBackupExists = await _dropboxHandler.IsBackupAlreadyExists(fileName);
                    }
                    catch (Exception)
                    {
                        isTimeout = true;
                    }
                    break;
            }

            DismissOverlay();

            if (isTimeout)
            {
                CommonAlertDialog.Show(Activity, Resources.GetString(Resource.String.StrNetworkError), Resources.GetString(Resource.String.NetworkTimeoutMessage));
            }
            else
            {
                if (isBackupExists)
                {
                    // ShowAlert fills the array with the dialog's buttons in label order. Index 0
                    // (OK) dismisses and proceeds to overwrite via Navigate, and index 1 (Cancel)
                    // only dismisses, leaving the user on this form.
                    var okButton = new Button[2];
                    var dialog = CommonAlertDialog.ShowAlert(Activity, "", GetString(Resource.String.BackupAlreadyExists), new string[] { GetString(Resource.String.ButtonOk), GetString(Resource.String.Cancel) }, okButton);
                    if (okButton != null)
                    {
                        if (okButton[0] != null)
                        {
                            okButton[0].Click += ((sender, args) => { dialog.Dismiss(); Navigate(); });
                        }
                        if (okButton[1] != null)
                        {
                            okButton[1].Click += ((sender, args) => { dialog.Dismiss(); });
                        }
                    }
                }
                else
                {
                    Navigate();
                }
            }
        }

        /// <summary>
        /// Navigates to the next screen.
        /// </summary>
        private void Navigate()
        {
            // The array order is password first, then file name. SettingsPop pops back to the
            // fragment tagged BackupRestore and passes this array to its ReceiveData.
            _dataPass.SettingsPop(InfoDetailEnum.BackupRestore, new string[] { _password.Text, _backupFileName.Text });
        }

        /// <summary>
        /// Initialize the fragment with the required references and settings.
        /// </summary>
        /// <param name="view">View.</param>
        private void Initialize(View view)
        {
            FindViewReferences(view);
            RegisterEventsToView();
            SetStyles();
        }

        /// <summary>
        /// Finds the view references.
        /// </summary>
        /// <param name="view">View.</param>
        private void FindViewReferences(View view)
        {
            _importantInfoText = view.FindViewById<TextView>(Resource.Id.importantInfoText);
            _cautionText = view.FindViewById<TextView>(Resource.Id.cautionText);
            _checkboxMessage = view.FindViewById<TextView>(Resource.Id.checkboxMessage);

            _backupFileName = view.FindViewById<EditText>(Resource.Id.fileName);
            _password = view.FindViewById<EditText>(Resource.Id.password);
            _passwordConfirmation = view.FindViewById<EditText>(Resource.Id.passwordConfirmation);
            _checkbox = view.FindViewById<CheckBox>(Resource.Id.checkbox);

            _overlay = view.FindViewById<RelativeLayout>(Resource.Id.overlay);
            _overlayTextview = _overlay.FindViewById<TextView>(Resource.Id.overlayTextview);

            // Only the password field is masked here. The confirmation field keeps its layout
            // input type until the checkbox is clicked.
            _password.InputType = Android.Text.InputTypes.TextVariationPassword | Android.Text.InputTypes.ClassText;

            if (Storage.Dropbox == _storageName)
            {
				// Dropbox only: the name is prefilled with a fixed prefix plus the local time as
				// day, month, year, hyphen, hours, minutes, seconds. The invariant culture keeps
				// the digits locale-independent. The user can still edit the name before
				// validation.
				_backupFileName.Text = "Fit2Go_DB_Backup_" + DateTime.Now.ToString("ddMMyyyy-HHmmss", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Registers the events to view.
        /// </summary>
        private void RegisterEventsToView()
        {
            // A checked box masks both password fields, and an unchecked box shows them as plain
            // text. InputType is replaced whole each time rather than toggled.
            _checkbox.Click += (o, e) =>
            {
                if (_checkbox.Checked)
                {
                    _password.InputType = Android.Text.InputTypes.TextVariationPassword | Android.Text.InputTypes.ClassText;
                    _passwordConfirmation.InputType = Android.Text.InputTypes.TextVariationPassword | Android.Text.InputTypes.ClassText;
                }
                else
                {
                    _password.InputType = Android.Text.InputTypes.ClassText;
                    _passwordConfirmation.InputType = Android.Text.InputTypes.ClassText;
                }
            };
        }

        /// <summary>
        /// Sets the styles required.
        /// </summary>
        private void SetStyles()
        {
            _importantInfoText.Typeface = FontManager.Instance.Body;
            _cautionText.Typeface = FontManager.Instance.Body;
            _checkboxMessage.Typeface = FontManager.Instance.Body;

            _backupFileName.Typeface = FontManager.Instance.Body;
            _password.Typeface = FontManager.Instance.Body;
            _passwordConfirmation.Typeface = FontManager.Instance.Body;
        }

        /// <summary>
        /// Dismisses the overlay.
        /// </summary>
        private void DismissOverlay()
        {
            // The view change is posted to the UI thread because Android views may only be touched
            // there, wherever the caller runs.
            Activity.RunOnUiThread(() =>
            {
                _overlay.Visibility = ViewStates.Gone;
            });
        }

        /// <summary>
        /// Shows the overlay.
        /// </summary>
        /// <param name="msg">Message to be shown.</param>
        private void ShowOverlay(string msg)
        {
            Activity.RunOnUiThread(() =>
            {
                _overlayTextview.Text = msg;
                _overlay.Visibility = ViewStates.Visible;
            });
        }
    }
}
