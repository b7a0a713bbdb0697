/*
 * Contract for building ICommand objects from actions with or without a command parameter.
 */
using System;
using System.Windows.Input;

namespace FoundationUI.Core.MVVM
{
    public interface ICommandFactoryService
    {
        ICommand Create(Action toExecute);
        ICommand Create(Action<object> toExecute);
    }
}
