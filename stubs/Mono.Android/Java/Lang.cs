// Stands in for Android (Mono.Android): java.lang as Xamarin binds it. Android is a host that is not rebuilt.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>The root of every bound Java type; here it can also box a .NET value (Tag, JSON values).</summary>
    public class Object : IDisposable, IJavaObject
    {
        private readonly object _value;

        public Object()
        {
        }

        /// <summary>
        /// The transfer argument is ignored, so no JNI reference is taken or released.
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        private Object(object value)
        {
            _value = value;
        }

        public IntPtr Handle { get; private set; }

        /// <summary>The .NET value this object boxes (null for ordinary objects).</summary>
        public object Value => _value;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The body is empty, so disposing releases no Java reference, unlike the bound class.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// An incompatible type gives null here, where Xamarin's JavaCast throws
        /// InvalidCastException.
        /// </summary>
        public T JavaCast<T>() where T : class
        {
            return this as T;
        }

        public override string ToString()
        {
            return _value != null ? Convert.ToString(_value, System.Globalization.CultureInfo.InvariantCulture) : base.ToString();
        }

        public override bool Equals(object obj)
        {
            if (_value != null && obj is Object other)
            {
                return _value.Equals(other._value);
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return _value != null ? _value.GetHashCode() : base.GetHashCode();
        }

        internal static Object Box(object value)
        {
            return value == null ? null : value as Object ?? new Object(value);
        }

        public static implicit operator Object(bool value) => new Object(value);
        public static implicit operator Object(int value) => new Object(value);
        public static implicit operator Object(long value) => new Object(value);
        public static implicit operator Object(float value) => new Object(value);
        public static implicit operator Object(double value) => new Object(value);
        public static implicit operator Object(string value) => value == null ? null : new Object(value);

        public static explicit operator int(Object value) => Convert.ToInt32(value._value);
        public static explicit operator long(Object value) => Convert.ToInt64(value._value);
        public static explicit operator bool(Object value) => Convert.ToBoolean(value._value);
        public static explicit operator double(Object value) => Convert.ToDouble(value._value);
        public static explicit operator string(Object value) => value?.ToString();
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        private readonly Action _action;

        public Runnable(Action action)
        {
            _action = action;
        }

        public virtual void Run()
        {
            _action?.Invoke();
        }
    }

    public class Thread : Object
    {
        public static void Sleep(long milliseconds)
        {
            System.Threading.Thread.Sleep((int)milliseconds);
        }
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string _text;

        public String(string text)
        {
            _text = text;
        }

        public int Length() => _text.Length;

        public override string ToString() => _text;
    }

    public sealed class Boolean : Object
    {
        private readonly bool _value;

        public Boolean(bool value)
        {
            _value = value;
        }

        public bool BooleanValue() => _value;

        /// <summary>
        /// bool.TryParse also trims whitespace, so " true " gives true here, while Java's
        /// parseBoolean gives false.
        /// </summary>
        public static bool ParseBoolean(string text) => bool.TryParse(text, out var value) && value;

        public override string ToString() => _value ? "true" : "false";
    }

    public static class Math
    {
        public static double Sqrt(double value) => System.Math.Sqrt(value);
        public static double Pow(double x, double y) => System.Math.Pow(x, y);
        public static double Abs(double value) => System.Math.Abs(value);
        public static int Round(float value) => (int)System.Math.Floor(value + 0.5f);
        public static long Round(double value) => (long)System.Math.Floor(value + 0.5d);
    }

    /// <summary>A character sequence (Java CharSequence); text views take and give these as TextFormatted.</summary>
    public interface ICharSequence
    {
        int Length();
        string ToString();
    }

    public class Exception : System.Exception
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }
    }
}
