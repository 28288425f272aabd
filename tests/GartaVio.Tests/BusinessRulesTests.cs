/*
 * Builds model objects in memory, hands them to the app's managers and database helpers, and
 * checks the messages or rows that come back. The Serviced helper yields a session that passes
 * validation. Each case then changes one or two fields so that a chosen rule fires, and finds that
 * rule by a fragment of its message. The Collection attribute puts these tests in the same xUnit
 * collection as the other AppData classes. xUnit never runs tests of one collection in parallel,
 * so they do not race on the shared database file and preferences.
 */
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.DL;
using BelneLin.Helpers;
using Xunit;

namespace GartaVio.Tests
{
    // The rules the jobs rest on, through 002's own code, with the real SQLite file and preferences in the
    // test data folder.
    [Collection(AppData.Name)]
    public class BusinessRulesTests
    {
        /// <summary>
        /// Gives a rendered SE session dated yesterday for employee 77, and its EndTime is always
        /// StartTime plus duration. With the defaults it runs 10:00 to 10:45 at Home, with a
        /// progress note long enough and one goal entry.
        /// </summary>
        static StdSession Serviced(string stdID = "S-RULES", int duration = 45, int startHour = 10, string location = "Home") => new StdSession
        {
            StdID = stdID, ServiceType = "SE", ServiceRendered = "Y", EmpID = "77", Duration = duration,
            DOS = DateTime.Today.AddDays(-1), strDOS = DateTime.Today.AddDays(-1).ToShortDateString(),
            StartTime = DateTime.Today.AddDays(-1).AddHours(startHour),
            EndTime = DateTime.Today.AddDays(-1).AddHours(startHour).AddMinutes(duration),
            Location = location, Progress = "Worked on colours and counting to ten.",
            GoalsWithAccuracy = new[] { new GoalAccuracy() },
        };

        /// <summary>
        /// Item2 of the result holds the message text. Item1 is a collection that the valid cases
        /// expect to be empty.
        /// </summary>
        static string Messages(SessionsManager manager, StdSession session) => manager.ValidateSession(session).Item2;

        [Fact]
        public void ValidateSession_reports_each_mistake_with_its_message()
        {
            // The student saved here has ServiceMinutes 40. So 45 passes as a multiple of 15, 40
            // passes as the mandate, and 50 passes as neither.
            YMDatabase.SaveItem(new Student { StdID = "S-RULES", ServiceType = "SE", EmpID = "77", ServiceMinutes = 40 });
            var manager = new SessionsManager(false);

            Assert.Empty(manager.ValidateSession(Serviced()).Item1);
            Assert.Empty(manager.ValidateSession(Serviced(duration: 40)).Item1); // the mandate
            Assert.Contains("No Student Selected", Messages(manager, Serviced(stdID: "")));

            // Only the text date is blanked and DOS keeps its value, so the blank-date rule is
            // seen to read strDOS.
            var blank = Serviced(); blank.strDOS = "";
            Assert.Contains("Date of service cannot be blank", Messages(manager, blank));
            // Only DOS moves two days ahead while the times stay on yesterday, so the future rule
            // is seen to read DOS.
            var future = Serviced(); future.DOS = DateTime.Today.AddDays(2);
            Assert.Contains("Future sessions are not allowed", Messages(manager, future));

            Assert.Contains("Services must match mandate or be in increments of 15", Messages(manager, Serviced(duration: 50)));
            // An SE session at Home starting at 7:00 breaks the 8:00 SEIT limit. The next case
            // moves to Remote and starts at 6:00, which is before the general 7:00 limit.
            Assert.Contains("SEIT sessions cannot start before 8:00 AM.", Messages(manager, Serviced(startHour: 7)));
            Assert.Contains("Sessions cannot start before 7:00 AM.", Messages(manager, Serviced(startHour: 6, location: "Remote")));
            // A start at 18:00 plus the default 45 minutes ends at 18:45, after the 6 PM SEIT
            // limit. The BT case below ends at 21:45, after 9 PM.
            Assert.Contains("SEIT services cannot end after 6:00 PM.", Messages(manager, Serviced(startHour: 18)));
            var late = Serviced(startHour: 21, location: "School"); late.ServiceType = "BT";
            Assert.Contains("Sessions cannot end after 9:00 PM.", Messages(manager, late));

            var group = Serviced(); group.GroupSize = "0";
            Assert.Contains("Group size must be greater than 0.", Messages(manager, group));
            var note = Serviced(); note.Progress = "Too short";
            Assert.Contains("Insufficient text entered for progress note.", Messages(manager, note));

            // This session is shifted by 15 minutes, so it runs 10:15 to 11:00 and overlaps the
            // checked session's 10:00 to 10:45. It is added to manager.Models, the list that the
            // conflict check compares against.
            var other = Serviced(); other.ID = 501; other.RecNum = 501; other.StudentName = "Ada Park"; other.StartTime = other.StartTime.AddMinutes(15);
            manager.Models.Add(other);
            Assert.Contains("Session conflicts with Ada Park at", Messages(manager, Serviced()));
            // This one has an ID but no RecNum, and it is still reported as a conflict.
            var unsynced = Serviced(); unsynced.ID = 502; unsynced.StudentName = "Ben Ito"; unsynced.StartTime = unsynced.StartTime.AddMinutes(15);
            // The first overlapping session is removed first, so the new one is the only possible
            // cause of the message.
            manager.Models.Remove(other); manager.Models.Add(unsynced);
            Assert.Contains("Session conflicts with Ben Ito at", Messages(manager, Serviced()));
        }

