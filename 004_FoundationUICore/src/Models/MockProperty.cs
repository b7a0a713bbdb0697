/*
 * Holds a named, typed string value that notifies bindings when its value is set.
 */
using System;
using System.ComponentModel;

namespace FoundationUI.Core.Models
{
    public class MockProperty : INotifyPropertyChanged
    {
        private string _value;

        public string Name { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Value
        {
            get { return _value; }
            // Raises PropertyChanged on every set, even when the new value equals the old one;
            // Name and Type raise nothing.
            set
            {
                _value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
            }
        }

        public Type Type { get; set; }
    }
}
