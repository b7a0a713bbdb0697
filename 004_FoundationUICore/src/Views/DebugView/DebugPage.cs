/*
 * Builds the page in code and binds its title and list to the context's Title and Options. Each
 * row shows an item's Title, and picking a row clears the selection and runs that item's Open
 * action.
 */
using FoundationUI.Core.Models;
using Xamarin.Forms;

namespace FoundationUI.Core.Views.DebugView
{
    /// <summary>
    /// Page listing debug entries (the Options of its view model) by title; selecting one opens it.
    /// </summary>
    public class DebugPage : ContentPage
    {
        public DebugPage()
        {
            // Binding by name lets any context with Title and Options drive this page, such as the
            // debug and device mock view models.
            SetBinding(TitleProperty, new Binding("Title"));

            var optionList = new ListView
            {
                ItemTemplate = new DataTemplate(CreateOptionCell)
            };
            optionList.SetBinding(ListView.ItemsSourceProperty, new Binding("Options"));
            optionList.ItemSelected += OptionListOnItemSelected;
            Content = optionList;
        }

        private static object CreateOptionCell()
        {
            var titleLabel = new Label();
            titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
            return new ViewCell { View = titleLabel };
        }

        private static void OptionListOnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as DebugViewItem;
            if (item == null)
            {
                return;
            }

            ((ListView)sender).SelectedItem = null;
            // The selection is cleared first so the same row can be picked again. Clearing raises
            // ItemSelected with null, which the check above ignores.
            item.Open?.Invoke();
        }
    }
}
