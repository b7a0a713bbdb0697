/*
 * Adapts a .NET Action to Android's dialog dismiss callback, running the action each time the
 * dialog it is attached to is dismissed.
 */
using System;
using Android.Content;
using Java.Lang;
using Object = Java.Lang.Object;

namespace Basic.Droid.ApplicationLayer.Managers
{    
    public class OnVolumeDismissListener : Object, IDialogInterfaceOnDismissListener
    {
        private readonly Action action;

        public OnVolumeDismissListener(Action action)
        {
            this.action = action;
        }


        public void OnDismiss(IDialogInterface dialog)
        {
            action.Invoke();
        }
    }
}
