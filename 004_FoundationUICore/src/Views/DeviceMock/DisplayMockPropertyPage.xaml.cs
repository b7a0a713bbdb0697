/*
 * A Xamarin.Forms content page whose constructor does nothing but build the page's XAML-defined
 * layout.
 */
using Autofac;

using FoundationUI.Core.ViewModels.DeviceMock;
using FoundationUI.Core.Views.Controls;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FoundationUI.Core.Widgets;

namespace FoundationUI.Core.Views.DeviceMock
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisplayMockPropertyPage : ContentPage
    {
        public DisplayMockPropertyPage()
        {
            // Builds the controls declared in the page's XAML, which is compiled at build time per
            // the XamlCompilation attribute.
            InitializeComponent();
        }
    }
}
