/*
 * Bridges the Switch's Toggled event to a bindable command that receives the switch's
 * BindingContext, so the item of a list row reaches the view model.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace FoundationUI.Core.Views.Controls
{
    /// <summary>
    /// Switch that runs <see cref="ToggledCommand"/> with its binding context when it is toggled.
    /// </summary>
    public class CommandableSwitch : Switch
    {
        public static readonly BindableProperty ToggledCommandProperty = BindableProperty.Create(
            "ToggledCommand", typeof(ICommand), typeof(CommandableSwitch));

        public CommandableSwitch()
        {
            Toggled += OnToggled;
        }

        public ICommand ToggledCommand
        {
            get { return (ICommand)GetValue(ToggledCommandProperty); }
            set { SetValue(ToggledCommandProperty, value); }
        }

        private void OnToggled(object sender, ToggledEventArgs e)
        {
            // Nothing runs when no command is bound. The new value in the event args is not passed
            // on, only the context.
            ToggledCommand?.Execute(BindingContext);
        }
    }
}
