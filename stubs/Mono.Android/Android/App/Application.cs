// Stands in for Android (Mono.Android): Android.App.Application. Android is a host that is not rebuilt.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    /// <summary>The app's process-wide object; AndroidHost.Start creates the app's subclass and runs OnCreate.</summary>
    public class Application : ContextWrapper
    {
        public Application()
        {
        }

        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        /// <summary>The application context (Application.Context in Xamarin).</summary>
        public static Context Context => AndroidHost.Application;

        public virtual void OnCreate()
        {
        }

        public virtual void OnTerminate()
        {
        }

        public virtual void OnLowMemory()
        {
        }
    }
}
