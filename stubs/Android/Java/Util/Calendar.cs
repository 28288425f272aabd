// Stands in for Java.Util.Calendar and CalendarField of Mono.Android: a lenient Gregorian calendar whose fields are
// set one by one and resolved together when read, as java.util.Calendar does.
using System;
using Android.Runtime;

namespace Java.Util
{
	public enum CalendarField { Year = 1, Month = 2, DayOfMonth = 5, DayOfWeek = 7, HourOfDay = 11, Minute = 12, Second = 13, Millisecond = 14 }

	public class Calendar : Java.Lang.Object
	{
		int year, month, day, hour, minute, second, millis;

		protected Calendar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		Calendar(DateTime t) => Time = t;

		public static Calendar Instance => new Calendar(DateTime.Now);

		internal DateTime Time
		{
			// A year below 1 or above 9999 makes DateTime throw here, while a lenient
			// java.util.Calendar still resolves such a date.
			get => new DateTime(year, 1, 1).AddMonths(month).AddDays(day - 1).AddHours(hour).AddMinutes(minute).AddSeconds(second).AddMilliseconds(millis);
			set { year = value.Year; month = value.Month - 1; day = value.Day; hour = value.Hour; minute = value.Minute; second = value.Second; millis = value.Millisecond; }
		}

		public int Get(CalendarField field)
		{
			var t = Time;
			return field switch
			{
				CalendarField.Year => t.Year,
				CalendarField.Month => t.Month - 1,
				CalendarField.DayOfMonth => t.Day,
				CalendarField.DayOfWeek => (int)t.DayOfWeek + 1,
				CalendarField.HourOfDay => t.Hour,
				CalendarField.Minute => t.Minute,
				CalendarField.Second => t.Second,
				CalendarField.Millisecond => t.Millisecond,
				_ => throw new ArgumentException("field " + field),
			};
		}

		public void Set(CalendarField field, int value)
		{
			switch (field)
			{
				case CalendarField.Year: year = value; break;
				case CalendarField.Month: month = value; break;
				case CalendarField.DayOfMonth: day = value; break;
				case CalendarField.HourOfDay: hour = value; break;
				case CalendarField.Minute: minute = value; break;
				case CalendarField.Second: second = value; break;
				case CalendarField.Millisecond: millis = value; break;
				// Setting DayOfWeek lands here and throws in this stub, whereas java.util.Calendar
				// accepts it.
				default: throw new ArgumentException("field " + field);
			}
		}

		public void Set(int year, int month, int date, int hourOfDay, int minute, int second)
		{
			this.year = year; this.month = month; day = date; hour = hourOfDay; this.minute = minute; this.second = second;
		}

		public Java.Lang.Object Clone() => new Calendar(Time);
	}
}
