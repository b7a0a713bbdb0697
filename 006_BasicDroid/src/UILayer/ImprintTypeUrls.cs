/*
 * Constant relative page names for the three imprint pages: corporate information, terms of use
 * and privacy policy. They are bare file names with no host or path.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Basic.Droid.ApplicationLayer.Managers;
using Android.Graphics;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Page names of the imprint types
    /// </summary>
    public static class ImprintTypeUrls
    {
        public const string LegalImprintUrl = "corporateinformation.html";
        public const string TermsImprintUrl = "termsofuse.html";
        public const string PrivacyImprintUrl = "privacypolicy.html";
    }
}
