using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace FoundationUI.Core.ViewModel
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged when a property gets a new value.
    /// </summary>
    public abstract class PropertyChangedHandlerBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets the field and raises PropertyChanged; returns false when the value was already set.
        /// </summary>
        protected bool SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Uses the default equality comparer, so reference types without an Equals override
            // compare by reference. An equal value raises no event.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            // CallerMemberName fills in the calling property's name unless a name is passed
            // explicitly.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
