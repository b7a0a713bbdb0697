// Stands in for Xamarin.Forms: a one-line text input. Typing sets Text; SendCompleted is the return key.
using System;

namespace Xamarin.Forms
{
    public class Entry : View
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(Entry), null, BindingMode.TwoWay);

        public static readonly BindableProperty KeyboardProperty =
            BindableProperty.Create("Keyboard", typeof(Keyboard), typeof(Entry), Keyboard.Default);

        public event EventHandler Completed;

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Keyboard Keyboard
        {
            get { return (Keyboard)GetValue(KeyboardProperty); }
            set { SetValue(KeyboardProperty, value); }
        }

        /// <summary>
        /// Raised regardless of IsEnabled; Xamarin.Forms raises Completed only while enabled.
        /// </summary>
        public void SendCompleted()
        {
            Completed?.Invoke(this, EventArgs.Empty);
        }
    }
}
