// Stand-in for Xamarin.Auth's CustomTabsConfiguration: how the native sign-in page (a Chrome custom tab) is shown.
// Nothing is shown here; the settings are kept.
namespace Xamarin.Auth
{
    public static class CustomTabsConfiguration
    {
        public static bool IsShowTitleUsed { get; set; } = true;

        public static bool IsActionButtonUsed { get; set; } = true;
    }
}
