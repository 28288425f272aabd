// Stands in for the Java week-view library's com.taltetix.weekview.WeekView and its inner class EventRect (reached
// through JNI by the binding in 001). Nothing is drawn: the week view keeps what is set on it, and each time it is shown
// (listed or touched) it lays out the shown days as onDraw would: it asks its loader (a MonthLoader asks its
// MonthChangeListener for a year and one-based month) for every period a shown day falls in that it has not loaded
// yet, then places each event of those days in its day column, side by side with the events it overlaps.
// A tap on an event calls the event-click listener with the event and its rectangle.
//
// For the device: WeekView.Of(view) is the Java week view behind a bound view (null for any other view); ShownEvents
// lists the shown events in order (index, name, start, end, colour); TapEvent(n) taps event n of that list (on the UI
// thread, as a touch comes). Hook() hands these to the device's week-view hooks.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Util;

namespace WeekViewJava
{
	public sealed class ShownEvent
	{
		public int Index { get; internal set; }
		public string Name { get; internal set; }
		public DateTime Start { get; internal set; }
		public DateTime End { get; internal set; }
		public int Color { get; internal set; }
	}

	[JavaClass("com/taltetix/weekview/WeekView", Extends = "android/view/View")]
	public class WeekView : JavaObject
	{
		const string AppNamespace = "http://schemas.android.com/apk/res-auto";
		const string EventClicked = "(Lcom/taltetix/weekview/WeekViewEvent;Landroid/graphics/RectF;)V";

		JavaObject weekViewLoader, eventClickListener;
		int numberOfVisibleDays = 3;
		const int hourHeight = 50;
		DateTime firstVisibleDay = DateTime.Today;
		double firstVisibleHour;
		readonly Dictionary<int, List<WeekViewEvent>> loaded = new Dictionary<int, List<WeekViewEvent>>();
		List<EventRect> eventRects = new List<EventRect>();

		internal WeekView() { }

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook()
		{
			Android.Host.Device.WeekViewEvents = view => Of(view)?.ShownEvents
				.Select(e => $"{e.Name}  {e.Start:yyyy-MM-dd HH:mm}-{e.End:HH:mm}  #{e.Color:x8}").ToList();
			Android.Host.Device.WeekViewPick = (view, index, hold) => {
				if (!hold)
					Of(view).TapEvent(index);
			};
		}

		/// <summary>The Java week view behind a bound view, or null.</summary>
		public static WeekView Of(IJavaObject view) =>
			view == null || view.Handle == IntPtr.Zero ? null : Jvm.Deref(view.Handle) as WeekView;

		[JavaMember("<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;)V")]
		void Init(JavaObject context, JavaObject attrs) => Init(context, attrs, 0);

		[JavaMember("<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V")]
		void Init(JavaObject context, JavaObject attrs, int defStyleAttr)
		{
			var set = Jvm.PeerOf<IAttributeSet>(attrs);
			if (int.TryParse(set?.GetAttributeValue(AppNamespace, "noOfVisibleDays"), out var days))
				numberOfVisibleDays = days;
		}

		[JavaMember("setMonthChangeListener", "(Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;)V")]
		void SetMonthChangeListener(JavaObject listener)
		{
			weekViewLoader = MonthLoader.New(listener);
			loaded.Clear();
		}

		[JavaMember("setOnEventClickListener", "(Lcom/taltetix/weekview/WeekView$EventClickListener;)V")]
		void SetOnEventClickListener(JavaObject listener) => eventClickListener = listener;

		[JavaMember("goToDate", "(Ljava/util/Calendar;)V")]
		void GoToDate(JavaObject date) => firstVisibleDay = ToDateTime(date).Date;

		[JavaMember("goToHour", "(D)V")]
		void GoToHour(double hour) => firstVisibleHour = hour;

		/// <summary>The shown events, laid out afresh (loading what the shown days need), in order of start.</summary>
		public IReadOnlyList<ShownEvent> ShownEvents
		{
			get {
				Layout();
				return eventRects.Select((r, i) => new ShownEvent {
					Index = i, Name = r.originalEvent.GetName(), Start = r.originalEvent.Start, End = r.originalEvent.End,
					Color = r.originalEvent.GetColor(),
				}).ToList();
			}
		}

		/// <summary>A tap on shown event <paramref name="index"/>: the event-click listener gets the event and its rectangle.</summary>
		public void TapEvent(int index)
		{
			var rect = Shown(index);
			if (eventClickListener != null)
				Jvm.Call(eventClickListener, "onEventClick", EventClicked, rect.originalEvent, rect.rectF);
		}

		EventRect Shown(int index)
		{
			Layout();
			if (index < 0 || index >= eventRects.Count)
				throw new ArgumentOutOfRangeException(nameof(index), $"the week view shows {eventRects.Count} events");
			return eventRects[index];
		}

