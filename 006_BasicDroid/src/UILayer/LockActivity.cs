/*
 * Blocking screen that shows a title and message from the foundation configuration and offers only
 * one action, closing the app. Both the close button and Back finish the activity and kill the
 * process.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Basic.Droid.ApplicationLayer.Managers;
using Android.OS;
using Autofac;
using Foundation.Core.BusinessLayer.DBManager;
using AutofacContainer =  Foundation.Core.BusinessLayer.Configuration.AutofacContainer;

namespace Basic.Droid.UILayer
{
    [Activity(Label = "LockActivity", Theme = "@android:style/Theme.Holo.Light", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation)]
    public class LockActivity : BaseActivity
    {
        Button buttonCloseApp;
        TextView textViewLockMessage;
        private IFoundationConfigurationManager _foundationConfigurationManager;
        
        /// <summary>
        /// Fetches the configuration manager, which must happen before OnCreate reads the lock
        /// title and message.
        /// </summary>
        private void ResolveContainerObjects()
        {

            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _foundationConfigurationManager = scope.Resolve<IFoundationConfigurationManager>();
            }
        }
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            ResolveContainerObjects();

            string titleMessage = _foundationConfigurationManager.MessageTitle;
            string lockMessage = _foundationConfigurationManager.MessageText;
            // A null title or message leaves the activity's default title or the layout's text in
            // place.
            if (titleMessage != null)
            {
                Title = titleMessage;
            }
            SetContentView(Resource.Layout.activity_lock);

            textViewLockMessage = FindViewById<TextView>(Resource.Id.textViewLockMessage);
            textViewLockMessage.Typeface = FontManager.Instance.Body;
            if (lockMessage!= null)
            {
                textViewLockMessage.Text = lockMessage;
            }

            buttonCloseApp = FindViewById<Button>(Resource.Id.btnCloseApp);
            buttonCloseApp.Typeface = FontManager.Instance.Body;
            buttonCloseApp.Click += (s, e) =>
            {
                CloseApp();
            };
        }

        /// <summary>
        /// Finishes the activity, then ends the whole process, so no other screen of the app stays
        /// running.
        /// </summary>
        private void CloseApp()
        {
            Finish();
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        }

        public override void OnBackPressed()
        {
            // The base Back handling runs first, and then the app is closed as with the button.
            base.OnBackPressed();
            CloseApp();
        }
    }
}
