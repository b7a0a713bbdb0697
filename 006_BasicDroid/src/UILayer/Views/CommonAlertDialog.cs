/*
 * Builds the app's custom modal dialogs and its alert text. Each builder creates a Dialog from a
 * layout, removes the title bar and window background, and fills in the title and message, hiding
 * whichever one is null or empty. It then adds or finds buttons, blocks cancelling by back press
 * or outside tap, and shows the dialog only when the Activity is not finishing. Builders that
 * return the Dialog attach at most Cancel and OK-dismiss handlers and leave other actions to the
 * caller. A validator resolved once in the static constructor feeds
 * ShowUserSelectionValidationDialog, which joins one text per alert type from
 * GetAlertMessageForSingleError into a single message.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Droid.ApplicationLayer.Managers;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using Basic.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer;

namespace Basic.Droid.UILayer.Views
{
	public static class CommonAlertDialog
	{
        /// <summary>
        /// Resolved once for the whole process and read only by ShowUserSelectionValidationDialog.
        /// </summary>
        static Basic.Core.BusinessLayer.RecommendationEngine.UserSelectionValidator _userSelectionValidator;

		/// <summary>
		/// Runs once, before the first use of any member of this class, so even a plain Show call
		/// needs the Autofac container to be ready. If resolution throws, the runtime raises
		/// TypeInitializationException and the class stays unusable for the rest of the process.
		/// </summary>
		static CommonAlertDialog()
		{
            ResolveContainerObjects();
		}

        static void ResolveContainerObjects()
        {
            // The validator stays in the static field after this short-lived scope is disposed.
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                CommonAlertDialog._userSelectionValidator = scope.Resolve<Basic.Core.BusinessLayer.RecommendationEngine.UserSelectionValidator>();
            }
        }

        /// <summary>
        /// Shows a one-button alert and returns nothing, so the OK button added below is the only
        /// way to close it. The context must be an Activity because of the cast at the end; any
        /// other Context throws InvalidCastException.
        /// </summary>
        public static void Show(Context context, string title, string message)
        {
            var dialog = new Dialog(context);
            // Must come before SetContentView, because Android rejects window feature requests
            // once content has been set.
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.SetContentView(Resource.Layout.AlertDialog);

            Window window = dialog.Window;
            WindowManagerLayoutParams wlp = window.Attributes;

            // Sizes the window to the inflated content instead of the platform's default dialog
            // width.
            window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            window.Attributes = wlp;
            // Clears the default dialog window background, so only what the inflated layout draws
            // is visible.
            window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

            var tvTitle = dialog.FindViewById<TextView>(Resource.Id.tvTitle);
            var tvMessage = dialog.FindViewById<TextView>(Resource.Id.tvMessage);

            tvTitle.Typeface = FontManager.Instance.BodyBold;
            tvMessage.Typeface = FontManager.Instance.Body;

            // A null or empty title collapses its view with Gone so it takes no space; the message
            // follows the same rule, and so do the other builders.
            if (!string.IsNullOrEmpty(title))
            {
                tvTitle.Text = title;
            }
            else
            {
                tvTitle.Visibility = Android.Views.ViewStates.Gone;
            }

            if (!string.IsNullOrEmpty(message))
            {
                tvMessage.Text = message;
            }
            else
            {
                tvMessage.Visibility = Android.Views.ViewStates.Gone;
            }

            var llButtonContainer = dialog.FindViewById<LinearLayout>(Resource.Id.llButtonContainer);

            // Dynamically build a button
            var btnOk = new Button(context);
            // Width 0 with weight 1 lets the container share its width by weight; a single button
            // fills the whole row.
            var okLayoutParams =
                new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1);
            btnOk.LayoutParameters = okLayoutParams;
            // The text appearance sets size and style, and the colour state list applied after it
            // overrides the appearance's colour with a per-state colour.
            btnOk.SetTextAppearance(context, Resource.Style.ButtonStyleRedText);
            btnOk.SetBackgroundResource(Resource.Drawable.alert_dialog_selector_single);
            btnOk.SetTextColor(ContextCompat.GetColorStateList(context, Resource.Color.button_text_red_selector));
            btnOk.Gravity = GravityFlags.Center;
            btnOk.Typeface = FontManager.Instance.Body;
            btnOk.Text = context.Resources.GetString(Resource.String.okButton);

            // Dismissing here is the only way to close this dialog, since back press and outside
            // taps are disabled below.
            btnOk.Click += (object sender, EventArgs args) =>
            {
                dialog.Dismiss();
            };
            llButtonContainer.AddView(btnOk);

            dialog.SetCanceledOnTouchOutside(false);
            dialog.SetCancelable(false);

            // Showing a dialog on a finishing Activity can fail with a bad window token. In that
            // case the dialog is built but not shown, and because nothing is returned it is simply
            // dropped.
            if (!((Activity)context).IsFinishing)
            {
                dialog.Show();
            }
        }

        /// <summary>
        /// Adds one button per entry of buttonStrings and writes each created Button into textViews
        /// at the same index, so the caller can attach Click handlers. No handler is attached here
        /// and the dialog cannot be cancelled, so the caller must dismiss it through the returned
        /// Dialog. textViews needs at least buttonStrings.Length slots, or the assignment throws
        /// IndexOutOfRangeException. If either array is null or empty, no buttons are added.
        /// </summary>
        public static Dialog ShowAlert(Context context, string title, string message, string[] buttonStrings, Button[] textViews)
        {
            var dialog = new Dialog(context);
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.SetContentView(Resource.Layout.AlertDialog);

            Window window = dialog.Window;
            WindowManagerLayoutParams wlp = window.Attributes;

            window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            window.Attributes = wlp;
            window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

            var tvTitle = dialog.FindViewById<TextView>(Resource.Id.tvTitle);
            var tvMessage = dialog.FindViewById<TextView>(Resource.Id.tvMessage);

            tvTitle.Typeface = FontManager.Instance.BodyBold;
            tvMessage.Typeface = FontManager.Instance.Body;

            if (!string.IsNullOrEmpty(title))
            {
                tvTitle.Text = title;
            }
            else
            {
                tvTitle.Visibility = Android.Views.ViewStates.Gone;
            }

            if (!string.IsNullOrEmpty(message))
            {
                tvMessage.Text = message;

                // Two or more newline characters give three or more parts and switch the message
                // to left alignment. For example, "a\nb" splits into two parts and keeps the
                // layout's alignment, while "a\n\nb" splits into three and goes left.
                if (message.Split('\n').Length > 2)
                {
                    tvMessage.Gravity = GravityFlags.Left;
                }
            }
            else
            {
                tvMessage.Visibility = Android.Views.ViewStates.Gone;
            }

            if (textViews != null && textViews.Length != 0
                && buttonStrings != null && buttonStrings.Length != 0)
            {
                //Linear and buttons
                LinearLayout llButtonContainer = dialog.FindViewById<LinearLayout>(Resource.Id.llButtonContainer);

                for (var i = 0; i < buttonStrings.Length; i++)
                {
                    // Dynamically build a button
                    var btnOption = new Button(context);
                    btnOption.SoundEffectsEnabled = false;
                    
                    var optionLayoutParams =
                        new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1);
                    btnOption.LayoutParameters = optionLayoutParams;
                    btnOption.SetTextAppearance(context, Resource.Style.ButtonStyleRedText);
                    btnOption.SetBackgroundResource(Resource.Drawable.alert_dialog_selector_single);
                    btnOption.SetTextColor(ContextCompat.GetColorStateList(context, Resource.Color.button_text_red_selector));
                    btnOption.Gravity = GravityFlags.Center;
                    btnOption.Typeface = FontManager.Instance.Body;
                    btnOption.Text = buttonStrings[i];

                    // StateListAnimator exists from API 21. Clearing it removes the default
                    // Material press-elevation animation, so the buttons stay flat.
                    if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                    {
                        btnOption.StateListAnimator = null;
                    }
                    // Keeps the caller's text as given instead of the upper-casing Material
                    // buttons apply by default.
                    btnOption.SetAllCaps(false);

                    llButtonContainer.AddView(btnOption);
                    textViews[i] = btnOption;

                    // A 1-pixel grey divider goes between neighbouring buttons but not after the
                    // last one. Three labels give button, divider, button, divider, button, while
                    // textViews still holds only the three buttons at indexes 0 to 2.
                    if (i < buttonStrings.Length - 1)
                    {
                        var vw = new Android.Views.View(context);
                        vw.LayoutParameters = new LinearLayout.LayoutParams(1, ViewGroup.LayoutParams.MatchParent);
                        vw.SetBackgroundResource(Resource.Color.grey_light);
                        llButtonContainer.AddView(vw);
                    }
                }
            }

            dialog.SetCanceledOnTouchOutside(false);
            dialog.SetCancelable(false);

            if (!((Activity)context).IsFinishing)
            {
                dialog.Show();
            }

            return dialog;
        }

        /// <summary>
        /// Same contract as ShowAlert, including the textViews sizing and caller-owned dismissal.
        /// It uses a different layout and stacks full-width buttons vertically with no dividers.
        /// </summary>
        public static Dialog ShowAlertVerticalButtons(Context context, string title, string message, string[] buttonStrings, Button[] textViews)
        {
            var dialog = new Dialog(context);
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.SetContentView(Resource.Layout.AlertDialogVerticalButtons);

            Window window = dialog.Window;
            WindowManagerLayoutParams wlp = window.Attributes;

            window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            window.Attributes = wlp;
            window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

            var tvTitle = dialog.FindViewById<TextView>(Resource.Id.tvTitle);
            var tvMessage = dialog.FindViewById<TextView>(Resource.Id.tvMessage);

            tvTitle.Typeface = FontManager.Instance.BodyBold;
            tvMessage.Typeface = FontManager.Instance.Body;

            if (!string.IsNullOrEmpty(title))
            {
                tvTitle.Text = title;
            }
            else
            {
                tvTitle.Visibility = Android.Views.ViewStates.Gone;
            }

            if (!string.IsNullOrEmpty(message))
            {
                tvMessage.Text = message;

                if (message.Split('\n').Length > 2)
                {
                    tvMessage.Gravity = GravityFlags.Left;
                }
            }
            else
            {
                tvMessage.Visibility = Android.Views.ViewStates.Gone;
            }

            if (textViews != null && textViews.Length != 0
                && buttonStrings != null && buttonStrings.Length != 0)
            {
                //Linear and buttons
                LinearLayout llButtonContainer = dialog.FindViewById<LinearLayout>(Resource.Id.llButtonContainer);

                for (var i = 0; i < buttonStrings.Length; i++)
                {
                    // Dynamically build a button
                    var btnOption = new Button(context);
                    btnOption.SoundEffectsEnabled = false;

                    var optionLayoutParams =
                        new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    optionLayoutParams.LeftMargin = Resource.Dimension.layout_margin_xxsmall;
                    optionLayoutParams.RightMargin = Resource.Dimension.layout_margin_xxsmall;
                    optionLayoutParams.TopMargin = Resource.Dimension.layout_margin_xmicro;
                    optionLayoutParams.BottomMargin = Resource.Dimension.layout_margin_xmicro; 
                    optionLayoutParams.SetMargins(60, 10, 60, 10);

                    btnOption.LayoutParameters = optionLayoutParams;
                    btnOption.SetTextAppearance(context, Resource.Style.ButtonStyleRedText);
                    // Uses a different background drawable from ShowAlert and sets no colour state
                    // list, so the text colour comes only from the text appearance.
                    btnOption.SetBackgroundResource(Resource.Drawable.button_red_selector);
                    btnOption.Gravity = GravityFlags.Center;
                    btnOption.Typeface = FontManager.Instance.Body;
                    btnOption.Text = buttonStrings[i];

                    if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                    {
                        btnOption.StateListAnimator = null;
                    }
                    btnOption.SetAllCaps(false);

                    llButtonContainer.AddView(btnOption);
                    textViews[i] = btnOption;
                }
			}

            dialog.SetCanceledOnTouchOutside(false);
            dialog.SetCancelable(false);

            if (!((Activity)context).IsFinishing)
            {
                dialog.Show();
            }

            return dialog;
        }

        /// <summary>
        /// Two-button dialog where Cancel dismisses. The second button, tvBtnSendEmail, gets
        /// btnText and a font but no handler, so the caller must find it on the returned Dialog and
        /// wire its action, including dismissal.
        /// </summary>
        public static Dialog ShowCustomMessageDialog(Context context, string title, string message, string btnText)
        {
            var dialog = new Dialog(context);
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.SetContentView(Resource.Layout.CustomMessageDialog);

            Window window = dialog.Window;
            WindowManagerLayoutParams wlp = window.Attributes;

            window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            window.Attributes = wlp;
			window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

            var tvTitle = dialog.FindViewById<TextView>(Resource.Id.tvTitle);
            var tvMessage = dialog.FindViewById<TextView>(Resource.Id.tvMessage);

			tvTitle.Typeface = FontManager.Instance.BodyBold;
			tvMessage.Typeface = FontManager.Instance.Body;

            if (!string.IsNullOrEmpty(title))
            {
                tvTitle.Text = title;
            }
            else
            {
                tvTitle.Visibility = Android.Views.ViewStates.Gone;
            }

            if (!string.IsNullOrEmpty(message))
            {
                tvMessage.Text = message;
            }
            else
            {
                tvMessage.Visibility = Android.Views.ViewStates.Gone;
            }

			// Both buttons are TextViews taken from the layout rather than Buttons created in
			// code, unlike the alert builders above.
			var btnCancel = dialog.FindViewById<TextView>(Resource.Id.tvBtnCancel);
			var btnSendEmail = dialog.FindViewById<TextView>(Resource.Id.tvBtnSendEmail);
			btnSendEmail.Typeface = FontManager.Instance.BodyBold;
			btnSendEmail.Text = btnText;

			btnCancel.Click += (object sender, EventArgs args) =>
			{
				dialog.Dismiss();
			};

            dialog.SetCanceledOnTouchOutside(false);
            dialog.SetCancelable(false);

            if (!((Activity)context).IsFinishing)
            {
                dialog.Show();
            }

            return dialog;
        }

        /// <summary>
        /// Password prompt returned to the caller. Passing true for isRestore hides only the
        /// password heading view; every other view stays as the layout defines it.
        /// </summary>
        public static Dialog ShowCustomPasswordDialog(Context context, string title, string message, bool isRestore)
        {
            var dialog = new Dialog(context);
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.SetContentView(Resource.Layout.CustomPasswordDialog);

            Window window = dialog.Window;
            WindowManagerLayoutParams wlp = window.Attributes;

            window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            window.Attributes = wlp;
            window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

            var tvTitle = dialog.FindViewById<TextView>(Resource.Id.tvTitle);
            var tvMessage = dialog.FindViewById<TextView>(Resource.Id.tvMessage);
            var etPassword = dialog.FindViewById<EditText>(Resource.Id.etPassword);
            var cbHidePassword = dialog.FindViewById<CheckBox>(Resource.Id.cb_passwordSaveOption);
            var tvPasswordTitle = dialog.FindViewById<TextView>(Resource.Id.tvPasswordTitle);

            // Input starts masked regardless of the checkbox. After that, each checkbox click sets
            // the masking to match: checked masks the text and unchecked shows it plainly.
            etPassword.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
            // The hint comes from the application instance's resources rather than from context.
            etPassword.Hint = MFApplication.AppInstance.Resources.GetString(Resource.String.passwordEnter);

            if (isRestore)
            {
                tvPasswordTitle.Visibility = ViewStates.Gone;
            }

            cbHidePassword.Click += (o, e) =>
            {
                if (cbHidePassword.Checked)
                {
                    etPassword.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
                }
                else
                {
                    etPassword.InputType = Android.Text.InputTypes.ClassText;
                } 
            };

            tvTitle.Typeface = FontManager.Instance.BodyBold;
            tvMessage.Typeface = FontManager.Instance.Body;
			etPassword.Typeface = FontManager.Instance.Body;
			tvPasswordTitle.Typeface = FontManager.Instance.Body;
            cbHidePassword.Typeface = FontManager.Instance.Body;

			if (!string.IsNullOrEmpty(title))
			{
				tvTitle.Text = title;
			}
			else
			{
				tvTitle.Visibility = Android.Views.ViewStates.Gone;
			}

			if (!string.IsNullOrEmpty(message))
			{
				tvMessage.Text = message;
			}
			else
			{
				tvMessage.Visibility = Android.Views.ViewStates.Gone;
			}

            var btnCancel = dialog.FindViewById<TextView>(Resource.Id.tvBtnCancel);
            var btnOk = dialog.FindViewById<TextView>(Resource.Id.tvBtnOk);
            btnOk.Typeface = FontManager.Instance.BodyBold;

            btnCancel.Click += (object sender, EventArgs args) =>
            {
                dialog.Dismiss();
            };

            // OK takes the password the caller reads from the dialog's etPassword: none entered, it asks for one
            btnOk.Click += (object sender, EventArgs args) =>
            {
                // Whitespace-only input counts as empty. For example, "  " is cleared so the hint
                // reappears, now in red, and the dialog stays open.
                if (string.IsNullOrEmpty(etPassword.Text?.Trim()))
                {
                    etPassword.Text = string.Empty;
                    etPassword.SetHintTextColor(Android.Graphics.Color.Red);
                    return;
                }
                dialog.Dismiss();
            };

            dialog.SetCanceledOnTouchOutside(false);
            dialog.SetCancelable(false);

            if (!((Activity)context).IsFinishing)
            {
                dialog.Show();
            }

            return dialog;
        }

        /// <summary>
        /// Returns alert text and builds no dialog. The result is string.Empty when Validate
        /// returns null, an empty list, or only NoAlert entries.
        /// </summary>
        public static string ShowUserSelectionValidationDialog(Context context, Recommendation recommendation)
		{
			string wholeMessage = string.Empty;

            var alertTypeList = _userSelectionValidator.Validate(recommendation);

            if (alertTypeList != null && alertTypeList.Count > 0)
            {
                foreach (var tmpAlertType in alertTypeList)
                {
                    if (tmpAlertType != EnumAlertType.NoAlert)
                    {
                        if (wholeMessage == string.Empty)
                        {
                            // The bullet depends on the raw list Count, including NoAlert entries,
                            // and only affects the first message; every later one gets a bullet
                            // anyway. For example, [A, B] gives " A\n\n• B\n", while [A, B, C]
                            // gives "• A\n\n• B\n\n• C\n".
                            var dotIfMore = (alertTypeList.Count > 2) ? "•" : "";

                            wholeMessage = wholeMessage +
                                dotIfMore + " " + GetAlertMessageForSingleError(tmpAlertType) + "\n";
                        }
                        else
                        {
                            wholeMessage = wholeMessage +
                                "\n• " + GetAlertMessageForSingleError(tmpAlertType) + "\n";
                        }
                    }
                }
            }

            return wholeMessage;
		}

        /// <summary>
        /// Only the four listed alert types map to a string resource. Every other type, NoAlert
        /// included, returns an empty string, and ShowUserSelectionValidationDialog would still add
        /// its spacing and line breaks around it.
        /// </summary>
        public static string GetAlertMessageForSingleError(EnumAlertType alertType)
        {
            // -1 stands for "no mapping" and leads to the empty-string return below.
            var resourceId = -1;

            switch (alertType)
            {
                case EnumAlertType.GeneralChangeHearingInstrumentAlert:
                    resourceId = Resource.String.alert_changeHearingInstrument;
                    break;
                case EnumAlertType.GeneralMaximumOutputControl:
                    resourceId = Resource.String.alert_genericMaximumOutputControl;
                    break;
                case EnumAlertType.GeneralMPO:
                    resourceId = Resource.String.alert_genericMPO;
                    break;
                case EnumAlertType.GeneralCompressionControl:
                    resourceId = Resource.String.alert_genericCompressionControl;
                    break;               
                default:
                    break;
            }

            if (resourceId != -1)
            {
                return MFApplication.AppInstance.Resources.GetString(resourceId);
            }

            return "";
        }
	}
}
