using Com.Taltetix.Weekview;
using Xunit;

namespace GartaVio.Tests
{
    // The schedule's week view: the binding (001) through the JNI stand-in, against the Java week view's stand-in.
    public class WeekViewBindingTests
    {
        // Listens as ScheduleFragment does: answers a one-based month with that month's events.
        class Schedule : Java.Lang.Object, MonthLoader.IMonthChangeListener
        {
            public readonly List<WeekViewEvent> Events = new List<WeekViewEvent>();
            public readonly List<(int, int)> Asked = new List<(int, int)>();

            public IList<WeekViewEvent> OnMonthChange(int year, int month)
            {
                Asked.Add((year, month));
                return Events.Where(x => x.StartTime.Get(Java.Util.CalendarField.Year) == year && x.StartTime.Get(Java.Util.CalendarField.Month) == month - 1).ToList();
            }

            public WeekViewEvent Add(int id, string name, DateTime start)
            {
                var c1 = Java.Util.Calendar.Instance;
                c1.Set(start.Year, start.Month - 1, start.Day, start.Hour, start.Minute, 0);
                var c2 = (Java.Util.Calendar)c1.Clone();
                c2.Set(Java.Util.CalendarField.HourOfDay, start.Hour + 1);
                var e = new WeekViewEvent { Id = id, Name = name, Location = "School", AllDay = false, StartTime = c1, EndTime = c2, Color = Android.Graphics.Color.Gray };
                Events.Add(e);
                return e;
            }
        }

        [Fact]
        public void Shown_week_view_lists_the_listeners_events_and_a_tap_raises_EventClick()
        {
            var today = DateTime.Today;
            var schedule = new Schedule();
            var later = schedule.Add(1, "Ann 10:00", today.AddHours(10));
            schedule.Add(2, "Ben 9:00", today.AddHours(9));
            schedule.Add(3, "Cal 9:00", today.AddDays(40).AddHours(9));

            var weekView = new WeekView(new Android.Content.ContextWrapper());
            weekView.GoToHour(7);
            weekView.MonthChangeListener = schedule;
            WeekView.EventClickEventArgs clicked = null;
            weekView.EventClick += (s, e) => clicked = e;

            var shown = WeekViewJava.WeekView.Of(weekView).ShownEvents;

            Assert.Contains((today.Year, today.Month), schedule.Asked);
            Assert.Equal(new[] { "Ben 9:00", "Ann 10:00" }, shown.Select(x => x.Name));
            Assert.Equal(today.AddHours(9), shown[0].Start);

            WeekViewJava.WeekView.Of(weekView).TapEvent(1);

            Assert.Same(later, clicked.P0);
            Assert.Equal(10, clicked.P0.StartTime.Get(Java.Util.CalendarField.HourOfDay));
            Assert.NotNull(clicked.P1);
        }
    }
}
