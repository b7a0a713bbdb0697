using System;
using Android.Content;

namespace Basic.Droid.ApplicationLayer.Managers
{
    /// <summary>
    /// Takes the headset plug broadcast and tells its listeners whether a wired headset is plugged in.
    /// </summary>
    public class AudioInOutBroadCastReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Raised with true when a wired headset was plugged in, false when it was pulled out.
        /// </summary>
        public static event Action<bool> OnHeadSetStateChangedChanged;

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == Intent.ActionHeadsetPlug)
            {
                OnHeadSetStateChangedChanged?.Invoke(intent.GetIntExtra("state", 0) == 1);
            }
        }
    }
}
