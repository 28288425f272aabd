/*
 * Runs a device process on scripted commands against the ServerProcess fixture's URL, then checks
 * the printed screens and what a second device loads afterwards. Run puts the sign-in commands
 * from SignInJobsTests in front of every script. It then skips one print plus one print per
 * sign-in command, which leaves only the prints that follow the script's own commands. Stored
 * signs a new device into the same back end and reads one table from its store, so a record passes
 * only if the back end kept it and sent it back at sign-in. Each test creates and checks a record
 * and deletes a seeded one within a single script.
 */
using BelneLin.BL.Models;
using Xunit;

namespace GartaVio.Tests
{
    // Sign-in sheets, indirect services, other activities and anecdotal notes, from the device start against
    // the back-end stand-in: each job as its user runs it, then a fresh device signs in and loads what the
    // back end kept.
    public class RecordJobsTests : IClassFixture<ServerProcess>
    {
        /// <summary>
        /// The class fixture is shared by every test here, so one back end holds what each test
        /// saves or deletes.
        /// </summary>
        readonly ServerProcess server;

        public RecordJobsTests(ServerProcess server) => this.server = server;

        /// <summary>
        /// This reuses the sign-in script from SignInJobsTests, so any change there moves the start
        /// point of every script here.
        /// </summary>
        static readonly string[] Home = SignInJobsTests.SignIn;

        // The prints after each command, the first being the one after commands[0].
        string[] Run(params string[] commands) => new DeviceProcess().Run(server.Url, Home.Concat(commands).ToArray()).Skip(1 + Home.Length).ToArray();

        // The records of a fresh device signed in against the same back end.
        List<T> Stored<T>() where T : new()
        {
            // The new device runs only the sign-in script, so its table holds what the back end
            // sent at sign-in, not what the first device kept locally.
            var device = new DeviceProcess();
            device.Run(server.Url, Home);
            // The store is disposed when the method returns, after its table has been copied into
            // a list.
            using var db = device.Store();
            return db.Table<T>().ToList();
        }

        // A seed date: the Sunday of this week, moved by days.
        static DateTime Week(int days) => DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek + days);

        [Fact]
        public void A_new_sign_in_sheet_shows_the_session_times_is_checked_signed_by_both_and_stored()
        {
            // Week(-7 + 4) is Thursday of last week: this week's Sunday, back seven days, then
            // four forward; run on a Wednesday it is six days ago.
            var dos = Week(-7 + 4);
            // The empty sheet is saved first. Site, date and times are then filled, with a 7:00
            // sign-out under the 8:30 sign-in, then 14:00, before both signatures are taken.
            var s = Run("tap main_view_schoolattendance", "tap newFab", "menu save", "button OK", "pick site 3", "tap dos",
                "type datePicker " + dos.ToString("yyyy-MM-dd"), "button OK", "tap time_in", "type timePicker 8:30", "button OK",
                "tap time_out", "type timePicker 7:00", "button OK", "menu save", "button OK",
                "tap time_out", "type timePicker 14:00", "button OK",
                "menu emp_sign", "sign captureSignatureView", "tap btnSave", "menu rep_sign", "sign captureSignatureView", "tap btnSave");

            Assert.Contains("message \"Site cannot be blank.\\nTime In cannot be blank.\\nTime out cannot be blank.\\n\"", s[2]);
            // With both site and date set (after the date dialog's OK), the screen shows that
            // day's earliest and latest session times and preselects a signer.
            Assert.Contains("earliest_start_time TextView \"Earliest session time: 10:00\"", s[7]);
            Assert.Contains("latest_end_time TextView \"Latest session time: 10:30\"", s[7]);
            Assert.Contains("[1]* \"Grace Liu - Secretary\"", s[7]);
            // This print follows the second save, made while sign-out is still 7:00 and sign-in is
            // 8:30.
            Assert.Contains("message \"Sign out cannot be before sign in.\\n\"", s[14]);
            // The employee signature opens SignatureActivity over MainActivity; once saved, the
            // field reads Signed, and the rep signature screen adds a signer title spinner.
            Assert.Contains("activities: MainActivity > SignatureActivity", s[19]);
            Assert.Contains("emp_sign \"Signed\"", s[21]);
            Assert.Contains("signatureSignerTitleSpinner Spinner", s[22]);
            // The second signature save returns to the sheet list.
            Assert.Contains("fragment SignInSheetListFragment", s[24]);

            // The sheet is found by site and date. It must have a back-end record number, be
            // synced, carry both signatures and keep the corrected 8:30 and 14:00 times.
            var sheet = Assert.Single(Stored<SignInSheet>(), x => x.SiteID == "S302" && x.DOS.Date == dos);
            Assert.True(sheet.RecNum > 0 && sheet.Synced);
            Assert.False(string.IsNullOrEmpty(sheet.EmpSig) || string.IsNullOrEmpty(sheet.RepSig));
            Assert.Equal("60004", sheet.SignerID);
            Assert.Equal((new TimeSpan(8, 30, 0), new TimeSpan(14, 0, 0)), (sheet.SignIn.TimeOfDay, sheet.SignOut.TimeOfDay));
        }

