/*
 * Chooses a DataTemplate for a MockProperty by its Type, picking the number, boolean or text
 * template, with text as the fallback.
 */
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
            var mockProperty = item as MockProperty; 
            // Items that are not a MockProperty, including null, and string properties get the
            // text template.
            if (mockProperty == null 
                || mockProperty.Type == typeof(string) )
            {
                return TextTemplate;
            }
            // Only byte, int and UInt32 count as numbers; other numeric types such as long or
            // double fall through to the text template.
            if (mockProperty.Type == typeof(byte) 
                || mockProperty.Type == typeof(int) 
                || mockProperty.Type == typeof(UInt32))
            {
                return NumberTemplate;
            }
            if (mockProperty.Type == typeof(bool))
            {
                return BoolTemplate;
            }
            return TextTemplate;
        }

    }
}
