// Stands in for Android (Mono.Android): the part of Android that starts an app and keeps its activities.
// Android is a host that is not rebuilt; this is what a host program (and tests) drive instead of a device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Media;
using Android.Runtime;

namespace Android.App
{
    /// <summary>
    /// The device side of the stand-in: starts the Application and the launcher activity, keeps the activity stack and
    /// the open dialogs, and says where the app's files are. Everything runs at once on the calling thread.
    /// </summary>
    public static class AndroidHost
    {
        /// <summary>Environment variable naming the folder that holds the device's storage (default: ~/.basic-android).</summary>
        public const string HomeVariable = "BASIC_ANDROID_HOME";

        private static readonly List<Activity> Stack = new List<Activity>();
        private static readonly List<Dialog> OpenDialogs = new List<Dialog>();
        private static readonly List<Intent> OtherAppIntents = new List<Intent>();
        private static readonly List<string> ShownToasts = new List<string>();
        private static Type _resourceType;
        private static Resources _resources;
        private static AssetManager _assets;
        private static AudioManager _audioManager;
        private static XElement _manifest;
        private static bool _manifestRead;

        /// <summary>Permissions the user has denied for good ("don't ask again"): not granted, and a request for one is denied.</summary>
        public static readonly HashSet<string> DeniedPermissions = new HashSet<string>();

        /// <summary>Held while UI code runs (RunOnUiThread, Post, host commands), so timer threads and the host take turns.</summary>
        public static readonly object UiLock = new object();

        /// <summary>The folder standing for the device's storage: app files and external storage lie under it.</summary>
        public static string HomeFolder
        {
            get
            {
                var home = System.Environment.GetEnvironmentVariable(HomeVariable);
                return string.IsNullOrEmpty(home)
                    ? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ".basic-android")
                    : home;
            }
        }

        /// <summary>The folder holding the app's Resources/ and Assets/ (the program's output folder unless set).</summary>
        public static string AppFolder { get; set; } = AppContext.BaseDirectory;

        /// <summary>The app's files folder (Context.FilesDir): HomeFolder/data/PACKAGE/files.</summary>
        public static string FilesFolder => Created(Path.Combine(HomeFolder, "data", PackageName, "files"));

        /// <summary>External storage (Environment.ExternalStorageDirectory): HomeFolder/sdcard.</summary>
        public static string ExternalStorageFolder => Created(Path.Combine(HomeFolder, "sdcard"));

        /// <summary>The running Application, or null before Start.</summary>
        public static Application Application { get; private set; }

        /// <summary>The app's generated Resource class; found beside the Application class unless set.</summary>
        public static Type ResourceType
        {
            get
            {
                if (_resourceType == null && Application != null)
                {
                    _resourceType = Application.GetType().Assembly.GetTypes()
                        .FirstOrDefault(t => t.Name == "Resource" && !t.IsNested && t.GetNestedTypes().Length > 0);
                }
                return _resourceType;
            }
            set
            {
                _resourceType = value;
                ResourceIdManager.Reset();
                ResourceIdManager.UpdateIdValues();
            }
        }

        /// <summary>The package name: AndroidManifest.xml's, else the Application's assembly name in lower case.</summary>
        public static string PackageName =>
            (string)Manifest?.Attribute("package")
            ?? (Application?.GetType().Assembly.GetName().Name ?? "app").ToLowerInvariant();

        /// <summary>android:versionName of AndroidManifest.xml, else the Application assembly's version.</summary>
        public static string VersionName =>
            (string)Manifest?.Attribute(XName.Get("versionName", Android.Util.AttributeSet.AndroidNamespace))
            ?? Application?.GetType().Assembly.GetName().Version?.ToString(3) ?? "1.0.0";

        /// <summary>The activities, bottom first.</summary>
        public static IReadOnlyList<Activity> Activities
        {
            get
            {
                lock (UiLock)
                {
                    return Stack.ToList();
                }
            }
        }

        /// <summary>The activity on screen, or null.</summary>
        public static Activity TopActivity
        {
            get
            {
                lock (UiLock)
                {
                    return Stack.LastOrDefault();
                }
            }
        }

        /// <summary>The dialogs shown and not yet dismissed, oldest first.</summary>
        public static IReadOnlyList<Dialog> Dialogs
        {
            get
            {
                lock (UiLock)
                {
                    return OpenDialogs.ToList();
                }
            }
        }

        /// <summary>Intents for other apps (browser, mail, settings...): there are none here, so they are kept to be read.</summary>
        public static IReadOnlyList<Intent> IntentsForOtherApps
        {
            get
            {
                lock (UiLock)
                {
                    return OtherAppIntents.ToList();
                }
            }
        }

        internal static Resources Resources => _resources ?? (_resources = new Resources());

        internal static AssetManager Assets => _assets ?? (_assets = new AssetManager());

        internal static AudioManager AudioManager => _audioManager ?? (_audioManager = new AudioManager());

        /// <summary>
        /// Starts the app as Android does: creates the Application class and runs its OnCreate.
        /// Forgets any app started before (activities, dialogs, resources, volumes, denied permissions).
        /// </summary>
        public static Application Start(Type applicationType)
        {
            lock (UiLock)
            {
                Stack.Clear();
                OpenDialogs.Clear();
                OtherAppIntents.Clear();
                ShownToasts.Clear();
                DeniedPermissions.Clear();
                _resourceType = null;
                _resources = null;
                _assets = null;
                _audioManager = null;
                _manifestRead = false;
                Application = (Application)Activator.CreateInstance(applicationType, true);
                // Xamarin.Android gives SpecialFolder.Personal/MyDocuments as the app's files folder; .NET reads it here
                System.Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", FilesFolder);
                ResourceIdManager.Reset();
                ResourceIdManager.UpdateIdValues();
                Application.OnCreate();
                return Application;
            }
        }

