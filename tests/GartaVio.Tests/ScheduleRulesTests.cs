using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GartaVio.Tests
{
    // The seed's Tuesday falls today (Alvarez 08:30 SE, Diaz 10:00 ST, Chen 13:00 SE), with Kim in Alvarez's slot
    // and sessions already logged today: Alvarez in her slot, Diaz and Chen at other times, an absence for Kim.
    public class ScheduleRulesServer : ScheduleServer
    {
        public ScheduleRulesServer() : base(seed =>
        {
            TurnWeek(seed, 3);
            var data = seed.SelectToken("employees[0].data");
            var slot = (JObject)data["Schedule"].First(x => (string)x["IEPSCounter"] == "880101" && (int)x["DayOfWeek"] == (int)DateTime.Today.DayOfWeek + 1).DeepClone();
            slot["RecNum"] = 79001;
            slot["IEPSCounter"] = "880110";
            ((JArray)data["Schedule"]).Add(slot);
            var model = data["Sessions"][0];
            foreach (var (recNum, stdID, name, type, time, rendered) in new[] {
                (79002, "51001", "Alvarez, Sofia", "SE", "08:30", "Y"), (79003, "51004", "Diaz, Mateo", "ST", "14:00", "Y"),
                (79004, "51003", "Chen, Lily", "SE", "15:00", "Y"), (79005, "51010", "Kim, Jonah", "SE", "08:30", "N") })
            {
                var session = (JObject)model.DeepClone();
                session["RecNum"] = recNum; session["StdID"] = stdID; session["StudentName"] = name; session["ServiceType"] = type;
                session["ServiceRendered"] = rendered; session["DOS"] = "@today"; session["strDOS"] = "@today|M/d/yyyy";
                session["StartTime"] = $"@todayT{time}"; session["EndTime"] = $"@todayT{time}";
                ((JArray)data["Sessions"]).Add(session);
            }
        }) { }
    }

    // ScheduleFragment's rules: events laid on their weekday (Sunday = 1) in a one-based month, greyed when a given
    // session is logged for them (per day, or per time slot for SE-like types), each tapped event mapped back to its
    // schedule with the group size of its slot, and no sessions for the future.
    public class ScheduleRulesTests : IClassFixture<ScheduleRulesServer>
    {
        readonly ScheduleRulesServer server;

        public ScheduleRulesTests(ScheduleRulesServer server) => this.server = server;

        static string Colour(string print, string evt) => Regex.Match(print, Regex.Escape(evt) + @"[^\n]*  (#\w+)").Groups[1].Value;

        [Fact]
        public void Logged_sessions_grey_their_events_taps_map_to_the_slot_with_its_group_size_and_the_future_is_refused()
        {
            var day = $"{DateTime.Today:yyyy-MM-dd}";
            var s = new DeviceProcess().Run(server.Url, SignInJobsTests.SignIn.Concat(new[] {
                "button Not now", "tap main_viewschedule", "pick wvSchedule 0", "back", "button YES", "pick wvSchedule 5" }).ToArray());

            var shown = s[5];
            Assert.Contains($"[0] Alvarez, Sofia 08:30  {day} 08:30-09:30", shown);
            Assert.Contains($"[1] Kim, Jonah 08:30  {day} 08:30-09:30", shown);
            Assert.Contains($"[2] Diaz, Mateo 10:00  {day} 10:00-10:30", shown);
            Assert.Contains($"[3] Chen, Lily 13:00  {day} 13:00-13:45", shown);
            Assert.Contains($"[5] Brooks, Ethan 09:45  {DateTime.Today.AddDays(1):yyyy-MM-dd} 09:45-10:45", shown);
            const string grey = "#ff808080";
            Assert.Equal(grey, Colour(shown, "[0] Alvarez, Sofia"));   // SE, given in its slot
            Assert.Equal(grey, Colour(shown, "[2] Diaz, Mateo"));      // ST, given at another time that day
            Assert.NotEqual(grey, Colour(shown, "[3] Chen, Lily"));    // SE, given at another time
            Assert.NotEqual(grey, Colour(shown, "[1] Kim, Jonah"));    // an absence is not a given session

            Assert.Contains("[0]* \"Alvarez, Sofia SE\"", s[6]);
            Assert.Contains("sessionDetailFragment_startTimeTextView TextView \"08:30\"", s[6]);
            Assert.Contains("sessionDetailFragment_groupSize2 RadioButton [x]", s[6]);

            Assert.Contains("fragment ScheduleFragment", s[9]);
            Assert.Contains("toast: Sessions cannot be entered for the future", s[9]);
        }
    }
}
