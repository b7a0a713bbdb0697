/*
 * Code-behind for the drawer's master page; it only loads its XAML.
 */
using Xamarin.Forms.Xaml;

namespace FoundationUI.Core.Views.MainDrawer {
    public partial class MasterPage : MasterContentPage {
        public MasterPage() {
            this.InitializeComponent();
        }
    }
}
