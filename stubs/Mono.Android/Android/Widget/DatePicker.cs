// Stands in for Android (Mono.Android): Android.Widget.DatePicker, a date the user picks (Xamarin's DateTime property).
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context)
        {
        }

        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>The latest date that can be picked, in milliseconds since 1970 (UTC).</summary>
        public long MaxDate { get; set; }

        /// <summary>The picked date; a later date than MaxDate is taken as MaxDate.</summary>
        public DateTime DateTime
        {
            get => _dateTime;
            set
            {
                var max = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(MaxDate).Date;
                _dateTime = MaxDate > 0 && value.Date > max ? max : value.Date;
            }
        }

        private DateTime _dateTime = DateTime.Today;
    }
}
