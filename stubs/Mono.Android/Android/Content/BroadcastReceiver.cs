// Stands in for Android (Mono.Android): Android.Content.BroadcastReceiver, told of the broadcasts it is registered for
// (Context.RegisterReceiver).
namespace Android.Content
{
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }
}
