using System;
using FoundationUI.Core.Models;
using FoundationUI.Core.ViewModel;
using Xamarin.Forms;

namespace FoundationUI.Core.Widgets
{
    /// <summary>
    /// The template selector to provide an appropriate
    /// template for the MockProperty.
    /// </summary>
    public class MockPropertyDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate BoolTemplate { get; set; }
        public DataTemplate TextTemplate { get; set; }
        public DataTemplate NumberTemplate { get; set; }
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var type = item as MockProperty; 
            if (type == null 
                || type.Type == typeof(string) )
            {
                return TextTemplate;
            }
            if (type.Type == typeof(byte) 
                || type.Type == typeof(int) 
                || type.Type == typeof(UInt32))
            {
                return NumberTemplate;
            }
            if (type.Type == typeof(bool))
            {
                return BoolTemplate;
            }
            return TextTemplate;
        }

    }
}
