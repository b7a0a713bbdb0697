// Stands in for Android (Mono.Android): Android.Runtime, the Xamarin binding runtime. Android is a host that is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : System.Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Signature and connector are ignored here; Xamarin's attribute keeps them as Signature
        /// and Connector.
        /// </summary>
        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
        }

        public string Name { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public sealed class GeneratedEnumAttribute : System.Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PreserveAttribute : System.Attribute
    {
        public bool AllMembers { get; set; }
    }

    /// <summary>java.util.ArrayList as Xamarin hands it on: a plain list.</summary>
    public class JavaList : List<object>, IJavaObject
    {
        public JavaList()
        {
        }

        public JavaList(IEnumerable items) : base(ToObjects(items))
        {
        }

        /// <summary>
        /// Always zero here, unlike Xamarin's JavaList, whose handle refers to a Java ArrayList;
        /// Dispose releases nothing.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;

        public void Dispose()
        {
        }

        private static IEnumerable<object> ToObjects(IEnumerable items)
        {
            foreach (var item in items)
            {
                yield return item;
            }
        }
    }

    public class JavaList<T> : List<T>, IJavaObject
    {
        public JavaList()
        {
        }

        public JavaList(IEnumerable<T> items) : base(items)
        {
        }

        public IntPtr Handle => IntPtr.Zero;

        public void Dispose()
        {
        }
    }

    public class JavaDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IJavaObject
    {
        public IntPtr Handle => IntPtr.Zero;

        public void Dispose()
        {
        }
    }
}
