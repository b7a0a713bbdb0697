// Stands in for Xamarin.Forms: makes the content (e.g. a ListView row) for one item.
using System;

namespace Xamarin.Forms
{
    public class DataTemplate
    {
        private readonly Func<object> _loadTemplate;

        public DataTemplate(Func<object> loadTemplate)
        {
            _loadTemplate = loadTemplate;
        }

        protected DataTemplate()
        {
        }

        public object CreateContent()
        {
            return _loadTemplate();
        }
    }
}
