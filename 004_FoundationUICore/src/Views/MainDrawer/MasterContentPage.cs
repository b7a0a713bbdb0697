/*
 * Empty ContentPage subclass, used as the base type of MasterPage.
 */
using Xamarin.Forms;

namespace FoundationUI.Core.Views.MainDrawer {
    public class MasterContentPage : ContentPage { }
}