		void Layout()
		{
			var days = Enumerable.Range(0, Math.Max(numberOfVisibleDays, 0)).Select(i => firstVisibleDay.AddDays(i)).ToList();
			if (weekViewLoader != null)
				foreach (var day in days) {
					var period = (int)(double)Jvm.Call(weekViewLoader, "toWeekViewPeriodIndex", "(Ljava/util/Calendar;)D", CalendarOf(day));
					if (!loaded.ContainsKey(period)) {
						var list = (JavaArrayList)Jvm.Call(weekViewLoader, "onLoad", "(I)Ljava/util/List;", period);
						loaded[period] = list == null ? new List<WeekViewEvent>() : list.Items.Cast<WeekViewEvent>().ToList();
					}
				}
			var events = loaded.Values.SelectMany(l => l).Distinct().ToList();
			var width = (Peer as Android.Views.View)?.Width ?? 0;
			float dayWidth = days.Count == 0 ? 0 : (float)width / days.Count;
			var rects = new List<EventRect>();
			for (int d = 0; d < days.Count; d++) {
				var dayEvents = events.Where(e => e.Start.Date == days[d]).OrderBy(e => e.Start).ThenBy(e => e.End).ToList();
				var columns = new List<List<WeekViewEvent>>();
				var group = new List<EventRect>();
				DateTime groupEnd = DateTime.MinValue;
				foreach (var e in dayEvents) {
					if (e.Start >= groupEnd) {
						Place(group, columns.Count);
						columns.Clear();
						group = new List<EventRect>();
					}
					int col = columns.FindIndex(c => c[c.Count - 1].End <= e.Start);
					if (col < 0) {
						columns.Add(new List<WeekViewEvent>());
						col = columns.Count - 1;
					}
					columns[col].Add(e);
					var r = EventRect.New(this, e, e);
					r.left = col;
					r.top = (float)(e.Start - days[d]).TotalMinutes;
					r.bottom = (float)(e.End - days[d]).TotalMinutes;
					group.Add(r);
					rects.Add(r);
					if (e.End > groupEnd)
						groupEnd = e.End;
				}
				Place(group, columns.Count);
				foreach (var r in rects.Where(r => r.@event.Start.Date == days[d])) {
					float x = (d + r.left) * dayWidth;
					float y = (float)((r.top / 60 - firstVisibleHour) * hourHeight);
					r.rectF = Jvm.Adopt(new Android.Graphics.RectF(x, y, x + r.width * dayWidth, y + (r.bottom - r.top) / 60 * hourHeight));
				}
			}
			eventRects = rects.OrderBy(r => r.@event.Start).ThenBy(r => r.left).ToList();
		}

		/// <summary>Events that overlap share their day column: each gets the same width and its own place in it.</summary>
		static void Place(List<EventRect> group, int columns)
		{
			foreach (var r in group) {
				r.left /= columns;
				r.width = 1f / columns;
			}
		}

		static JavaObject CalendarOf(DateTime day)
		{
			var calendar = Java.Util.Calendar.Instance;
			calendar.Set(day.Year, day.Month - 1, day.Day, 0, 0, 0);
			return Jvm.Adopt(calendar);
		}

		internal static DateTime ToDateTime(JavaObject calendar)
		{
			var c = Jvm.PeerOf<Java.Util.Calendar>(calendar);
			return new DateTime(c.Get(Java.Util.CalendarField.Year), c.Get(Java.Util.CalendarField.Month) + 1, c.Get(Java.Util.CalendarField.DayOfMonth),
				c.Get(Java.Util.CalendarField.HourOfDay), c.Get(Java.Util.CalendarField.Minute), c.Get(Java.Util.CalendarField.Second));
		}
	}

	/// <summary>com.taltetix.weekview.WeekView$EventRect: a shown event, its place in its day column (left and width as
	/// fractions of the column, top and bottom in minutes of the day) and its rectangle on the view.</summary>
	[JavaClass("com/taltetix/weekview/WeekView$EventRect")]
	internal class EventRect : JavaObject
	{
		[JavaMember("event", "Lcom/taltetix/weekview/WeekViewEvent;")] internal WeekViewEvent @event;
		[JavaMember("originalEvent", "Lcom/taltetix/weekview/WeekViewEvent;")] internal WeekViewEvent originalEvent;
		[JavaMember("rectF", "Landroid/graphics/RectF;")] internal JavaObject rectF;
		[JavaMember("left", "F")] internal float left;
		[JavaMember("width", "F")] internal float width;
		[JavaMember("top", "F")] internal float top;
		[JavaMember("bottom", "F")] internal float bottom;

		internal EventRect() { }

		internal static EventRect New(WeekView outer, WeekViewEvent e, WeekViewEvent original)
		{
			var r = (EventRect)Jvm.Allocate(Jvm.ClassByName("com/taltetix/weekview/WeekView$EventRect"));
			r.Init(outer, e, original, null);
			return r;
		}

		[JavaMember("<init>", "(Lcom/taltetix/weekview/WeekView;Lcom/taltetix/weekview/WeekViewEvent;Lcom/taltetix/weekview/WeekViewEvent;Landroid/graphics/RectF;)V")]
		void Init(WeekView outer, WeekViewEvent e, WeekViewEvent original, JavaObject rectF)
		{
			@event = e;
			originalEvent = original;
			this.rectF = rectF;
		}
	}
}
