// Stands in for Android (Mono.Android): Android.Text.Method.IKeyListener, what turns key presses into text.
namespace Android.Text.Method
{
    public interface IKeyListener
    {
    }
}
