// Stands in for Xamarin.Forms: an on/off switch; setting IsToggled raises Toggled.
using System;

namespace Xamarin.Forms
{
    /// <summary>
    /// Toggled is raised from IsToggledProperty's change callback, so SetValue and bindings raise
    /// it too.
    /// </summary>
    public class ToggledEventArgs : EventArgs
    {
        public ToggledEventArgs(bool value)
        {
            Value = value;
        }

        public bool Value { get; private set; }
    }

    public class Switch : View
    {
        public static readonly BindableProperty IsToggledProperty =
            BindableProperty.Create("IsToggled", typeof(bool), typeof(Switch), false, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                    ((Switch)bindable).Toggled?.Invoke(bindable, new ToggledEventArgs((bool)newValue)));

        public event EventHandler<ToggledEventArgs> Toggled;

        public bool IsToggled
        {
            get { return (bool)GetValue(IsToggledProperty); }
            set { SetValue(IsToggledProperty, value); }
        }
    }
}