        [Fact]
        public void ValidateSession_checks_an_absence_by_its_own_fields()
        {
            var manager = new SessionsManager(false);
            // An absence two days ahead with 20 missed minutes. The messages come from the absence
            // fields, and the future-date rule is expected to stay silent.
            var absence = Serviced(); absence.ServiceRendered = "N"; absence.MissedTime = "20"; absence.DOS = DateTime.Today.AddDays(3);
            var messages = Messages(manager, absence);
            Assert.Contains("Absentee cannot be blank.", messages);
            Assert.Contains("Absence reason cannot be blank.", messages);
            Assert.Contains("Missed time must match mandate or be in increments of 15.", messages);
            Assert.DoesNotContain("Future sessions", messages);
        }

        [Fact]
        public void Signers_are_checked_by_their_first_name_and_offered_titles_by_the_service_location()
        {
            string Check(string first) => new RSigContact { FirstName = first, LastName = "Cohen" }.Validate();
            Assert.DoesNotContain("full first name", Check("Misha"));
            // A title before the surname and a name made of digits are both refused as a full
            // first name.
            Assert.Contains("full first name", Check("Mrs Cohen"));
            Assert.Contains("full first name", Check("123"));

            // The session's Location is empty, so the titles offered are expected to follow the
            // student's ServiceLocation.
            var manager = new SignatureRequestManager { RecType = SignatureRequestManager.SessionRecType,
                Session = new StdSession { Location = "" }, Student = new Student { ServiceLocation = "School" } };
            Assert.Equal(SessionsManager.SigneeTitles("School"), manager.TitleOfContacts);
        }

        /// <summary>
        /// A model type with no table in the store, so saving it throws.
        /// </summary>
        class Untabled : BelneLin.BL.Contracts.YMModelBase { }

        [Fact]
        public void A_failed_batch_save_is_rolled_back_and_the_next_batch_saves()
        {
            Assert.ThrowsAny<Exception>(() => YMDatabase.SaveItems(new[] { new Untabled() }));
            // After the failed batch, a new batch still saves and can be read back.
            YMDatabase.SaveItems(new[] { new Student { StdID = "S-BATCH" } });
            Assert.Contains(YMDatabase.GetItems<Student>(), x => x.StdID == "S-BATCH");
        }

        [Fact]
        public void A_bad_last_sync_reads_as_never()
        {
            // The raw preference is written under the key that Settings.LastSync reads, and the
            // unparsable text must come back as DateTime.MinValue.
            Xamarin.Essentials.Preferences.Set("LastSyncKey", "not a date");
            Assert.Equal(DateTime.MinValue, Settings.LastSync);
        }
    }
}
