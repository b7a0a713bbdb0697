// Stands in for Android (Mono.Android): Android.OS (build info, storage, handlers, process).
// Android is a host that is not rebuilt: the device is a plain stand-in, API 28.
using System;
using Android.App;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Kitkat = 19,
        Lollipop = 21,
        LollipopMr1 = 22,
        M = 23,
        N = 24,
        NMr1 = 25,
        O = 26,
        OMr1 = 27,
        P = 28,
        Q = 29,
        IceCreamSandwichMr1 = 15
    }

    public static class Build
    {
        public static string Manufacturer => "Standin";
        public static string Model => "Standin Phone";
        public static string Device => "standin";
        public static string Brand => "standin";
        public static string Product => "standin";
        public static string Serial => "STANDIN0001";
        public static string Hardware => "standin";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
            public static string Release => "9";
            public static string Sdk => "28";
        }

        public static class VERSION_CODES
        {
            public const int Lollipop = 21;
        }
    }

    /// <summary>External storage: a folder under AndroidHost.HomeFolder.</summary>
    public static class Environment
    {
        public const string MediaMounted = "mounted";
        public static readonly string DirectoryDownloads = "Download";
        public static readonly string DirectoryDocuments = "Documents";
        public static readonly string DirectoryPictures = "Pictures";
        public static readonly string DirectoryMusic = "Music";

        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(AndroidHost.ExternalStorageFolder);

        public static string ExternalStorageState => MediaMounted;

        public static Java.IO.File DataDirectory => new Java.IO.File(System.IO.Path.Combine(AndroidHost.HomeFolder, "data"));

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(System.IO.Path.Combine(AndroidHost.ExternalStorageFolder, type));
        }
    }

    public class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
        public static Looper MyLooper() => MainLooper;

        public static void Prepare()
        {
        }
    }

    /// <summary>Post runs the action at once (the stand-in has one synchronous UI thread); PostDelayed runs it after the delay.</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            lock (AndroidHost.UiLock)
            {
                action();
            }
            return true;
        }

        public bool Post(Java.Lang.IRunnable runnable) => Post(runnable.Run);
        public bool PostDelayed(Action action, long delayMillis)
        {
            System.Threading.Tasks.Task.Delay((int)delayMillis).ContinueWith(task => Post(action));
            return true;
        }

        public bool PostDelayed(Java.Lang.IRunnable runnable, long delayMillis) => PostDelayed(runnable.Run, delayMillis);

        /// <summary>
        /// Does nothing here, so an action already handed to PostDelayed still runs. Android
        /// removes the pending posts of that runnable.
        /// </summary>
        public void RemoveCallbacks(Java.Lang.IRunnable runnable)
        {
        }

        public void RemoveCallbacksAndMessages(Java.Lang.Object token)
        {
        }
    }

    public static class Process
    {
        public static int MyPid() => System.Environment.ProcessId;

        /// <summary>Ending the app's own process ends the app: its activities are finished.</summary>
        public static void KillProcess(int pid)
        {
            // The pid is not checked here: any value finishes every activity of the app. Android
            // kills only the process it is given.
            foreach (var activity in AndroidHost.Activities)
            {
                activity.Finish();
            }
        }
    }

    public interface IBinder
    {
    }

    public static class SystemClock
    {
        /// <summary>
        /// Both clocks read System.Environment.TickCount64 here, so they always agree. Android's
        /// ElapsedRealtime also counts deep sleep, which UptimeMillis leaves out.
        /// </summary>
        public static long ElapsedRealtime() => System.Environment.TickCount64;
        public static long UptimeMillis() => System.Environment.TickCount64;
    }
}
