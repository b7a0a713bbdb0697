// Stands in for Android (Xamarin.Android.Support.Compat): Android.Support.V4.Content.FileProvider, which hands a
// file of the app to another app by a content:// address. Android is a host that is not rebuilt.
using Android.Content;

namespace Android.Support.V4.Content
{
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + "/" + file.Name);
    }
}
