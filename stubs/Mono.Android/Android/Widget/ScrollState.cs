// Stands in for Android (Mono.Android): Android.Widget.ScrollState, the scroll states of a list.
namespace Android.Widget
{
    public enum ScrollState
    {
        Idle = 0,
        TouchScroll = 1,
        Fling = 2
    }
}
