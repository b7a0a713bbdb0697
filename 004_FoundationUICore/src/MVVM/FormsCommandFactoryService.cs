/*
 * Builds Xamarin.Forms Command objects for ICommandFactoryService, wrapping either a parameterless
 * action or one that receives the command parameter.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace FoundationUI.Core.MVVM
{
    public class FormsCommandFactoryService : ICommandFactoryService
    {
        public ICommand Create(Action toExecute)
        {
            return new Command(toExecute);
        }

        public ICommand Create(Action<object> toExecute)
        {
            return new Command(toExecute);
        }
    }
}