        /// <summary>Starts the launcher activity ([Activity(MainLauncher = true)] in the Application's assembly, or the one given).</summary>
        public static Activity Launch(Type activityType = null)
        {
            lock (UiLock)
            {
                if (Application == null)
                {
                    Application = new Application();
                }
                activityType = activityType ?? Application.GetType().Assembly.GetTypes()
                    .FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true && typeof(Activity).IsAssignableFrom(t));
                if (activityType == null)
                {
                    throw new ActivityNotFoundException("No activity with MainLauncher = true");
                }
                var intent = new Intent(Application, activityType);
                intent.AddFlags(ActivityFlags.NewTask);
                StartActivity(Application, intent, -1, null);
                return TopActivity;
            }
        }

        /// <summary>The back key: the top activity's OnBackPressed.</summary>
        public static void Back()
        {
            lock (UiLock)
            {
                var dialog = OpenDialogs.LastOrDefault();
                if (dialog != null)
                {
                    dialog.OnBackPressed();
                    return;
                }
                TopActivity?.OnBackPressed();
            }
        }

        #region Activity stack

        internal static void StartActivity(Context caller, Intent intent, int requestCode, object resultTarget)
        {
            lock (UiLock)
            {
                var type = intent.ComponentType ?? throw new ActivityNotFoundException("No activity for " + intent.Action);
                var below = Stack.LastOrDefault();
                if ((intent.Flags & ActivityFlags.ClearTop) != 0 && Stack.Any(a => a.GetType() == type))
                {
                    var existing = Stack.Last(a => a.GetType() == type);
                    foreach (var above in Stack.Skip(Stack.IndexOf(existing) + 1).Reverse().ToList())
                    {
                        above.Finish();
                    }
                    if ((intent.Flags & ActivityFlags.SingleTop) != 0)
                    {
                        existing.DeliverNewIntent(intent);
                        return;
                    }
                    existing.Finish();
                    below = Stack.LastOrDefault();
                }
                below?.LowerTo(Activity.StatePaused);

                var activity = (Activity)Activator.CreateInstance(type);
                activity.Intent = intent;
                activity.RequestCode = requestCode;
                activity.ResultTarget = resultTarget ?? (requestCode >= 0 ? caller : null);
                Stack.Add(activity);
                activity.RaiseTo(Activity.StateCreated);
                if (Stack.LastOrDefault() == activity && !activity.IsFinishing)
                {
                    activity.RaiseTo(Activity.StateResumed);
                }
                if (below != null && Stack.Contains(below) && Stack.LastOrDefault() != below)
                {
                    below.LowerTo(Activity.StateCreated);
                    if (below.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                    {
                        below.Finish();
                    }
                }
            }
        }

        internal static void Finish(Activity activity)
        {
            lock (UiLock)
            {
                var wasTop = Stack.LastOrDefault() == activity;
                activity.LowerTo(Activity.StatePaused);
                Stack.Remove(activity);
                if (activity.ResultTarget is Activity targetActivity && Stack.Contains(targetActivity))
                {
                    targetActivity.DeliverResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
                }
                else if (activity.ResultTarget is Android.Support.V4.App.Fragment fragment)
                {
                    fragment.DeliverResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
                }
                if (wasTop)
                {
                    Stack.LastOrDefault()?.RaiseTo(Activity.StateResumed);
                }
                activity.LowerTo(Activity.StateDestroyed);
            }
        }

        #endregion

        /// <summary>The texts of the toasts shown so far, oldest first.</summary>
        public static IReadOnlyList<string> Toasts
        {
            get
            {
                lock (UiLock)
                {
                    return ShownToasts.ToList();
                }
            }
        }

        internal static void ShowToast(string text)
        {
            lock (UiLock)
            {
                ShownToasts.Add(text);
            }
        }

        internal static void HandToOtherApp(Intent intent)
        {
            lock (UiLock)
            {
                OtherAppIntents.Add(intent);
            }
        }

        #region Dialogs

        internal static void Shown(Dialog dialog)
        {
            lock (UiLock)
            {
                if (!OpenDialogs.Contains(dialog))
                {
                    OpenDialogs.Add(dialog);
                }
            }
        }

        internal static void Dismissed(Dialog dialog)
        {
            lock (UiLock)
            {
                OpenDialogs.Remove(dialog);
            }
        }

        #endregion

        private static XElement Manifest
        {
            get
            {
                if (!_manifestRead)
                {
                    _manifestRead = true;
                    var file = new[] { "AndroidManifest.xml", Path.Combine("Properties", "AndroidManifest.xml") }
                        .Select(f => Path.Combine(AppFolder, f)).FirstOrDefault(File.Exists);
                    _manifest = file != null ? XElement.Load(file) : null;
                }
                return _manifest;
            }
        }

        private static string Created(string folder)
        {
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>android:label of AndroidManifest.xml's application, else the package name.</summary>
        public static string ApplicationLabel =>
            (string)Manifest?.Element("application")?.Attribute(XName.Get("label", Android.Util.AttributeSet.AndroidNamespace))
            ?? PackageName;
    }
}
