using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Basic.Droid.ApplicationLayer.Cloud;

namespace Basic.Droid
{
    /// <summary>
    /// The app's Application class: Android creates it before any activity, and its OnCreate starts the app
    /// (the bootstrapper). It holds what the screens share for the app's lifetime.
    /// </summary>
    [Application]
    public class MFApplication : Application
    {
        #region Constructor

        public MFApplication()
        {
        }

        public MFApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The running application.
        /// </summary>
        public static MFApplication AppInstance { get; private set; }

        /// <summary>
        /// The context of the activity on screen (set when one resumes); the application until then.
        /// </summary>
        public static Context ActivityContext { get; set; }

        /// <summary>
        /// Set when a backup was restored, so the customer screens show the restored data.
        /// </summary>
        public static bool RestoreRefresh { get; set; }

        /// <summary>
        /// Set when the language was changed, so the screens refresh their texts.
        /// </summary>
        public static bool LanguageChange { get; set; }

        /// <summary>
        /// True on a phone (one pane), false on a tablet (master and detail panes).
        /// </summary>
        public bool SinglePane { get; private set; }

        /// <summary>
        /// True while one of the app's fitting screens is in the foreground.
        /// </summary>
        public bool IsApplicationActive { get; set; }

        /// <summary>
        /// The single sign-on page was opened in a custom tab.
        /// </summary>
        public bool SsoChromeCustomTabStared { get; set; }

        /// <summary>
        /// The single sign-on page came back to the app.
        /// </summary>
        public bool SsoChromeCustomTabFinished { get; set; }

        /// <summary>
        /// The activity the single sign-on was started from, to return to it.
        /// </summary>
        public SsoStartActivityEnum SsoStartPoint { get; set; }

        /// <summary>
        /// The app's version name (major.minor.patch.build).
        /// </summary>
        public string AppVersion { get; private set; }

        #endregion

        #region Methods

        public override void OnCreate()
        {
            base.OnCreate();
            AppInstance = this;
            ActivityContext = this;
            SinglePane = !Resources.GetBoolean(Resource.Boolean.IsTablet);
            AppVersion = PackageManager.GetPackageInfo(PackageName, 0).VersionName;
            new ApplicationLayer.Bootstrapper.Bootstrapper().Run();
        }

        #endregion
    }
}
