/*
 * Gathers the app's Android helpers behind one injected class: device, OS and app identity
 * strings, connectivity and headset checks, pressed-state drawables, language setup, and several
 * alert dialogs. Most methods reach Android services through the static MFApplication.AppInstance
 * application context rather than a passed-in context. The rate-the-app flow shares state across
 * calls: ShowRateUserDialog stores the dialog in _rateTheAppDialog, which IsRateTheAppPopUpShown
 * and RemindMeLaterMethod read later. DeviceDetection combines GetDeviceType with the
 * supported-device list and saves the result through the configuration manager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Android.Media;
using Android.Telephony;
using Android.OS;
using Android.Support.V4.App;
using Android.Net;
using Android.Content;
using Android.Text;
using Android.App;
using Android.Support.V4.Content;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Views.InputMethods;
using Basic.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Manager;
using Foundation.Core.BusinessLayer.Logger;
using AppCompatActivity = Android.Support.V7.App.AppCompatActivity;
using Android.Content.PM;
using Android.Views;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.PuretoneGainCalculator;
using Java.Security;
using Basic.Droid.UILayer.Views;
using Basic.Droid.UILayer;

namespace Basic.Droid.ApplicationLayer.Utilities
{
    public class ApplicationUtils
    {
        /// <summary>
        /// A UTC DateTime at year 1, January 1, midnight, exposed as a shared constant.
        /// </summary>
        public static readonly DateTime Jan1st0001 = new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        const string AppType = "MFApps_BASIC";
        /// <summary>
        /// Returned by GetDeviceId when no identifier can be read, and by MD5Hash when hashing
        /// throws.
        /// </summary>
        const string Unknown = "unknown";

        readonly AndroidDeviceInfo _androidDeviceInfo;
        readonly IConfigurationManager _configurationManager;
        readonly IFoundationConfigurationManager _foundationConfigurationManager;
        readonly ILocalizationManager _localizationManager;
        readonly ILogger _logger;
        readonly Passcode _passcode;
        readonly SupportedDevices _supportedDevices;

        /// <summary>
        /// Static, so all instances share these three slots; ShowRateUserDialog passes them to the
        /// dialog builder on each call and then attaches handlers to whatever buttons end up in
        /// them.
        /// </summary>
        static readonly Button[] rate_app_dialog_buttons = new Button[3];
        private IInitialStartupCommunication _dataPass;
        /// <summary>
        /// Set by ShowRateUserDialog and dismissed from the button handlers; it stays null until
        /// the dialog has been shown once.
        /// </summary>
        private Dialog _rateTheAppDialog;

        /// <summary>
        /// Only stores the injected collaborators; nothing is called until a method needs it.
        /// </summary>
        public ApplicationUtils(AndroidDeviceInfo androidDeviceInfo, ILocalizationManager localizationManager, SupportedDevices supportedDevices
            , Passcode passcode, IConfigurationManager configurationManager, IFoundationConfigurationManager foundationConfigurationManager
            , ILogger logger)
        {
            _androidDeviceInfo = androidDeviceInfo;
            _localizationManager = localizationManager;
            _supportedDevices = supportedDevices;
            _passcode = passcode;
            _configurationManager = configurationManager;
            _foundationConfigurationManager = foundationConfigurationManager;
            _logger = logger;
        }

        /// <summary>
        /// Return Android Version in format Android_#.#.#
        /// </summary>
        /// <returns>A string representation of Android version</returns>
        public string GetOsVersion()
        {
            // Build.VERSION.Release is the user-visible release string, so a device on release 9
            // gives "Android_9".
            return "Android_" + Build.VERSION.Release;
        }

        public string GetAppVersion()
        {
            string appVersion = MFApplication.AppInstance.AppVersion;
            string retVal = appVersion;
            if (string.IsNullOrEmpty(appVersion))
            {
                retVal = string.Empty;
            }
            else
            {
                if (appVersion.Contains("."))
                {
                    string[] values = appVersion.Split('.');
                    string majorRevisionFrom = values[0];
                    string minorRevisionFrom = values[1];
                    string firmwareRevisionFrom = values[2];
                    // Indexing values[3] needs at least four dot-separated parts in the version
                    // string.
                    string buildNumber = values[3];

                    retVal = majorRevisionFrom + "." + minorRevisionFrom + "." + firmwareRevisionFrom;
                }
            }
            return retVal;
        }

        public string GetAppType()
        {
            return AppType;
        }

        public string GetAppBrand()
        {
            // Converts the configured brand value to its string name.
            return _foundationConfigurationManager.AppBrand.ToString();
        }

        /// <summary>
        /// Divides by the scaled density, which includes the user's font scale, so 30 px at a
        /// scaled density of 2.0 gives 15 sp.
        /// </summary>
        public float PixelsToSp(Context context, float px)
        {
            var scaledDensity = context.Resources.DisplayMetrics.ScaledDensity;
            return px / scaledDensity;
        }

        /// <summary>
        /// True when either Bluetooth A2DP audio or a wired headset is reported on; a missing
        /// AudioManager counts as not connected.
        /// </summary>
        public bool IsHeadsetConnected()
        {
            var am = (AudioManager)MFApplication.AppInstance.ApplicationContext.GetSystemService(Context.AudioService);

            if (am != null)
            {
                if (am.BluetoothA2dpOn || am.WiredHeadsetOn)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tries the telephony device id first, then the hardware serial, and falls back to
        /// "unknown" when both are null or empty.
        /// </summary>
        public String GetDeviceId()
        {
            var manager = (TelephonyManager) MFApplication.AppInstance.GetSystemService(Context.TelephonyService);

            if (manager != null)
            {
                String deviceId = manager.DeviceId;
                if (!String.IsNullOrEmpty(deviceId))
                {
                    return deviceId;
                }
            }

            String serialId = Android.OS.Build.Serial;
            if (String.IsNullOrEmpty(serialId))
            {
                return Unknown;
            }

            return serialId;
        }

        /// <summary>
        /// Builds the name of a matching "_Pressed" drawable and looks it up by reflection on
        /// Resource.Drawable. For example, entry "btn_home" becomes "btn_home_Pressed", then "btn
        /// home Pressed", title-cased to "Btn Home Pressed", then "Btn_Home_Pressed". If no such
        /// field exists the plain drawable is returned without a state list.
        /// </summary>
        internal Drawable GetPressedDrawable(int resId)
        {
            var consumerAppContext = MFApplication.AppInstance.ApplicationContext;
            var pressedResourceName = consumerAppContext.Resources.GetResourceEntryName(resId).ToLowerInvariant() + "_Pressed";
            pressedResourceName = pressedResourceName.Replace("_", " ");
            // A fixed en-US culture keeps the title-casing the same whatever the device locale.
            var textInfo = new CultureInfo("en-US", false).TextInfo;
            pressedResourceName = textInfo.ToTitleCase(pressedResourceName);
            pressedResourceName = pressedResourceName.Replace(" ", "_");
            // -1 marks "no pressed variant found"; the field value is read as a static constant,
            // hence the null instance.
            var pressedResource = typeof(Resource.Drawable).GetField(pressedResourceName) !=  null ? (int)typeof(Resource.Drawable).GetField(pressedResourceName).GetValue(null) :  -1;
            if (pressedResource != -1)
            {
                return GetPressedDrawable(resId, pressedResource);
            }
            return ContextCompat.GetDrawable(consumerAppContext, resId);
        }

        /// <summary>
        /// Builds a state list where pressed and focused states use PressedResId and every other
        /// state uses resId. The order matters because a StateListDrawable picks the first matching
        /// entry, so the empty catch-all state has to be added last.
        /// </summary>
        internal Drawable GetPressedDrawable(int resId, int PressedResId)
        {
            var consumerAppContext = MFApplication.AppInstance.ApplicationContext;

            StateListDrawable drawable = new StateListDrawable();
#pragma warning disable CS0618 // Type or member is obsolete
            drawable.AddState(new int[] {global::Android.Resource.Attribute.StatePressed}, ContextCompat.GetDrawable(consumerAppContext, PressedResId));
            drawable.AddState(new int[] {global::Android.Resource.Attribute.StateFocused}, ContextCompat.GetDrawable(consumerAppContext, PressedResId));
            drawable.AddState(new int[] {}, ContextCompat.GetDrawable(consumerAppContext, resId)); // Normal color by default
#pragma warning restore CS0618 // Type or member is obsolete
            return drawable;
        }

		/// <summary>
		/// If a language has already been initialized, the stored language is applied to the
		/// current activity context; otherwise initialization starts from EnumLanguage.None.
		/// </summary>
		internal void SetLanguage()
		{
            if (_foundationConfigurationManager.IsLanguageInitialized)
            {
                _localizationManager.UpdateLanguage(_foundationConfigurationManager.Language, MFApplication.ActivityContext);
                return;
            }
            _localizationManager.InitLanguage(Foundation.Core.BusinessLayer.Configuration.EnumLanguage.None);
		}

        /// <summary>
        /// Returns true as soon as any network reported by the connectivity manager is in the
        /// Connected state; a missing manager or a null list counts as offline.
        /// </summary>
        public bool IsInternetConnected ()
		{
			ConnectivityManager connectivityManager = (ConnectivityManager)MFApplication.AppInstance.GetSystemService (Context.ConnectivityService);
			if (connectivityManager != null) {
				NetworkInfo[] netInfo = connectivityManager.GetAllNetworkInfo ();
				if (netInfo != null) {
					foreach (NetworkInfo ni in netInfo) {
						if (ni.GetState () == NetworkInfo.State.Connected) {
							//Connected 
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Looks up a public method by name only and invokes it with the given arguments. Returns
		/// false when no such method exists. Reflection throws AmbiguousMatchException if the name
		/// is overloaded, and wraps any exception thrown by the invoked method.
		/// </summary>
		public bool InvokeMethodByReflection (Android.Support.V4.App.Fragment instance, string methodName, params object[] parameters)
		{
			Type type = instance.GetType();
			MethodInfo methodInfo = type.GetMethod(methodName);

			if (methodInfo != null) {
				methodInfo.Invoke (instance, parameters);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Any exception from the security check is treated as "no security setup", so callers only
		/// ever get a boolean.
		/// </summary>
		public bool DetectPasscode()
		{
			bool dialogShow = false;
			try{
				dialogShow = _passcode.DoesDeviceHaveSecuritySetup (global::Android.App.Application.Context);
			}
			catch(Exception)
			{
				dialogShow = false;
			}
			return dialogShow;
		}

	
	    public bool IsPhone()
		{
            // Reads a boolean resource, so the phone/tablet decision follows the resource
            // qualifiers chosen for the running configuration.
            return MFApplication.AppInstance.ApplicationContext.Resources.GetBoolean (Resource.Boolean.isPhone);
		}


        /// <summary>
        /// The supported list depends on both platform and form factor, so the same device type can
        /// pass on a phone and fail on a tablet.
        /// </summary>
        public bool IsSupportedDevice()
        {
            string deviceType = _androidDeviceInfo.GetDeviceType();
            var supportedDeviceList = _supportedDevices.DevicesList(Foundation.Core.BusinessLayer.Configuration.EnumPlatform.Android, IsPhone());
            return supportedDeviceList.Contains(deviceType);
        }

        public string GetDeviceType()
        {
            return _androidDeviceInfo.GetDeviceType();
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the input and writes each of the 16 bytes as two lowercase hex
        /// digits, giving a 32-character string. Any exception during hashing yields "unknown"
        /// instead.
        /// </summary>
        public static string MD5Hash(String input)
        {
            // Use input string to calculate MD5 hash
            StringBuilder hash = new StringBuilder();
            try
            {
                var md5Provider = new MD5CryptoServiceProvider();
                byte[] hashBytes = md5Provider.ComputeHash( new UTF8Encoding().GetBytes(input) );
                for (var i = 0; i < hashBytes.Length; i++)
                {
                    hash.Append(hashBytes[i].ToString("x2"));
                }
            }
            catch (Exception)
            {
                hash.Append(Unknown);
            }
            return hash.ToString();
        }

        /// <summary>
        /// Checks whether any activity can handle a message/rfc822 send before filling in the
        /// extras; with no handler it shows the no-client alert instead. The
        /// ActivityNotFoundException catch covers a handler that disappears between the query and
        /// the launch.
        /// </summary>
        public void SendEmail(Context ctx, string[] emails, string subject, string body)
        {
            Intent emailIntent = new Intent(Intent.ActionSend);
            emailIntent.SetType("message/rfc822");

            //Check if emailIntent resolves properly for devices to which email clients are not configured. 
            //(Emulators don't have email client installed)
            IList<ResolveInfo> activities = ctx.PackageManager.QueryIntentActivities(emailIntent, 0);
            if (activities.Count == 0)
            {
                ShowNoEmailClientInstalledAlert(ctx);
                return;
            } 

            emailIntent.PutExtra(Intent.ExtraEmail, emails);
            emailIntent.PutExtra(Intent.ExtraSubject, subject);
            emailIntent.PutExtra(Intent.ExtraText, body);
            // NoHistory and ClearWhenTaskReset keep the mail composer out of the back stack, and
            // MultipleTask lets it open in its own task.
            emailIntent.AddFlags(ActivityFlags.NoHistory | ActivityFlags.MultipleTask | ActivityFlags.ClearWhenTaskReset);
            try
            {
                ctx.StartActivity(emailIntent);
            }
            catch (ActivityNotFoundException)
            {
                ShowNoEmailClientInstalledAlert(ctx);
            }
        }

		/// <summary>
		/// Shows a single-button alert whose OK button dismisses it and opens the system
		/// add-account settings screen.
		/// </summary>
		static void ShowNoAccountsConfiguredAlert( Context ctx )
		{
            var dialogButton = new Button[1];
            Dialog dialog = CommonAlertDialog.ShowAlert(ctx, ctx.Resources.GetString( Resource.String.Email_NoAccount ), ctx.Resources.GetString( Resource.String.Email_SetUp ), new string[] { ctx.Resources.GetString( Resource.String.System_OK ) }, dialogButton);
            // The handler is attached only if the dialog helper placed a button in slot 0.
            if (dialogButton != null && dialogButton[0] != null)
            {
                dialogButton[0].Click += (sender, args) =>
                {
                    dialog.Dismiss();
                    ctx.StartActivity(new Intent(Android.Provider.Settings.ActionAddAccountSettings));
                    return;
                };
            }
        }

		/// <summary>
		/// Shows a single-button alert whose OK button only dismisses it.
		/// </summary>
		static void ShowNoEmailClientInstalledAlert( Context ctx )
		{
            var dialogButton = new Button[1];
            Dialog dialog = CommonAlertDialog.ShowAlert(ctx, ctx.Resources.GetString(Resource.String.Email_NoClient), ctx.Resources.GetString(Resource.String.Email_PleaseSetUpGmail),new string[] { ctx.Resources.GetString(Resource.String.System_OK) }, dialogButton);
            if (dialogButton != null && dialogButton[0] != null)
            {
                dialogButton[0].Click += (sender, args) =>
                {
                    dialog.Dismiss();
                    return;
                };
            }
        }

		/// <summary>
		/// Builds a string resource key from the configured country with spaces, ampersands,
		/// slashes, dots and commas removed, so "United States" looks up "Email_UnitedStates". An
		/// empty country uses "Email_Zzzzz". GetIdentifier returns 0 for a missing key, and
		/// GetString(0) then throws Resources.NotFoundException.
		/// </summary>
		public string GetContactAddr(Context ctx)
		{
			var country =  _configurationManager.GetCountry();

			var regexChars = new Regex(@"[ &/.,]");
			country = regexChars.Replace(country, "");

			string resourceKey = string.IsNullOrEmpty(country) ? "Email_Zzzzz" : "Email_" + country;
			int resourceId = ctx.Resources.GetIdentifier(resourceKey, "string", ctx.PackageName);

			return ctx.Resources.GetString(resourceId);
		}

		/// <summary>
		/// When no app can open the URI, the exception is swallowed and nothing happens.
		/// </summary>
		public void OpenUrlInBrowser(Context ctx, String urlStr)
		{
			var uri = Android.Net.Uri.Parse(urlStr);
			var intent = new Intent(Intent.ActionView, uri);
			try
			{
				ctx.StartActivity(intent);
			}
			catch(ActivityNotFoundException) {}
		}

		/// <summary>
		/// Shows a three-button rating prompt. Button 0 marks the app as rated and opens the Play
		/// Store listing, button 1 defers with RemindMeLaterMethod, and button 2 marks it never to
		/// be rated.
		/// </summary>
		public void ShowRateUserDialog(Android.App.Activity _activity)
		{
            _rateTheAppDialog = CommonAlertDialog.ShowAlertVerticalButtons(_activity, _activity.Resources.GetString(Resource.String.RateApp_Prompt_Header), _activity.Resources.GetString(Resource.String.RateApp_Prompt_Text) + " Google Play", 
                                                                       new[] { _activity.Resources.GetString(Resource.String.RateApp_Prompt_Button1), _activity.Resources.GetString(Resource.String.RateApp_Prompt_Button2), _activity.Resources.GetString(Resource.String.RateApp_Prompt_Button3)}, rate_app_dialog_buttons
                                                                    );
            if(rate_app_dialog_buttons != null)
            {
                if(rate_app_dialog_buttons[0] != null)
                {
                    rate_app_dialog_buttons[0].Click += delegate
                    {
                        _configurationManager.SetAppRating(Core.BusinessLayer.Configuration.EnumRate.Rated);
                        _rateTheAppDialog.Dismiss();
                        try
                        {
                            // Tries the market: scheme first; if starting it throws, the catch
                            // opens the web listing for the same package instead.
                            _activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + Application.Context.PackageName)));
                        }
                        catch
                        {
                            _activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + Application.Context.PackageName)));
                        }
                    };
                }

                if(rate_app_dialog_buttons[1] != null)
                {
                    // Removing the handler before adding it keeps a single RemindMeLaterMethod
                    // subscription on this button, even when the shared static button is reused
                    // across calls.
                    rate_app_dialog_buttons[1].Click -= RemindMeLaterMethod;
                    rate_app_dialog_buttons[1].Click += RemindMeLaterMethod;
                }

                if(rate_app_dialog_buttons[2] != null)
                {
                    rate_app_dialog_buttons[2].Click += delegate
                    {
                        _configurationManager.SetAppRating(Core.BusinessLayer.Configuration.EnumRate.NeverRate);
                        _rateTheAppDialog.Dismiss();
                    };
                }
            }
        }

        /// <summary>
        /// False until the dialog has been created at least once; after that it reflects whether
        /// that dialog is still on screen.
        /// </summary>
        public bool IsRateTheAppPopUpShown()
        {
            if(_rateTheAppDialog == null)
            {
                return false;
            }

            return _rateTheAppDialog.IsShowing;
        }

        /// <summary>
        /// Besides recording RemindLater, resets the fitting counter to 0 so the count toward the
        /// next prompt starts over.
        /// </summary>
        private void RemindMeLaterMethod(object sender, EventArgs e)
        {
            _configurationManager.SetAppRating(Core.BusinessLayer.Configuration.EnumRate.RemindLater);
            _configurationManager.SetFittingCounter(0);
            _rateTheAppDialog?.Dismiss();
        }

        /// <summary>
        /// Shows a success or failure alert with one OK button. On failure inside an
        /// initial-startup activity, OK advances the startup flow: to CloudOptIn when
        /// isUpdateScenario is true, otherwise to AppInfo. On success, OK only dismisses.
        /// </summary>
        public void ShowSingleSignOnSuccessFailureDialog(Android.App.Activity activity, Boolean success, Boolean isUpdateScenario = false)
        {
            Dialog dialog;
            var dialogButton = new Button[1];
            if (success)
            {
                dialog = CommonAlertDialog.ShowAlertVerticalButtons(activity, activity.Resources.GetString(Resource.String.Success), "Logged in successfully", new[] { activity.Resources.GetString(Resource.String.System_OK) }, dialogButton);
            }
            else
            {
                dialog = CommonAlertDialog.ShowAlertVerticalButtons(activity, activity.Resources.GetString(Resource.String.Error_Any), "Log in failed", new[] { activity.Resources.GetString(Resource.String.System_OK) }, dialogButton);
            }
            if(dialogButton[0] != null)
            {
                dialogButton[0].Click += (sender, args) =>
                {
                    dialog.Dismiss();
                    if (!success && activity is BaseInitialStartupActivity)
                    {
                        // The cast assumes the activity implements IInitialStartupCommunication;
                        // the is-check only confirms it is a BaseInitialStartupActivity.
                        _dataPass = (IInitialStartupCommunication)activity;
                        if (isUpdateScenario)
                        {
                            _dataPass.GoToNextInitialScreen(EnumInitialStartup.CloudOptIn);
                        }
                        else
                        {
                            _dataPass.GoToNextInitialScreen(EnumInitialStartup.AppInfo);
                        }
                    }
                };
            }
        }

        /// <summary>
        /// OK dismisses the alert and switches lastSwitch back on, so the user cannot leave that
        /// option turned off through this dialog.
        /// </summary>
        public void HiTailoringDialog(Android.App.Activity activity, Switch lastSwitch)
        {
            var dialogButton = new Button[1];
            var dialog = CommonAlertDialog.ShowAlertVerticalButtons(activity, activity.Resources.GetString(Resource.String.HiTailoring_Header), activity.Resources.GetString(Resource.String.HiTailoring_Body), new[] { activity.Resources.GetString(Resource.String.System_OK) }, dialogButton);
            if(dialogButton[0] != null)
            {
                dialogButton[0].Click += (sender, args) =>
                    {
                        dialog.Dismiss();
                        lastSwitch.Checked = true;
                    };
            }
        }

        /// <summary>
        /// Stores the detected device type, or SupportedDevices.Other when it is not supported, as
        /// the configured device name.
        /// </summary>
        public void DeviceDetection()
        {
            string deviceType = GetDeviceType();
            if (!_supportedDevices.IsSupportedDevice(deviceType))
            {
                deviceType = SupportedDevices.Other;
            }
            _configurationManager.SetDeviceName(deviceType);
        }

        /// <summary>
        /// Does nothing when the activity is null or no view has focus, because hiding the keyboard
        /// needs the focused view's window token.
        /// </summary>
        public static void HideSoftKeyboard(Activity activity)
        {
            if (activity == null)
            {
                return;
            }

            // Check if no view has focus:
            var focusedView = activity.CurrentFocus;
            if (focusedView == null)
            {
                return;
            }
            var inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(focusedView.WindowToken, HideSoftInputFlags.None);
        }
    }
}
