using System;
using Android.App;
using Android.Content;
using Android.Widget;

namespace GartaVio.Classes
{
    /// <summary>
    /// A time picker whose minutes move in steps of the interval, e.g. 0, 15, 30, 45.
    /// </summary>
    public class IntervalTimePickerDialog : TimePickerDialog
    {
        private readonly int _interval;
        private int _lastMinute;

        public IntervalTimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int interval, int hourOfDay, int minute, bool is24HourView)
            : base(context, callBack, hourOfDay, minute / interval * interval, is24HourView)
        {
            _interval = interval;
            _lastMinute = minute / interval * interval;
        }

        public static IntervalTimePickerDialog IntervalTimePickerDialogInstance(Context context, EventHandler<TimeSetEventArgs> callBack, int interval, int hourOfDay, int minute, bool is24HourView)
        {
            return new IntervalTimePickerDialog(context, callBack, interval, hourOfDay, minute, is24HourView);
        }

        /// <summary>
        /// A minute off the interval moves on to the next interval in the direction it was turned,
        /// so 15 turned up to 16 becomes 30 and turned down to 14 becomes 0.
        /// </summary>
        public override void OnTimeChanged(TimePicker view, int hourOfDay, int minute)
        {
            if (minute % _interval != 0)
            {
                var turnedUp = (minute - _lastMinute + 60) % 60 < 30;
                minute = turnedUp ? (minute / _interval + 1) * _interval % 60 : minute / _interval * _interval;
                UpdateTime(hourOfDay, minute);
            }
            _lastMinute = minute;
        }
    }
}
