/*
 * Shows a dialog that cannot be dismissed by the user, with a title, a message and a countdown
 * written as "HH : MM : SS". The dialog closes itself when the countdown reaches zero. A
 * System.Timers.Timer fires once a second on a background thread and lowers the shared seconds
 * field. The text update is sent to the UI thread through the stored activity. ShowDelayTimer sets
 * all the fields that OnTimedEvent later reads, so it must run first.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using MobileFitting.Core.BusinessLayer.Configuration;
using Timer = System.Timers.Timer;

namespace MobileFitting.Droid
{
    public class PinSetupErrorDialog
    {
        AlertDialog _dialog;
        private Activity _activity;
        TextView _textViewTimer;
        Timer _timer;
        int _countSeconds;

        public void ShowDelayTimer(Activity activity, string title, string msg, int interval)
        {


            // A zero interval creates no dialog and starts no timer.
            if (interval == 0) return;


            var view = activity.LayoutInflater.Inflate(Resource.Layout.AlertDialog, null);
            _textViewTimer = view.FindViewById<TextView>(Resource.Id.textView_Timer);
            var textView_Msg = view.FindViewById<TextView>(Resource.Id.textview_Msg);
            var textView_Title = view.FindViewById<TextView>(Resource.Id.textview_Title);
            _activity = activity;

            textView_Msg.Text = msg;
            textView_Title.Text = title;

            _dialog = new AlertDialog.Builder(activity).Create();

            _dialog.SetView(view);
            // With both cancel options turned off, only the code in OnTimedEvent can close the
            // dialog.
            _dialog.SetCanceledOnTouchOutside(false);
            _dialog.SetCancelable(false);
            _dialog.Show();

            _timer = new Timer();
            _timer.Interval = 1000;
            // Elapsed is raised on a thread-pool thread rather than the UI thread, so OnTimedEvent
            // must not touch views directly.
            _timer.Elapsed += OnTimedEvent;

            _countSeconds = interval;

            _timer.Enabled = true;
            // Shows the full interval before the first tick, for example 90 seconds shows "00 : 01
            // : 30".
            _textViewTimer.Text = GetDurationString(_countSeconds);



        }


        private void OnTimedEvent(Object sender, System.Timers.ElapsedEventArgs e)
        {

            _countSeconds--;

            // The lambda reads the field when it runs on the UI thread, not when it is queued, so
            // it shows whatever value the field holds at that moment.
            _activity.RunOnUiThread(() =>
            {

                _textViewTimer.Text = GetDurationString(_countSeconds);


            });

            // When the count reaches zero the timer stops so no more ticks arrive, and Cancel
            // closes the dialog.
            if (_countSeconds == 0)
            {
                _timer.Stop();
                _dialog.Cancel();
            }
        }

        private string GetDurationString(int seconds)
        {
            // Worked example: 3725 seconds gives 1 hour, (3725 % 3600) / 60 = 2 minutes and 5
            // seconds, shown as "01 : 02 : 05".
            var hours = seconds / 3600;
            var minutes = (seconds % 3600) / 60;
            seconds %= 60;

            return (twoDigitString(hours) + " : " + twoDigitString(minutes) + " : " + twoDigitString(seconds));
        }

        private string twoDigitString(int number)
        {
            if (number == 0) return "00";

            // Numbers from 1 to 9 get a leading zero, and numbers of 10 or more are printed
            // unchanged.
            if (number / 10 == 0) return "0" + number;

            return number.ToString();
        }
    }
}
