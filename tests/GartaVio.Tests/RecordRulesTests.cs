/*
 * Calls the record managers directly and checks their validation messages and their save and
 * delete replies. The validator tests build their own managers and never sign in, while the save
 * and delete tests first run SignIn and then use the managers in the shared ItemStore. Each
 * validator returns a pair: the first item names the failing fields and the second joins their
 * messages. The tests change one value of an otherwise passing sheet, service or activity at a
 * time. The class shares its collection with InvoiceRulesTests, so the two never run at once, even
 * though both set the same environment variable to their own server.
 */
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using Xunit;

namespace GartaVio.Tests
{
    // The checks and save replies the sign-in sheet, indirect service, other activity and anecdotal note jobs
    // rest on, through 002's managers (the messages the device tests already show are not repeated here).
    [Collection(AppData.Name)]
    public class RecordRulesTests : IClassFixture<ServerProcess>
    {
        /// <summary>
        /// Set again for each test, before SignIn or any manager call reads it.
        /// </summary>
        public RecordRulesTests(ServerProcess server) => Environment.SetEnvironmentVariable("GALBELIA_SERVER", server.Url);

        /// <summary>
        /// Runs the four steps in this order on every call; the later tests use the managers it
        /// leaves loaded.
        /// </summary>
        static async Task SignIn()
        {
            ItemStore.Instance.ClearData();
            await GalbeliaService.Instance.Authenticate("dwhitfield", "Seit#2026");
            await GalbeliaService.Instance.GetInitData();
            await ItemStore.Instance.LoadData();
        }

        /// <summary>
        /// Captured once when the class is first used, so a run that crosses midnight keeps the
        /// earlier day.
        /// </summary>
        static readonly DateTime Yesterday = DateTime.Today.AddDays(-1);

        /// <summary>
        /// A passing sheet for yesterday at S302, 8:00 to 14:00 by default; the arguments move only
        /// the hours, so Sheet(inHour: 5) signs in at 5:00.
        /// </summary>
        static SignInSheet Sheet(int inHour = 8, int outHour = 14, int outMinute = 0) => new SignInSheet
        {
            SiteID = "S302", DOS = Yesterday, StrDOS = Yesterday.ToShortDateString(),
            SignIn = Yesterday.AddHours(inHour), SignOut = Yesterday.AddHours(outHour).AddMinutes(outMinute),
        };

        [Fact]
        public void ValidateSignSheet_checks_the_date_and_the_hours_of_the_day()
        {
            var manager = new SignInSheetManager(false);
            string Messages(SignInSheet sheet) => manager.ValidateSignSheet(sheet).Item2;

            // 6:00 to 22:59 passes, while a 5:00 sign-in and a 23:00 sign-out each draw a message.
            Assert.Equal("", Messages(Sheet(inHour: 6, outHour: 22, outMinute: 59)));
            // The blank check reads StrDOS, so clearing the string alone triggers it while DOS
            // still holds yesterday.
            var blank = Sheet(); blank.StrDOS = "";
            Assert.Contains("Date of service cannot be blank.", Messages(blank));
            var future = Sheet(); future.DOS = DateTime.Today.AddDays(1);
            Assert.Contains("Date of service cannot be in the future.", Messages(future));
            Assert.Equal(new[] { "TimeIn" }, manager.ValidateSignSheet(Sheet(inHour: 5)).Item1);
            Assert.Contains("Sign in cannot be before 5 AM.", Messages(Sheet(inHour: 5)));
            Assert.Contains("Sign out cannot be after 11 PM.", Messages(Sheet(outHour: 23)));
        }

        [Fact]
        public void ValidateIndirectService_asks_for_whole_half_hours_except_when_the_teacher_was_absent()
        {
            var manager = new IndirectServicesManager(false);
            IndirectService Service(int duration, string code = "1") => new IndirectService { StartTime = Yesterday.AddHours(10), Duration = duration, ServiceCode = code };

            // 60 minutes passes, 0 counts as blank and 45 as not a multiple of 30.
            Assert.Equal("", manager.ValidateIndirectService(Service(60)).Item2);
            Assert.Equal("Duration cannot be blank", manager.ValidateIndirectService(Service(0)).Item2);
            Assert.Equal("Duration must be in 30 minute increments", manager.ValidateIndirectService(Service(45)).Item2);
            // Code 443 with nothing else set passes, so that code skips the time, duration and
            // date checks.
            Assert.Equal("", manager.ValidateIndirectService(new IndirectService { ServiceCode = "443" }).Item2);
            var future = Service(30); future.DOS = DateTime.Today.AddDays(1);
            // ReplaceLineEndings turns the expected "\n" into the platform newline, which is what
            // the validator's lines end with.
            Assert.Equal("Date of service cannot be in the future.\n".ReplaceLineEndings(), manager.ValidateIndirectService(future).Item2);
            // DateTime.MinValue counts as blank; StartsWith allows more messages for the other
            // empty fields.
            Assert.StartsWith("Date of service cannot be blank.", manager.ValidateIndirectService(new IndirectService { DOS = DateTime.MinValue }).Item2);
        }

        [Fact]
        public void ValidateLogRecord_needs_a_date_and_a_contact_type()
        {
            var manager = new LogsManager(false, LogRecord.CallLogType);
            Assert.Equal("", manager.ValidateLogRecord(new CallLog { ContactType = "Anecdote", Description = "Drew a circle." }).Item2);
            var messages = manager.ValidateLogRecord(new CallLog { strDate = "", Description = "Drew a circle." });
            // Both field names come back in the order DOS, Contact, and each message ends in a
            // newline.
            Assert.Equal(new[] { "DOS", "Contact" }, messages.Item1);
            Assert.Equal("Date of contact cannot be blank.\nContact type cannot be blank.\n".ReplaceLineEndings(), messages.Item2);
        }

