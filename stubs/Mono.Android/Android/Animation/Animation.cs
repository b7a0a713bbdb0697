// Stands in for Android (Mono.Android): Android.Animation. Nothing moves on a screen here: an animator sets the
// end value at once when started and raises its end event.
using System;
using System.Reflection;

namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object
    {
        public event EventHandler AnimationStart;
        public event EventHandler AnimationEnd;

        /// <summary>
        /// Start raises both events and applies the end value inside this one call, with no frames
        /// in between, so listeners that wait for AnimationEnd run before Start returns.
        /// </summary>
        public virtual void Start()
        {
            AnimationStart?.Invoke(this, EventArgs.Empty);
            Run();
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
        }

        internal abstract void Run();
    }

    public class ValueAnimator : Animator
    {
        public long Duration { get; private set; }

        public virtual ValueAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        internal override void Run()
        {
        }
    }

    /// <summary>Sets the target's property (e.g. "ScrollX") to the last value at once.</summary>
    public class ObjectAnimator : ValueAnimator
    {
        private readonly Java.Lang.Object _target;
        private readonly string _propertyName;
        private readonly object _endValue;

        private ObjectAnimator(Java.Lang.Object target, string propertyName, object endValue)
        {
            _target = target;
            _propertyName = propertyName;
            _endValue = endValue;
        }

        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values) =>
            new ObjectAnimator(target, propertyName, values[values.Length - 1]);

        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) =>
            new ObjectAnimator(target, propertyName, values[values.Length - 1]);

        public new ObjectAnimator SetDuration(long duration)
        {
            base.SetDuration(duration);
            return this;
        }

        /// <summary>
        /// A target without a public, writable .NET property of the capitalised name is silently
        /// left as it was.
        /// </summary>
        internal override void Run()
        {
            var name = char.ToUpperInvariant(_propertyName[0]) + _propertyName.Substring(1);
            var property = _target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.CanWrite)
            {
                property.SetValue(_target, Convert.ChangeType(_endValue, property.PropertyType));
            }
        }
    }

    public class StateListAnimator : Java.Lang.Object
    {
    }
}
