// Stands in for Android (Mono.Android): Android.Views.IWindowManager, an activity's window manager.
namespace Android.Views
{
    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }
}