        [Fact]
        public void A_new_sheet_needs_a_site_for_its_signer_contacts_and_a_cleared_signature_can_be_saved_again()
        {
            // After backing out of the new sheet, the script opens an existing sheet from the list
            // and clears its rep signature.
            var s = Run("tap main_view_schoolattendance", "tap newFab", "tap signature_contacts", "button OK", "back",
                "pick listView 3", "menu rep_sign", "tap btnClear", "button Yes");

            Assert.Contains("message \"Please select a site first.\"", s[2]);
            // The trailing newline makes the line end right after the label, so the Save button
            // carries no disabled mark after the clear.
            Assert.Contains("btnSave Button \"Save\"\n", s[8]);
        }

        [Fact]
        public void A_sites_sheets_send_a_request_warn_on_back_delete_and_collect_the_rep_signature()
        {
            // The script sends a signature request, edits a time and backs out, cancels the
            // warning, and deletes the sheet. It then signs the request left in the request list.
            var s = Run("tap main_view_sites", "pick android:List 1", "tap signInSheetLayout", "pick listView 1", "menu sig_request",
                "pick listView 3", "tap time_out", "type timePicker 15:00", "button OK", "back", "button Cancel", "menu delete", "button Yes",
                "back", "tap sigRequestLayout", "pick listView 1", "sign captureSignatureView", "tap btnSave");

            Assert.Contains("toast: Request Sent.", s[4]);
            // WaitForLine blocks until the back end logs the mailing for record 70102, type 2.
            server.WaitForLine(@"Signature request mailed to v\.ramos@littleoaks\.example for record 70102 \(type 2\)");
            // Cancel on this warning keeps the detail fragment open, so the delete that follows
            // acts on the same sheet.
            Assert.Contains("message \"Are you sure you want to leave this sign sheet?\"", s[9]);
            Assert.Contains("fragment SignInSheetDetailFragment", s[10]);
            Assert.Contains("message \"Are you sure you want to delete this sign in sheet?\"", s[11]);
            Assert.Contains("fragment SignInSheetListFragment", s[12]);
            // The request list has one row and no second one, and that row is gone after the
            // signature is saved.
            Assert.Contains("[1] row1", s[14]);
            Assert.DoesNotContain("[2]", s[14]);
            Assert.Contains("activities: MainActivity > SignatureActivity", s[15]);
            Assert.DoesNotContain("[1] row1", s[17]);

            // The sheet deleted on screen is 70101, and the one whose request was signed, 70102,
            // now has a rep signature.
            var sheets = Stored<SignInSheet>();
            Assert.DoesNotContain(sheets, x => x.RecNum == 70101);
            Assert.False(string.IsNullOrEmpty(sheets.Single(x => x.RecNum == 70102).RepSig));
        }

        [Fact]
        public void An_indirect_service_is_checked_hides_time_when_absent_and_is_stored_and_one_deleted()
        {
            // The script picks service type 3 and then type 1, sets a 10:00 start and one stepper
            // step, and saves. It then deletes the fourth listed service.
            var s = Run("tap main_view_students", "pick studentList 4", "tap indirectServicesButton", "tap addIndirectServiceNoteButton",
                "menu action_save", "button OK", "pick spinnerServiceType 3", "pick spinnerServiceType 1", "tap textViewStartTime",
                "type timePicker 10:00", "button OK", "tap numberStepperPlus", "menu action_save",
                "pick listView 3", "menu action_delete", "button Yes");

            Assert.Contains("message \"Start Time cannot be blank.\\nService cannot be blank\"", s[4]);
            // Service type 3 hides both the start time and the duration stepper; picking type 1
            // brings them back for the rest of the script.
            Assert.DoesNotContain("textViewStartTime", s[6]);
            Assert.DoesNotContain("viewNumberStepper", s[6]);
            // One tap on the plus gives 60, which is then stored as the duration.
            Assert.Contains("numberStepperValue EditText \"60\"", s[11]);
            Assert.Contains("[0] \"" + DateTime.Today.ToString("MM/dd/yyyy") + "\" | \"10:00\"", s[12]);
            Assert.Contains("[1]* \"T consultation/modification of environment\"", s[13]);
            Assert.Contains("message \"Are you sure you want to delete this record?\"", s[14]);
            Assert.DoesNotContain("[3]", s[15]);

            // Seeded record 70109 is gone, and only today's new service remains for today.
            var services = Stored<IndirectService>();
            Assert.DoesNotContain(services, x => x.RecNum == 70109);
            var service = Assert.Single(services, x => x.DOS == DateTime.Today);
            Assert.Equal(("1", 60, new TimeSpan(10, 0, 0)), (service.ServiceCode, service.Duration, service.StartTime.TimeOfDay));
            Assert.True(service.RecNum > 0);
        }

