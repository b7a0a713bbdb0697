/*
 * Static helpers for the backup and restore screens: a one-button alert that sends the user to
 * this app's system settings page, a left-margin tweak for tablet layouts, and a modal progress
 * dialog built entirely in code. The progress dialog and its message view live in static fields,
 * so PresentProgressDialog has to run before ChangeProgressBarText or DismissProgressBarDialog,
 * and only one dialog is tracked at a time; presenting again replaces both references. The update
 * and dismiss calls do nothing when isAttached is false. Otherwise they post their work to the
 * activity's UI thread, so they can be called from background work.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.UILayer.Views;
using Exception = System.Exception;

namespace Basic.Droid.UILayer
{
    public static class BackupRestoreHelper
    {
        #region Instance Variables

        /// <summary>
        /// Shared by every caller. It is reassigned by each PresentProgressDialog and closed later
        /// by DismissProgressBarDialog.
        /// </summary>
        static Dialog _spinnerDialog;
        static TextView _textViewDialogMessage;
        #endregion

        #region Custom Dialogs

        public static void ShowCustomPermissionAlert(Activity activity)
        {
            var title = activity.Resources.GetString(Resource.String.backup_restore_permission_required);
            var message = activity.Resources.GetString(Resource.String.backup_restore_permission_setting_message);
            var ok = activity.Resources.GetString(Resource.String.ok);

            // The one-element array goes to CommonAlertDialog.ShowAlert along with one label; the
            // click handler is attached only if slot 0 comes back filled.
            var buttons = new Button[1];
            var dialog = CommonAlertDialog.ShowAlert(
                activity,
                title,
                message,
                new[] { ok },
                buttons);

            if (buttons[0] != null)
            {
                buttons[0].Click += (sender, args) => {
                    dialog.Dismiss();
                    var intent = new Intent();
                    intent.SetAction(Android.Provider.Settings.ActionApplicationDetailsSettings);
                    // A "package" URI carrying this app's package name makes the
                    // application-details settings screen open on this app's own page.
                    var uri = Uri.FromParts("package", activity.PackageName, null);
                    intent.SetData(uri);
                    // Request code 1001 is what the activity's result callback receives when the
                    // user comes back from settings.
                    activity.StartActivityForResult(intent, 1001);
                };
            }
            dialog.Show();
        }

        public static void SwitchUiForTab(Activity activity, ListView listView)
        {
            // The cast requires the list view's parent to be a LinearLayout. The params are
            // assigned back so the new left margin takes effect.
            var layoutParams = (LinearLayout.LayoutParams)listView.LayoutParameters;
            layoutParams.LeftMargin = (int)activity.Resources.GetDimension(Resource.Dimension.backup_restore_margin_tab);
            listView.LayoutParameters = layoutParams;
        }

        #endregion

        #region Progress Bar

        public static void PresentProgressDialog(string msg, Activity activity)
        {
            _spinnerDialog = new Dialog(activity);
            _spinnerDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            var relativeLayout = new RelativeLayout(activity);
            var progressBar = GetProgressBar(activity);
            relativeLayout.AddView(progressBar);
            _textViewDialogMessage = GetTextView(activity,msg, progressBar.Id);
            relativeLayout.AddView(_textViewDialogMessage);
            _spinnerDialog.SetContentView(relativeLayout);
            // Back presses and outside touches cannot close the dialog; only
            // DismissProgressBarDialog does.
            _spinnerDialog.SetCancelable(false);
            _spinnerDialog.Show();
        }
        
        static ProgressBar GetProgressBar(Activity activity)
        {
            var progressBar = new ProgressBar(activity, null, Android.Resource.Attribute.ProgressBarStyleLarge);
            var layoutParams = new RelativeLayout.LayoutParams(
                ViewGroup.LayoutParams.FillParent,
                ViewGroup.LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.CenterHorizontal);
            layoutParams.AddRule(LayoutRules.AlignParentTop);
            progressBar.LayoutParameters = layoutParams;
            // Tints the indeterminate spinner gray by applying SrcIn over its drawable.
            progressBar.IndeterminateDrawable.SetColorFilter(Color.Gray,
                PorterDuff.Mode.SrcIn);
            // Id 1 is the anchor that the text view's Below rule points at through progressBar.Id,
            // since both views share one RelativeLayout.
            progressBar.Id = 1;
            return progressBar;
        }

        static TextView GetTextView(Activity activity, string msg, int id)
        {
            var textView = new TextView(activity);
            var layoutParams = new RelativeLayout.LayoutParams(
                ViewGroup.LayoutParams.FillParent,
                ViewGroup.LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.Below, id);
            layoutParams.AddRule(LayoutRules.CenterHorizontal);
            textView.LayoutParameters = layoutParams;
            textView.Text = msg;
            // The 30px top padding puts space between the message and the spinner above it.
            textView.SetPadding(10,30,10,10);
            textView.Gravity = GravityFlags.Center;
            textView.SetTextAppearance(activity, Resource.Style.ListBody);
            textView.Typeface = FontManager.Instance.Body;
            return textView;
        }

        public static void ChangeProgressBarText(string msg, bool isAttached, Activity activity)
        {
            // When isAttached is false the message is left as it was.
            if (!isAttached)
            {
                return;
            }
            // Views may only be changed on the UI thread, so the text update is posted there.
            activity.RunOnUiThread(() =>
            {
                _textViewDialogMessage.Text = msg;
            });

        }

        public static void DismissProgressBarDialog(bool isAttached, Activity activity)
        {
            if (!isAttached)
            {
                return;
            }
            activity.RunOnUiThread(() =>
            {
                _spinnerDialog.Dismiss();
            });

        }
        #endregion
    }
}