        [Fact]
        public async Task ValidateOtherActivity_follows_the_activities_bank()
        {
            await SignIn();
            var manager = ItemStore.Instance.OtherActivitiesManager;
            OtherActivity Activity(string act, string sub, string contact = "1") =>
                new OtherActivity { StdID = "51001", Duration = "30", ActivityID = act, SubActID = sub, ContactTypeID = contact };

            Assert.Equal("", manager.ValidateOtherActivity(Activity("5", "51")).Item2); // a comment it may take, not one it needs
            // These whole-string matches show that a single message comes back even when several
            // fields are empty, so the checks stop at the first failure.
            Assert.Equal("Please select the activity type.", manager.ValidateOtherActivity(Activity("", "")).Item2);
            Assert.Equal("Please select the details of the activity.", manager.ValidateOtherActivity(Activity("2", "")).Item2);
            Assert.Equal("Please select the contact type.", manager.ValidateOtherActivity(Activity("2", "22", "")).Item2);
            // A fractional duration string draws the blank message, not a separate one.
            var typed = Activity("5", "51"); typed.Duration = "1.5";
            Assert.Equal("Duration cannot be blank", manager.ValidateOtherActivity(typed).Item2);
            var future = Activity("2", "21"); future.DOS = DateTime.Today.AddDays(1);
            Assert.Equal("Date of service cannot be in the future.\n".ReplaceLineEndings(), manager.ValidateOtherActivity(future).Item2);
        }

        [Fact]
        public async Task Saves_pass_on_the_back_ends_refusal_and_a_note_takes_its_number_from_the_reply()
        {
            await SignIn();

            // Each refusal comes back as ("Error", message), and the object is neither added to
            // Models nor marked synced.
            var sheet = Sheet(); sheet.SiteID = "S999";
            Assert.Equal(("Error", "This site is not one of your sites."), (await ItemStore.Instance.SignInSheetManager.SaveSignSheet(sheet)).ToValueTuple());
            Assert.DoesNotContain(sheet, ItemStore.Instance.SignInSheetManager.Models);
            var service = new IndirectService { IEPSCounter = "000000", StartTime = Yesterday.AddHours(9), Duration = 30, ServiceCode = "1" };
            Assert.Equal(("Error", "This mandate is not on your caseload."), (await ItemStore.Instance.IndirectServicesManager.SaveIndirectService(service)).ToValueTuple());
            var activity = new OtherActivity { StdID = "59999", ActivityID = "2", SubActID = "21", ContactTypeID = "1", Duration = "30" };
            Assert.Equal(("Error", "This student is not on your caseload."), (await ItemStore.Instance.OtherActivitiesManager.SaveOtherActivity(activity)).ToValueTuple());
            Assert.False(service.Synced || activity.Synced);

            // "status|note|message|recNum": the message is the third part, the number the fourth.
            var seitNote = new SeitLog { StdID = "59999", ContactType = "Anecdote", Description = "Counted to five." };
            Assert.Equal(("Error", "This student is not on your caseload."), (await ItemStore.Instance.SeitLogsManager.SaveLogRecord(seitNote)).ToValueTuple());
            // Invoice mode (the paperwork errors) keeps nothing on the device.
            var invoiceLogs = new LogsManager(false, LogRecord.CallLogType, true);
            var note = new CallLog { StdID = "51001", ContactType = "Anecdote", Description = "Counted to five." };
            Assert.Equal("Success", (await invoiceLogs.SaveLogRecord(note)).Item1);
            // RecNum and Synced come from the reply; GetCallLogs then finds the note on the back
            // end under that number, and after the delete it is gone.
            Assert.True(note.RecNum > 0 && note.Synced && note.ID == 0);
            Assert.Contains((await GalbeliaService.Instance.GetCallLogs()).Cast<CallLog>(), x => x.RecNum == note.RecNum && x.Description == "Counted to five.");
            Assert.Equal("Success", (await invoiceLogs.DeleteLogRecord(note)).Item1);
            Assert.DoesNotContain(await GalbeliaService.Instance.GetCallLogs(), x => x.RecNum == note.RecNum);
        }

        [Fact]
        public async Task A_delete_the_back_end_cannot_take_keeps_the_record_listed()
        {
            await SignIn();
            // Records with a RecNum above zero already exist on the back end, so deleting them
            // needs a call to it.
            var activity = ItemStore.Instance.OtherActivitiesManager.Models.First(x => x.RecNum > 0);
            var service = ItemStore.Instance.IndirectServicesManager.Models.First(x => x.RecNum > 0);
            var url = Environment.GetEnvironmentVariable("GALBELIA_SERVER");
            // Nothing answers on port 9 at loopback, so both deletes fail to connect; the finally
            // restores the fixture's URL even when an assertion throws.
            Environment.SetEnvironmentVariable("GALBELIA_SERVER", "http://127.0.0.1:9");
            try
            {
                Assert.Equal("Error", (await ItemStore.Instance.OtherActivitiesManager.DeleteOtherActivity(activity)).Item1);
                Assert.Equal("Error", (await ItemStore.Instance.IndirectServicesManager.DeleteIndirectService(service)).Item1);
            }
            finally { Environment.SetEnvironmentVariable("GALBELIA_SERVER", url); }
            // A failed delete leaves Deleted false on both records, so they stay listed.
            Assert.False(activity.Deleted || service.Deleted);
        }
    }
}
