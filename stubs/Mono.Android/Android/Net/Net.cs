// Stands in for Android (Mono.Android): Android.Net (connectivity, Uri). Android is a host that is not rebuilt:
// the device is taken as online (the servers it talks to are stand-ins on this machine).
namespace Android.Net
{
    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => new NetworkInfo();

        public NetworkInfo[] GetAllNetworkInfo() => new[] { new NetworkInfo() };
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => true;
        public bool IsConnectedOrConnecting => true;
        public bool IsAvailable => true;
        public string TypeName => "WIFI";

        public State GetState() => State.Connected;

        public sealed class State
        {
            public static readonly State Connecting = new State();
            public static readonly State Connected = new State();
            public static readonly State Disconnected = new State();
        }
    }

    public class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        /// <summary>
        /// Any text before the first colon counts as the scheme here, so "a/b:c" gives "a/b";
        /// Android gives null when a slash comes before the colon.
        /// </summary>
        public string Scheme => _text.Contains(":") ? _text.Substring(0, _text.IndexOf(':')) : null;
        public string Path => System.Uri.TryCreate(_text, System.UriKind.Absolute, out var uri) ? uri.AbsolutePath : _text;
        public string LastPathSegment => Path?.TrimEnd('/').Substring(Path.TrimEnd('/').LastIndexOf('/') + 1);

        public static Uri Parse(string text) => new Uri(text);

        public static Uri FromParts(string scheme, string ssp, string fragment) =>
            new Uri(scheme + ":" + ssp + (fragment != null ? "#" + fragment : string.Empty));

        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public override string ToString() => _text;
    }
}
