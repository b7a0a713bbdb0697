// Stands in for Xamarin.Forms: a page; it keeps its title and toolbar items and finds the navigation
// of the NavigationPage it sits in.
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create("Title", typeof(string), typeof(Page));

        public Page()
        {
            ToolbarItems = new List<ToolbarItem>();
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public IList<ToolbarItem> ToolbarItems { get; private set; }

        public virtual INavigation Navigation
        {
            get
            {
                for (var element = Parent; element != null; element = element.Parent)
                {
                    var navigationPage = element as NavigationPage;
                    if (navigationPage != null)
                    {
                        return navigationPage.Navigation;
                    }
                }

                return null;
            }
        }
    }
}
