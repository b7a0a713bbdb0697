// Stands in for Android (Mono.Android): Android.Content.Intent. Android is a host that is not rebuilt.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        MultipleTask = 0x08000000,
        ClearTop = 0x04000000,
        BroughtToFront = 0x00400000,
        ClearWhenTaskReset = 0x00080000,
        NewDocument = 0x00080000,
        ReorderToFront = 0x00020000,
        NoAnimation = 0x00010000,
        ClearTask = 0x00008000,
        GrantReadUriPermission = 0x00000001,
        GrantPrefixUriPermission = 0x00000080
    }

    /// <summary>What an activity is started with: the activity class (or an action for other apps) and its extras.</summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";

        private Bundle _extras;

        public Intent()
        {
        }

        /// <summary>
        /// The context is ignored and only the activity type is stored, where Android builds a
        /// component name from the context's package and the class; SetClass below does the same.
        /// </summary>
        public Intent(Context context, Type activityType)
        {
            ComponentType = activityType;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri data)
        {
            Action = action;
            Data = data;
        }

        /// <summary>
        /// The MIME type and the categories are not copied here, while Android's copy constructor
        /// carries them over.
        /// </summary>
        public Intent(Intent other)
        {
            ComponentType = other.ComponentType;
            Action = other.Action;
            Data = other.Data;
            Flags = other.Flags;
            PutExtras(other._extras);
        }

        /// <summary>The activity class this intent starts (null for an action handed to another app).</summary>
        public Type ComponentType { get; private set; }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public List<string> Categories { get; } = new List<string>();

        public Bundle Extras => _extras == null ? null : new Bundle(_extras);

        private Bundle Bag => _extras ?? (_extras = new Bundle());

        public Intent SetClass(Context context, Type activityType)
        {
            ComponentType = activityType;
            return this;
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            // Adding a category that is already present keeps a second entry in this list, unlike
            // Android, which keeps categories in a set.
            Categories.Add(category);
            return this;
        }

        public Intent PutExtra(string name, string value) { Bag.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { Bag.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { Bag.PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Bag.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, double value) { Bag.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, float value) { Bag.PutFloat(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { Bag.PutStringArray(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { Bag.PutBundle(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { Bag.PutParcelable(name, value); return this; }
        public Intent PutStringArrayListExtra(string name, IList<string> value) { Bag.PutStringArrayList(name, value); return this; }

        public Intent PutExtras(Bundle extras)
        {
            if (extras != null)
            {
                Bag.PutAll(extras);
            }
            return this;
        }

        public bool HasExtra(string name) => _extras != null && _extras.ContainsKey(name);

        public string GetStringExtra(string name) => _extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => _extras?.GetInt(name, defaultValue) ?? defaultValue;
        public long GetLongExtra(string name, long defaultValue) => _extras?.GetLong(name, defaultValue) ?? defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => _extras?.GetBoolean(name, defaultValue) ?? defaultValue;
        public double GetDoubleExtra(string name, double defaultValue) => _extras?.GetDouble(name, defaultValue) ?? defaultValue;
        public float GetFloatExtra(string name, float defaultValue) => _extras?.GetFloat(name, defaultValue) ?? defaultValue;
        public string[] GetStringArrayExtra(string name) => _extras?.GetStringArray(name);
        public IList<string> GetStringArrayListExtra(string name) => _extras?.GetStringArrayList(name);
        public Bundle GetBundleExtra(string name) => _extras?.GetBundle(name);

        /// <summary>
        /// Returns the target intent itself, where Android wraps it in a new chooser intent whose
        /// action is android.intent.action.CHOOSER and whose extras hold the target and title; the
        /// title is ignored here.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => target;

        public override string ToString()
        {
            return "Intent { " + (ComponentType != null ? ComponentType.Name : Action + " " + Data) + " }";
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public const string ActionHeadsetPlug = "android.intent.action.HEADSET_PLUG";

        public bool HasCategory(string category) => Categories.Contains(category);
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }
}