        [Fact]
        public void An_other_activity_is_picked_from_the_bank_checked_stored_shown_again_and_one_deleted()
        {
            // The first student is not SE and only opens the form. The script then backs out to
            // another student, saves empty, picks list position 1 in each spinner, steps the
            // duration twice, saves without and then with a comment, reopens the first row, and
            // deletes the second.
            var s = Run("tap main_view_students", "pick studentList 3", "tap otherActivitiesButton", "tap list_activity_add", "back", "back",
                "back", "pick studentList 0", "tap otherActivitiesButton", "tap list_activity_add", "menu other_activity_save", "button OK",
                "pick other_activity_activity 1", "pick other_activity_sub_activity 1", "pick other_activity_contact_type 1",
                "tap numberStepperPlus", "tap numberStepperPlus", "menu other_activity_save", "button OK",
                "type other_activity_comments Called the family about carryover.", "menu other_activity_save",
                "pick list_view 0", "back", "pick list_view 1", "menu other_activity_delete", "button Yes");

            // Not an SE student: the bank's activity "2", locked.
            Assert.Contains("other_activity_activity Spinner (disabled)\n    [0]* \"Team Meeting\"", s[3]);
            // For this student the activity spinner is enabled.
            Assert.Contains("other_activity_activity Spinner\n", s[9]);
            Assert.Contains("message \"Duration cannot be blank\"", s[10]);
            // The comments cell appears once a sub-activity is picked.
            Assert.Contains("other_activity_comments_cell", s[13]);
            Assert.Contains("message \"Please enter a comment.\"", s[17]);
            Assert.Contains("[0] \"" + DateTime.Today.ToString("MM/dd/yyyy") + "\" | \"Coordination\"", s[20]);
            Assert.Contains("[1]* \"Phone\"", s[21]);
            Assert.Contains("other_activity_comments EditText \"Called the family about carryover.\"", s[21]);
            Assert.Contains("message \"Are you sure you want to delete this record?\"", s[24]);
            Assert.DoesNotContain("[1]", s[25]);

            var activities = Stored<OtherActivity>();
            Assert.DoesNotContain(activities, x => x.RecNum == 70112);
            var activity = Assert.Single(activities, x => x.StdID == "51001");
            // Spinner positions 1 are stored as activity 5, sub-activity 52 and contact type 2,
            // the bank's IDs rather than the positions; two stepper taps are stored as "30".
            Assert.Equal(("5", "52", "2", "30"), (activity.ActivityID, activity.SubActID, activity.ContactTypeID, activity.Duration));
            Assert.Equal("Called the family about carryover.", activity.Comments);
        }

        [Fact]
        public void An_anecdotal_note_is_checked_warns_on_back_after_the_date_is_stored_and_one_deleted()
        {
            // The script saves an empty note, types a description, opens and cancels the date
            // dialog, backs out and cancels the warning, saves, then deletes the second listed
            // note.
            var s = Run("tap main_view_students", "pick studentList 0", "tap anecdotesButton", "tap fabMainStudentButton", "menu save_item",
                "back", "type detailDescription Sofia shared the blocks with a peer.", "tap detail_ddlDateOfService", "button Cancel",
                "back", "button Cancel", "menu save_item", "pick listViewStudsAll 1", "menu delete_item", "button Yes");

            Assert.Contains("message \"Description cannot be blank.\\n\"", s[4]);
            // The warning comes on the back after the date dialog was opened; Cancel keeps the
            // note open, so the following save still applies.
            Assert.Contains("message \"Are you sure you want to leave this record?\"", s[9]);
            Assert.Contains("fragment LogRecordListFragment", s[11]);
            Assert.Contains("[1] ", s[11]);
            Assert.Contains("message \"Are you sure you want to delete this record?\"", s[13]);
            Assert.DoesNotContain("[1] ", s[14]);

            // After the delete, only the new anecdote is left for this student, so the row deleted
            // was a seeded one.
            var notes = Stored<CallLog>().Where(x => x.StdID == "51001").ToList();
            var note = Assert.Single(notes);
            Assert.Equal(("Anecdote", "Sofia shared the blocks with a peer."), (note.ContactType, note.Description));
            Assert.True(note.RecNum > 0 && note.DOS == DateTime.Today);
        }
    }
}
