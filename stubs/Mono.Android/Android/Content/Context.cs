// Stands in for Android (Mono.Android): Android.Content.Context and ContextWrapper. Android is a host that is not rebuilt.
using System;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
        WorldReadable = 1,
        WorldWriteable = 2,
        Append = 32768,
        MultiProcess = 4
    }

    /// <summary>What app code reaches the platform through: resources, assets, services, files, activities.</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string AudioService = "audio";
        public const string LayoutInflaterService = "layout_inflater";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string TelephonyService = "phone";
        public const string WindowService = "window";
        public const string KeyguardService = "keyguard";
        public const string AccountService = "account";

        public virtual Resources Resources => AndroidHost.Resources;

        public virtual AssetManager Assets => AndroidHost.Assets;

        public virtual PackageManager PackageManager => new PackageManager();

        public virtual string PackageName => AndroidHost.PackageName;

        public virtual Context ApplicationContext => AndroidHost.Application;

        public virtual ContentResolver ContentResolver => new ContentResolver();

        public virtual Java.IO.File FilesDir => new Java.IO.File(AndroidHost.FilesFolder);

        public virtual Java.IO.File CacheDir => Folder("cache");

        public virtual Java.IO.File GetExternalFilesDir(string type)
        {
            var folder = new Java.IO.File(System.IO.Path.Combine(AndroidHost.ExternalStorageFolder, "Android", "data", PackageName, "files", type ?? string.Empty));
            folder.Mkdirs();
            return folder;
        }

        public virtual Java.IO.File GetDir(string name, FileCreationMode mode) => Folder("app_" + name);

        public Java.IO.File GetDatabasePath(string name) => new Java.IO.File(Folder("databases"), name);

        /// <summary>The system services the app asks for; the same AudioManager for the whole app (it keeps the volumes).</summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case AudioService:
                    return AndroidHost.AudioManager;
                case LayoutInflaterService:
                    return new LayoutInflater(this);
                case ConnectivityService:
                    return new Android.Net.ConnectivityManager();
                case InputMethodService:
                    return new Android.Views.InputMethods.InputMethodManager();
                case TelephonyService:
                    return new Android.Telephony.TelephonyManager();
                case KeyguardService:
                    return new Android.App.KeyguardManager();
                default:
                    return null;
            }
        }

        public virtual string GetString(int resId) => Resources.GetString(resId);

        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

        public Java.Lang.ICharSequence GetText(int resId) => new Java.Lang.String(Resources.GetString(resId));

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);

        /// <summary>
        /// A permission not listed in AndroidHost.DeniedPermissions counts as granted in this stub,
        /// whereas Android reports any permission the app was never granted as denied.
        /// </summary>
        public virtual Permission CheckSelfPermission(string permission) =>
            AndroidHost.DeniedPermissions.Contains(permission) ? Permission.Denied : Permission.Granted;

        public virtual void StartActivity(Intent intent)
        {
            StartActivityFrom(this, intent, -1, null);
        }

        public void StartActivity(Type activityType)
        {
            StartActivity(new Intent(this, activityType));
        }

        internal static void StartActivityFrom(Context caller, Intent intent, int requestCode, object resultTarget)
        {
            if (intent.ComponentType == null)
            {
                var activityType = IntentFilters.ActivityFor(intent);
                if (activityType == null)
                {
                    AndroidHost.HandToOtherApp(intent);
                    return;
                }
                intent = new Intent(intent).SetClass(caller, activityType);
            }
            AndroidHost.StartActivity(caller, intent, requestCode, resultTarget);
        }

        private Java.IO.File Folder(string name)
        {
            var folder = new Java.IO.File(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(AndroidHost.FilesFolder), name));
            folder.Mkdirs();
            return folder;
        }

        public Android.Content.PM.ApplicationInfo ApplicationInfo => new Android.Content.PM.ApplicationInfo();

        /// <summary>Opens a file of the app's files folder for writing.</summary>
        public virtual System.IO.Stream OpenFileOutput(string name, FileCreationMode mode) =>
            new System.IO.FileStream(System.IO.Path.Combine(FilesDir.AbsolutePath, name),
                mode == FileCreationMode.Append ? System.IO.FileMode.Append : System.IO.FileMode.Create);

        private static readonly System.Collections.Generic.List<System.Tuple<BroadcastReceiver, IntentFilter, Context>> Receivers =
            new System.Collections.Generic.List<System.Tuple<BroadcastReceiver, IntentFilter, Context>>();

        private static readonly System.Collections.Generic.Dictionary<string, Intent> StickyBroadcasts = new System.Collections.Generic.Dictionary<string, Intent>();

        /// <summary>Registers the receiver app-wide; a sticky broadcast of its action already sent is delivered at once and returned.</summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            Intent sticky;
            lock (Receivers)
            {
                Receivers.Add(System.Tuple.Create(receiver, filter, this));
                sticky = System.Linq.Enumerable.FirstOrDefault(StickyBroadcasts.Values, i => filter.HasAction(i.Action));
            }
            if (sticky != null && receiver != null)
            {
                receiver.OnReceive(this, sticky);
            }
            return sticky;
        }

        /// <summary>
        /// A receiver that was never registered is silently ignored here, whereas Android throws an
        /// IllegalArgumentException for it.
        /// </summary>
        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Receivers)
            {
                Receivers.RemoveAll(r => r.Item1 == receiver);
            }
        }

        public virtual void SendBroadcast(Intent intent) => Broadcast(intent, false);

        /// <summary>Delivers a broadcast to each receiver registered for its action (a sticky one is also kept for later receivers).</summary>
        internal static void Broadcast(Intent intent, bool sticky)
        {
            System.Collections.Generic.List<System.Tuple<BroadcastReceiver, IntentFilter, Context>> told;
            lock (Receivers)
            {
                if (sticky)
                {
                    StickyBroadcasts[intent.Action] = intent;
                }
                told = Receivers.FindAll(r => r.Item1 != null && r.Item2.HasAction(intent.Action));
            }
            foreach (var each in told)
            {
                each.Item1.OnReceive(each.Item3, intent);
            }
        }
    }

    /// <summary>
    /// Unlike Android's ContextWrapper, this stub does not forward calls to BaseContext; every
    /// member runs the Context bodies above.
    /// </summary>
    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        public ContextWrapper(Context baseContext)
        {
            BaseContext = baseContext;
        }

        public Context BaseContext { get; }
    }

    public class ContentResolver : Java.Lang.Object
    {
        private static readonly System.Collections.Generic.List<System.Tuple<Android.Net.Uri, bool, Android.Database.ContentObserver>> Observers =
            new System.Collections.Generic.List<System.Tuple<Android.Net.Uri, bool, Android.Database.ContentObserver>>();

        public void RegisterContentObserver(Android.Net.Uri uri, bool notifyForDescendants, Android.Database.ContentObserver observer)
        {
            lock (Observers)
            {
                Observers.Add(System.Tuple.Create(uri, notifyForDescendants, observer));
            }
        }

        public void UnregisterContentObserver(Android.Database.ContentObserver observer)
        {
            lock (Observers)
            {
                Observers.RemoveAll(o => o.Item3 == observer);
            }
        }

        /// <summary>Tells the observers of the uri (and, where they asked for it, of its parents) that it changed.</summary>
        public void NotifyChange(Android.Net.Uri uri, Android.Database.ContentObserver observer)
        {
            System.Collections.Generic.List<Android.Database.ContentObserver> told;
            lock (Observers)
            {
                told = Observers.FindAll(o => o.Item1.ToString() == uri.ToString()
                                              || (o.Item2 && uri.ToString().StartsWith(o.Item1.ToString() + "/")))
                                .ConvertAll(o => o.Item3);
            }
            foreach (var each in told)
            {
                each.OnChange(each == observer);
            }
        }
    }
}
