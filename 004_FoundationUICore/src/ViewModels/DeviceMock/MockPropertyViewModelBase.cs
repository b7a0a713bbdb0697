using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using FoundationUI.Core.Models;
using FoundationUI.Core.MVVM;
using FoundationUI.Core.ViewModel;

namespace FoundationUI.Core.ViewModels.DeviceMock
{
    /// <summary>
    /// View model shown by the DisplayMockPropertyPage: a titled list of mocked device properties.
    /// An edit is taken by <see cref="Completed"/> when the value reads as the property's type,
    /// else the property shows its last taken value again.
    /// </summary>
    public abstract class MockPropertyViewModelBase : PropertyChangedHandlerBase
    {
        /// <summary>
        /// Holds the last accepted typed value of each property, so a rejected edit can restore its
        /// text.
        /// </summary>
        private readonly Dictionary<MockProperty, object> _takenValues = new Dictionary<MockProperty, object>();

        protected MockPropertyViewModelBase(ICommandFactoryService commandFactoryService, string title)
        {
            Title = title;
            MockProperties = new ObservableCollection<MockProperty>();
            Completed = commandFactoryService.Create(OnCompleted);
        }

        public string Title { get; private set; }

        public ObservableCollection<MockProperty> MockProperties { get; private set; }

        /// <summary>
        /// Takes the edited value of the MockProperty given as parameter.
        /// </summary>
        public ICommand Completed { get; private set; }

        protected void AddMockProperty(string name, object value)
        {
            // The runtime type of the initial value becomes the property type. A null value throws
            // here.
            var property = new MockProperty { Name = name, Type = value.GetType() };
            // The value is taken before the property is listed, so OnCompleted always finds an
            // entry to restore from.
            Take(property, value);
            MockProperties.Add(property);
        }

        private void OnCompleted(object parameter)
        {
            // CommandableEntry passes its binding context, which is the MockProperty. Any other
            // parameter is ignored.
            var property = parameter as MockProperty;
            if (property == null)
            {
                return;
            }

            try
            {
                // The invariant culture parses "1.5" with a dot regardless of device culture. A
                // bool property accepts "true" or "False".
                Take(property, Convert.ChangeType(property.Value, property.Type, CultureInfo.InvariantCulture));
            }
            catch (Exception exception) when (exception is FormatException || exception is OverflowException || exception is InvalidCastException)
            {
                // Only conversion failures are handled here. Any other exception propagates to the
                // caller of the command.
                property.Value = Convert.ToString(_takenValues[property], CultureInfo.InvariantCulture);
            }
        }

        private void Take(MockProperty property, object value)
        {
            _takenValues[property] = value;
            // The stored text uses the invariant culture, so true becomes "True".
            property.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
