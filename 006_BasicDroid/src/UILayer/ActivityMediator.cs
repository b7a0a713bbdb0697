/*
 * Relays a string to every ActivityMessageReceived subscriber; Send does nothing when no handler
 * is attached.
 */
using System;

namespace Basic.Droid.UILayer
{
    public class ActivityMediator
    {
        public delegate void MessageReceivedEventHandler(String message);

        public event MessageReceivedEventHandler ActivityMessageReceived;

        public void Send(String response)
        {
            ActivityMessageReceived?.Invoke(response);
        }
    }
}
