/*
 * Bridges the Entry's Completed event to a bindable command so a view model can react to a
 * finished edit. The command receives the entry's BindingContext as its parameter, not the text.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace FoundationUI.Core.Views.Controls
{
    /// <summary>
    /// Entry that runs <see cref="CompletedCommand"/> with its binding context when the input is completed.
    /// </summary>
    public class CommandableEntry : Entry
    {
        public static readonly BindableProperty CompletedCommandProperty = BindableProperty.Create(
            "CompletedCommand", typeof(ICommand), typeof(CommandableEntry));

        public CommandableEntry()
        {
            Completed += OnCompleted;
        }

        public ICommand CompletedCommand
        {
            get { return (ICommand)GetValue(CompletedCommandProperty); }
            set { SetValue(CompletedCommandProperty, value); }
        }

        private void OnCompleted(object sender, EventArgs e)
        {
            // Nothing runs when no command is bound. Passing the context lets one command serve
            // every list row, for example the MockProperty a row shows.
            CompletedCommand?.Execute(BindingContext);
        }
    }
}
