// Stands in for Xamarin.Forms: a behavior attached to a visual element.
namespace Xamarin.Forms
{
    /// <summary>
    /// Attaching and detaching only call the virtual hooks. Behavior&lt;T&gt; casts the element to
    /// T, which throws if the element is not a T.
    /// </summary>
    public abstract class Behavior : BindableObject
    {
        internal void AttachTo(BindableObject bindable)
        {
            OnAttachedTo(bindable);
        }

        internal void DetachFrom(BindableObject bindable)
        {
            OnDetachingFrom(bindable);
        }

        protected virtual void OnAttachedTo(BindableObject bindable)
        {
        }

        protected virtual void OnDetachingFrom(BindableObject bindable)
        {
        }
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        protected override void OnAttachedTo(BindableObject bindable)
        {
            base.OnAttachedTo(bindable);
            OnAttachedTo((T)bindable);
        }

        protected override void OnDetachingFrom(BindableObject bindable)
        {
            OnDetachingFrom((T)bindable);
            base.OnDetachingFrom(bindable);
        }

        protected virtual void OnAttachedTo(T bindable)
        {
        }

        protected virtual void OnDetachingFrom(T bindable)
        {
        }
    }
}
