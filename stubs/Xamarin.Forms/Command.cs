// Stands in for Xamarin.Forms: a command that runs an action.
using System;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public class Command : ICommand
    {
        private readonly Action<object> _execute;

        public Command(Action execute)
        {
            _execute = parameter => execute();
        }

        public Command(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Always true here; Xamarin.Forms asks an optional canExecute function.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
