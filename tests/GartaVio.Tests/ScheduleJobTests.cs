using BelneLin.BL.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GartaVio.Tests
{
    // The seed's weekly slots turned so that the seed's Monday (DayOfWeek 2, Sunday being 1) falls today: the
    // schedule shows the same days whatever day the test runs.
    public class ScheduleServer : ServerProcess
    {
        public ScheduleServer() : base(seed => TurnWeek(seed, 2)) { }

        protected ScheduleServer(Action<JObject> changeSeed) : base(changeSeed) { }

        internal static void TurnWeek(JObject seed, int seedDayToday)
        {
            var today = (int)DateTime.Today.DayOfWeek;
            foreach (var slot in seed.SelectTokens("employees[*].data.Schedule[*]"))
                slot["DayOfWeek"] = (((int)slot["DayOfWeek"] - seedDayToday + today) % 7 + 7) % 7 + 1;
        }
    }

    // The schedule job: home -> schedule tile -> an event starts a given or absent session; a student's schedule is read-only.
    public class ScheduleJobTests : IClassFixture<ScheduleServer>
    {
        readonly ScheduleServer server;

        public ScheduleJobTests(ScheduleServer server) => this.server = server;

        [Fact]
        public void Schedule_events_open_a_prefilled_given_or_absent_session_and_a_students_schedule_is_read_only()
        {
            var today = DateTime.Today;
            var day = $"{today:yyyy-MM-dd}";
            var device = new DeviceProcess();
            var s = device.Run(server.Url, SignInJobsTests.SignIn.Append("button Not now").Concat(new[] {
                "tap main_viewschedule", "pick wvSchedule 0", "back", "button YES",
                "pick absenceTabLayout 0", "pick wvSchedule 1", "menu menu_save",
                "back", "button Not now", "tap main_view_students", "pick studentList 0", "tap scheduleButton", "pick wvSchedule 0" }).ToArray());

            Assert.Contains("fragment ScheduleFragment", s[5]);
            Assert.Contains($"[0] Alvarez, Sofia 08:30  {day} 08:30-09:30", s[5]);
            Assert.Contains($"[1] Brooks, Ethan 09:45  {day} 09:45-10:45", s[5]);
            Assert.Contains($"Diaz, Mateo 10:00  {today.AddDays(1):yyyy-MM-dd} 10:00-10:30", s[5]);

            // The "Session given" tab (chosen at the start): the serviced-session form for that student, date and time.
            Assert.Contains("fragment ServicedSessionDetailFragment", s[6]);
            Assert.Contains("[0]* \"Alvarez, Sofia SE\"", s[6]);
            Assert.Contains($"sessionDetailFragment_dosTextView TextView \"{today.ToShortDateString()}\"", s[6]);
            Assert.Contains("sessionDetailFragment_startTimeTextView TextView \"08:30\"", s[6]);

            // The absence tab: the absence form with the mandate's minutes missed; once saved the event turns grey.
            Assert.Contains("fragment SessionAbsentDetailFragment", s[10]);
            Assert.Contains("[1]* \"Brooks, Ethan SE\"", s[10]);
            Assert.Contains($"txtDOS TextView \"{today.ToShortDateString()}\"", s[10]);
            Assert.Contains("numberStepperValue EditText \"60\"", s[10]);
            Assert.Contains($"[1] Brooks, Ethan 09:45  {day} 09:45-10:45  #ff808080", s[11]);
            using (var db = device.Store())
            {
                var absent = db.Table<StdSession>().ToList().Single(x => x.StdID == "51002" && x.DOS == today);
                Assert.Equal(("N", "60", 9, 45), (absent.ServiceRendered, absent.MissedTime, absent.StartTime.Hour, absent.StartTime.Minute));
                Assert.True(absent.RecNum > 0);
            }

            // From a student's details: every provider's slots for that student, no tabs, and taps do nothing.
            Assert.Contains("fragment ScheduleFragment", s[16]);
            Assert.DoesNotContain("absenceTabLayout", s[16]);
            Assert.Contains($"[0] Dana Whitfield 08:30  {day} 08:30-09:30", s[16]);
            Assert.Contains("Marcus Osei 11:00", s[16]);
            Assert.Contains("fragment ScheduleFragment", s[17]);
        }
    }
}
