/*
 * Scripts the app's session screens on a simulated device against a back-end process and checks
 * both the printed screens and the device's store; the last class calls SessionsManager,
 * RSigContact and SignatureRequestManager directly. SessionScripts supplies the sign-in prefix, a
 * reusable new-session command list, a row lookup by printed text and a read of the store. Most
 * job tests make or change data on one device, then sign in on a fresh device to see what the back
 * end kept. Tests of one class share that class's fixture process, so sessions saved by one test
 * stay on the back end for the others. FinalizedMonthServer starts its process from a changed seed
 * for its own class.
 */
using System.Text.RegularExpressions;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.DL;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GartaVio.Tests
{
    // The sessions jobs as a user runs them on the device (dwhitfield, the seed's full caseload), against the
    // back-end stand-in; each test checks the prints and what the back end or the device's store then holds.
    static class SessionScripts
    {
        /// <summary>
        /// Four commands that sign in and dismiss the prompt that follows; Run puts them in front
        /// of every script and counts them when trimming the prints.
        /// </summary>
        public static readonly string[] SignIn = { "type et_username dwhitfield", "type et_password Seit#2026", "tap loginBtn", "button Not now" };

        /// <summary>
        /// Negative values reach forward: Day(-1) is tomorrow, which the substitution test uses to
        /// get the future-date refusal.
        /// </summary>
        public static string Day(int daysAgo) => DateTime.Today.AddDays(-daysAgo).ToString("yyyy-MM-dd");

        // A new serviced session up to Save: student (spinner row), date and time through their pickers,
        // the first goal rated 60%, the note through the progress helper's steps and the text entry.
        public static string[] NewSession(int student, int daysAgo, string time, string note, params string[] more) => new[]
        {
            "menu miAddSession", $"pick sessionDetailFragment_studentSpinner {student}",
            "tap sessionDetailFragment_dosTextView", $"type datePicker {Day(daysAgo)}", "button OK",
            "tap sessionDetailFragment_startTimeTextView", $"type timePicker {time}", "button OK",
        }.Concat(more).Concat(new[]
        {
            "tap sessionDetailFragment_goalCell", "pick listView 0", "pick seekBar 6", "tap btnSave", "menu action_save",
            "tap sessionDetailFragment_addProgress", "tap nextButton", "tap nextButton", "tap nextButton",
            $"type textEntryText {note}", "tap textEntryDone",
        }).ToArray();

        /// <summary>
        /// The device returns more prints than commands. Dropping SignIn.Length + 1 at the front
        /// and one at the end leaves s[i] as the print after commands[i], which every index in the
        /// tests below relies on; for example, s[2] follows the third command. A regex that finds
        /// no bracketed index makes int.Parse throw, and First throws when no line holds all the
        /// texts.
        /// </summary>
        public static string[] Run(ServerProcess server, DeviceProcess device, params string[] commands) =>
            device.Run(server.Url, SignIn.Concat(commands).ToArray()).Skip(SignIn.Length + 1).SkipLast(1).ToArray();

        // The index of the list row whose print holds all the given texts.
        public static int Row(string screen, params string[] texts) =>
            screen.Split('\n').Where(l => texts.All(l.Contains)).Select(l => int.Parse(Regex.Match(l, @"^\s*\[(\d+)\]").Groups[1].Value)).First();

        /// <summary>
        /// Reads every StdSession row from the device's store, which is disposed before returning,
        /// so the list is a snapshot taken after the script ended.
        /// </summary>
        public static List<StdSession> Sessions(DeviceProcess device)
        {
            using var db = device.Store();
            return db.Table<StdSession>().ToList();
        }
    }

    public class SessionJobsTests : IClassFixture<ServerProcess>
    {
        readonly ServerProcess server;
        public SessionJobsTests(ServerProcess server) => this.server = server;

        [Fact]
        public void A_serviced_session_is_checked_saved_with_goals_and_note_edited_and_deleted()
        {
            // The first device fails twice before it saves. Leaving an empty new session asks for
            // confirmation (s[2]), a date of tomorrow is refused on save (s[8]), and three steps
            // then back out to the list (s[11]).
            var first = new DeviceProcess();
            var s = SessionScripts.Run(server, first, new[] { "tap main_view_sessions", "menu miAddSession", "back", "button Cancel",
                    "pick sessionDetailFragment_studentSpinner 3", "tap sessionDetailFragment_dosTextView",
                    $"type datePicker {DateTime.Today.AddDays(1):yyyy-MM-dd}", "button OK", "menu menu_save", "back", "back", "button YES" }
                .Concat(SessionScripts.NewSession(3, 1, "15:00", "Lily named eight objects and took turns twice.", "check sessionDetailFragment_groupSize2"))
                .Append("menu menu_save").ToArray());

            Assert.Contains("Are you sure you want to leave this session?", s[2]);
            Assert.Contains("Future sessions are not allowed", s[8]);
            Assert.Contains("SessionListFragment", s[11]);
            // Matched on the note text because the store also holds the seed's sessions; Single
            // fails if the note was saved twice.
            var saved = SessionScripts.Sessions(first).Single(x => x.Progress == "Lily named eight objects and took turns twice.");
            // Synced together with a positive RecNum shows the back end accepted the record and
            // gave it its number.
            Assert.True(saved.Synced && saved.RecNum > 0);
            Assert.Equal("2", saved.GroupSize);
            Assert.Equal(60, saved.GoalsWithAccuracy.Single().Accuracy);
            Assert.Contains("15:00", s.Last());

            // A later sign-in reads it back from the back end: edit it, save a 1:1 session over the group one
            // (Save sends it confirmed, so the back end's overlap check asks nothing), then delete the first.
            var row = SessionScripts.Row(s.Last(), "Chen, Lily", "15:00");
            // The row index comes from the first device's last list print, and a fresh device
            // signs in and reads that same list from the back end.
            var second = new DeviceProcess();
            var t = SessionScripts.Run(server, second, new[] { "tap main_view_sessions", $"pick cntSessionList {row}", "menu menu_save", "tap numberStepperPlus", "menu menu_save" }
                .Concat(SessionScripts.NewSession(4, 1, "15:15", "Mateo used three new words in play today."))
                .Concat(new[] { "menu menu_save", $"pick cntSessionList {row + 1}", "menu btnDelete", "button Yes" }).ToArray());

            // t[1] is the detail opened from the list: a saved session opens with its save item
            // labelled Edit.
            Assert.Contains("menu menu_save \"Edit\"", t[1]);
            // t.Length - 4 is the print after saving the 1:1 session, which comes before the pick,
            // delete and confirm steps. With no dialog and no toast there, the overlap with the
            // group session raised no question.
            Assert.Contains("fragment SessionListFragment", t[t.Length - 4]);
            Assert.DoesNotContain("dialog", t[t.Length - 4]);
            Assert.DoesNotContain("toast:", t[t.Length - 4]);
            Assert.Contains("Are you sure you want to delete this session?", t[t.Length - 2]);
            var store = SessionScripts.Sessions(second);
            // The deleted record is the original session. The test expects the new 15:15 session
            // to be listed above it, which pushes the original to row + 1.
            Assert.DoesNotContain(store, x => x.RecNum == saved.RecNum);
            Assert.Contains(store, x => x.Progress == "Mateo used three new words in play today." && x.Synced);
        }

        // A goal's rating row, closed, then reused for another goal once the list is filtered, rates that goal alone.
        [Fact]
        public void A_goal_rated_in_a_filtered_list_is_the_only_one_rated()
        {
            // Row 0 is opened and then cancelled unrated. Searching for 'turns' narrows the list
            // so that row 0 now holds another goal, and that goal is rated. Typing with no text
            // clears the search, so s[10] shows both goals with only the second at 60%.
            var s = SessionScripts.Run(server, new DeviceProcess(), "tap main_view_sessions", "menu miAddSession", "pick sessionDetailFragment_studentSpinner 1",
                "tap sessionDetailFragment_goalCell", "pick listView 0", "tap btnCancel", "type action_search turns", "pick listView 0", "pick seekBar 6",
                "tap btnSave", "type action_search", "menu action_save");

            Assert.Contains("textViewDescription \"Will follow two-step directions in class routines\" | textViewAccuracy \"\"", s[10]);
            Assert.Contains("textViewDescription \"Will take turns with a peer during play\" | textViewAccuracy \"60%\"", s[10]);
            Assert.Contains("Goals Selected: 1", s[11]);
        }

        [Fact]
        public void An_absence_is_checked_saved_and_deleted()
        {
            var first = new DeviceProcess();
            // The trailing space in 'type numberStepperValue ' empties the missed-time field, so
            // the save at step 10 fails with the blank-time message. Back dismisses it before 30
            // is entered.
            var s = SessionScripts.Run(server, first, "tap main_view_sessions", "menu miAdd", "menu menu_save", "pick studspinner 3",
                "pick spinnerAbsentee 2", "pick spinnerAbsentReason 1", "tap txtDOS", $"type datePicker {SessionScripts.Day(3)}", "button OK",
                "type numberStepperValue ", "menu menu_save", "back", "type numberStepperValue 30", "menu menu_save");

            Assert.Contains("toast: Please select a student first", s[2]);
            Assert.Contains("Note that the duration of makeups must be <= to the missed time", s[3]);
            Assert.Contains("\"Late to School\"", s[5]);
            Assert.Contains("Missed time cannot be blank.", s[10]);
            // The student picked at spinner row 3 is stored as 51003, and the DOS of three days
            // ago matches the picked date. ServiceRendered N marks the record as an absence.
            var absence = SessionScripts.Sessions(first).Single(x => x.ServiceRendered == "N" && x.StdID == "51003" && x.DOS == DateTime.Today.AddDays(-3));
            Assert.True(absence.Synced && absence.RecNum > 0);
            Assert.Equal(("Student", "Late to School"), (absence.WhoWasAbsent, absence.AbsenceReason));
            // Found by name, the Absent marker and the 30 minutes entered, so the second device
            // picks the same record.
            var row = SessionScripts.Row(s.Last(), "Chen, Lily", "Absent", "30 minutes");

            var second = new DeviceProcess();
            // Deletion from a freshly signed-in device: t[2] is the confirmation and t[3] the list
            // after Yes.
            var t = SessionScripts.Run(server, second, "tap main_view_sessions", $"pick cntSessionList {row}", "menu menu_delete", "button Yes");
            Assert.Contains("Are you sure you want to delete this session?", t[2]);
            Assert.DoesNotContain(t[3].Split('\n'), l => l.Contains("Chen, Lily") && l.Contains("30 minutes"));
            Assert.DoesNotContain(SessionScripts.Sessions(second), x => x.RecNum == absence.RecNum);
        }

        [Fact]
        public void A_session_is_signed_on_the_device_and_a_sites_unsigned_session_from_its_list()
        {
            var device = new DeviceProcess();
            var s = SessionScripts.Run(server, device, new[] { "tap main_view_sessions" }
                .Concat(SessionScripts.NewSession(1, 2, "16:00", "Sofia followed two-step directions at circle.",
                    "check sessionDetailFragment_makeupOption", "pick sessionDetailFragment_absenceDateSpinner 1"))
                .Concat(new[] { "pick sessionDetailFragment_MakeupReason 2", "menu rbtnSign", "sign captureSignatureView", "tap btnSave", "tap btnClear", "button Yes", "sign captureSignatureView",
                    "pick signatureSignerTitleSpinner 2", "tap btnSave" }).ToArray());

            // Found by search rather than by counting, since the commands before it include
            // NewSession's list. The signature steps then sit at fixed offsets: i + 2 is the save
            // without a signer title, i + 3 the clear, and i + 7 the final save back to the list.
            var i = Array.FindIndex(s, x => x.StartsWith("menu rbtnSign"));
            Assert.Contains("activities: MainActivity > SignatureActivity", s[i]);
            Assert.Contains("toast: Please select signer", s[i + 2]);
            Assert.Contains("Clear Signature?", s[i + 3]);
            // In the final list, the makeup row ((M)) at 16:00 carries the signature-done icon.
            Assert.Contains("mtrl_ic_signature_done", s[i + 7].Split('\n').First(l => l.Contains("Alvarez, Sofia") && l.Contains("(M)") && l.Contains("16:00")));
            var later = new DeviceProcess();
            // A new device reads the signed session back: it shows as Signed, and its start time
            // is disabled.
            var opened = SessionScripts.Run(server, later, "tap main_view_sessions", $"pick cntSessionList {SessionScripts.Row(s[i + 7], "Alvarez, Sofia", "16:00")}", "menu menu_save");
            Assert.Contains("rbtnSign \"Signed\"", opened[2]);
            Assert.Matches("sessionDetailFragment_startTimeTextView TextView \"16:00\" \\(disabled\\)", opened[2]);
            var signed = SessionScripts.Sessions(device).Single(x => x.Progress == "Sofia followed two-step directions at circle.");
            Assert.Equal("60002", signed.SignerID);
            // The makeup reason picked at row 2 is stored in AbsenceReason on the makeup session
            // itself.
            Assert.Equal("Student unavailable due to conflict of schedules as per teacher", signed.AbsenceReason);
            // The absence the makeup points to through AbsenceID now carries a makeup date, as the
            // later device read it from the back end.
            Assert.False(string.IsNullOrEmpty(SessionScripts.Sessions(later).Single(x => x.RecNum == signed.AbsenceID).MakeupDate));
            // The stored signature is base64 whose first four bytes are the PNG file signature, so
            // the pad's drawing is kept as a PNG image.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, Convert.FromBase64String(signed.Signature).Take(4));

            var site = new DeviceProcess();
            // Signing from a site: the site at list row 1 opens its sessions, row 1 opens one of
            // them for signing (t[3] names its student), and once saved the list has no dated rows
            // left.
            var t = SessionScripts.Run(server, site, "tap main_view_sites", "pick android:List 1", "tap mySessionLayout", "pick cntSessionList 1",
                "sign captureSignatureView", "pick signatureSignerTitleSpinner 2", "tap btnSave");
            Assert.Contains("Session for Alvarez, Sofia", t[3]);
            Assert.Contains("SessionListFragment", t.Last());
            Assert.DoesNotContain("lvw_session_item_dos", t.Last());
            Assert.DoesNotContain(SessionScripts.Sessions(site), x => x.SiteID == "S301" && x.RequiresSig && string.IsNullOrEmpty(x.Signature));
        }
    }

    // The back end with Alvarez's (SE) month of two days ago finalized and Brooks's absence of the seed signed for by a teacher.
    public class FinalizedMonthServer : ServerProcess
    {
        /// <summary>
        /// The seed is changed before the back-end process starts. Invoices is replaced outright,
        /// so this finalized month is the only invoice the user has.
        /// </summary>
        public FinalizedMonthServer() : base(seed =>
        {
            // Picks the signed-in user's data by user name; First throws if the seed lacks that
            // user.
            var data = seed["employees"].First(x => (string)x["UserName"] == "dwhitfield")["data"];
            // The month is taken from two days ago, the same day the makeup below is dated, so the
            // two share a month even at the start of a month.
            data["Invoices"] = new JArray(new JObject { ["Month"] = $"{DateTime.Today.AddDays(-2):yyyy-MM}", ["StdID"] = "51001", ["ServiceType"] = "SE", ["Finalized"] = true });
            // Seed record 70058 is the absence given a signer title here, so the test can check
            // that saving it keeps the title.
            data["Sessions"].First(x => (int)x["RecNum"] == 70058)["SigneeTitle"] = "Teacher";
        }) { }
    }

    public class SessionSavedJobsTests : IClassFixture<FinalizedMonthServer>
    {
        readonly FinalizedMonthServer server;
        public SessionSavedJobsTests(FinalizedMonthServer server) => this.server = server;

        [Fact]
        public void A_makeup_the_back_end_refuses_links_no_absence_and_a_saved_absence_keeps_its_signer_title()
        {
            var device = new DeviceProcess();
            // The makeup dated two days ago falls in the finalized month, so the back end refuses
            // its save.
            var s = SessionScripts.Run(server, device, new[] { "tap main_view_sessions" }
                .Concat(SessionScripts.NewSession(1, 2, "16:00", "Sofia matched four colours.", "check sessionDetailFragment_makeupOption", "pick sessionDetailFragment_absenceDateSpinner 1"))
                .Concat(new[] { "pick sessionDetailFragment_MakeupReason 2", "menu menu_save" }).ToArray());
            Assert.Contains("This month has been finalized for this student.", s.Last());
            // 70085 is the absence picked for the makeup. Because the save was refused, its
            // MakeupDate stays empty, so the device kept no link.
            Assert.True(string.IsNullOrEmpty(SessionScripts.Sessions(device).Single(x => x.RecNum == 70085).MakeupDate));

            var later = new DeviceProcess();
            // s[0], the sessions list, gives the row of the absence; opening and saving it again
            // must not drop the seeded title.
            SessionScripts.Run(server, later, "tap main_view_sessions", $"pick cntSessionList {SessionScripts.Row(s[0], "Brooks, Ethan", "Absent")}", "menu menu_save");
            Assert.Equal("Teacher", SessionScripts.Sessions(later).Single(x => x.RecNum == 70058).SigneeTitle);
        }
    }

    public class SessionRequestJobsTests : IClassFixture<ServerProcess>
    {
        readonly ServerProcess server;
        public SessionRequestJobsTests(ServerProcess server) => this.server = server;

        [Fact]
        public void An_absence_is_offered_for_substitution()
        {
            var device = new DeviceProcess();
            // Saving with no date is refused (s[3]), and tomorrow is refused twice (s[8], s[10]).
            // A date four days ago with zero minutes asks for minutes (s[16]), and 60 minutes with
            // both reasons then succeeds.
            var s = SessionScripts.Run(server, device, "tap main_view_students", "pick studentList 0", "tap substitutionButton", "menu menu_save", "back",
                "tap na_date_of_shift", $"type datePicker {SessionScripts.Day(-1)}", "button OK", "menu menu_save", "back", "menu menu_save", "back",
                "tap na_date_of_shift", $"type datePicker {SessionScripts.Day(4)}", "button OK", "type numberStepperValue 0", "menu menu_save", "back",
                "type numberStepperValue 60", "pick swab_reason_spinner 3", "pick swabsR_reason_spinner 1", "menu menu_save");

            Assert.Contains("Select date of absence or an existing absence", s[3]);
            // A new absence the back end refuses is not kept: sent again, it is refused again.
            Assert.Contains("message \"Future sessions are not allowed.\"", s[8]);
            Assert.Contains("message \"Future sessions are not allowed.\"", s[10]);
            Assert.Contains("Enter number of minutes", s[16]);
            Assert.Contains("toast: Galbelia has been notified", s.Last());
            Assert.Contains("StudentDetailsFragment", s.Last());
            // The offered absence is stored with OfferedForSub set and the 60 minutes typed.
            var offered = SessionScripts.Sessions(device).Single(x => x.ServiceRendered == "N" && x.OfferedForSub && x.DOS == DateTime.Today.AddDays(-4));
            Assert.Equal(("Student", "60"), (offered.WhoWasAbsent, offered.MissedTime));
            var later = new DeviceProcess();
            // A run with no commands only signs in, which is enough for the new device's store to
            // hold the back end's copy of the record.
            SessionScripts.Run(server, later);
            Assert.True(SessionScripts.Sessions(later).Single(x => x.RecNum == offered.RecNum).OfferedForSub);
        }

        [Fact]
        public void A_signature_request_goes_for_a_synced_session_with_a_signer()
        {
            var first = new DeviceProcess();
            // Requesting a signature before the first save is refused (s[Length - 3]); back closes
            // the message and the save follows.
            var s = SessionScripts.Run(server, first, new[] { "tap main_view_sessions" }
                .Concat(SessionScripts.NewSession(2, 2, "16:00", "Ethan asked for help with words three times.", "pick sessionDetailFragment_titleOfSigner 1"))
                .Concat(new[] { "menu rbtnRequestSignature", "back", "menu menu_save" }).ToArray());
            Assert.Contains("must be synced first.", s[s.Length - 3]);
            var session = SessionScripts.Sessions(first).Single(x => x.Progress == "Ethan asked for help with words three times.");
            var row = SessionScripts.Row(s.Last(), "Brooks, Ethan", "16:00");

            // On a fresh device, signer title row 0 leaves no signer, so the request is refused
            // (t[4]); with title row 1 it goes through (t[7]).
            var t = SessionScripts.Run(server, new DeviceProcess(), "tap main_view_sessions", $"pick cntSessionList {row}", "menu menu_save",
                "pick sessionDetailFragment_titleOfSigner 0", "menu rbtnRequestSignature", "back", "pick sessionDetailFragment_titleOfSigner 1", "menu rbtnRequestSignature");
            Assert.Contains("first select who the signer on this session is.", t[4]);
            Assert.Contains("toast: Request Sent.", t[7]);
            Assert.Contains("rbtnSign \"Signature Requested\"", t[1]);
            // The request is confirmed from the back end's console, with the line naming the
            // record number of the session the first device saved.
            server.WaitForLine($@"Signature request mailed to h\.parker@littleoaks\.example for record {session.RecNum} \(type 1\)");
        }

        [Fact]
        public void Signer_contacts_are_linked_unlinked_added_and_asked_to_sign()
        {
            // Indexes follow the command order. Steps 3-5 link, link again with nothing selected
            // (toast at s[4]) and unlink. Steps 6-12 add a contact, refused at first for lack of a
            // name, and step 13 asks it to sign. Steps 14-15 reload home, and steps 16-25 repeat
            // link, unlink and add on the school's own list.
            var s = SessionScripts.Run(server, new DeviceProcess(), "tap main_view_contactBooklet", "pick contacts_sites 2", "pick contacts_students 1",
                "tap contacts_btnLinkContact", "tap contacts_btnLinkContact", "tap contacts_btnUnlinkContact",
                "tap addNewContact_btn", "tap contacts_btnSaveContact", "back", "type contacts_firstName Omar", "type contacts_lastName Haddad",
                "type contacts_email omar.haddad@maple.example", "tap contacts_btnSaveContact", "tap sendContactRequest_btn", "menu bl_reload", "button Not now",
                // The same school's own signers, from its details (no student): link, unlink, add.
                "tap main_view_sites", "pick android:List 2", "tap myContactsLayout", "tap contacts_btnLinkContact", "tap contacts_btnUnlinkContact",
                "tap addNewContact_btn", "type contacts_firstName Nadia", "type contacts_lastName Karimi", "type contacts_email n.karimi@maple.example", "tap contacts_btnSaveContact");

            Assert.Contains("\"Grace Liu (Secretary)\"", s[2]);
            Assert.Contains("toast: Please select a contact first", s[4]);
            Assert.Contains("Please enter the first name of the person signing.", s[7]);
            Assert.Contains("toast: Success", s[12]);
            Assert.Contains("toast: Request Sent.", s[13]);
            Assert.Contains("MainFragment", s[14]);
            // Record 0: a request sent from the contact booklet is tied to no session.
            server.WaitForLine(@"Signature request mailed to \S+ for record 0 \(type 1\)");

            // After the unlink at step 5, the contact appears after the unlinked marker, meaning
            // it is back in the unlinked list.
            Assert.Contains("\"Samuel Dawson (Teacher)\"", s[5].Substring(s[5].IndexOf("contacts_unlinked")));
            // Cuts the print at the linked marker. If the marker is missing, IndexOf returns -1
            // and Substring throws, which fails the test.
            string Linked(string print) => print.Substring(print.IndexOf("contacts_linked"));
            // The text before the linked marker is the unlinked list: on the school's list the new
            // contact shows as unlinked and the contact linked earlier does not.
            var unlinked = s[18].Substring(0, s[18].IndexOf("contacts_linked"));
            Assert.Contains("Omar Haddad", unlinked);
            Assert.DoesNotContain("Grace Liu", unlinked);
            Assert.Contains("Omar Haddad", Linked(s[19]));
            Assert.DoesNotContain("Grace Liu", Linked(s[20]));
            Assert.Contains("toast: Success", s[25]);

            // A second sign-in checks what the back end kept: later[2] is the student's contacts
            // and later[7] the school's.
            var later = SessionScripts.Run(server, new DeviceProcess(), "tap main_view_contactBooklet", "pick contacts_sites 2", "pick contacts_students 1", "back",
                "button Not now", "tap main_view_sites", "pick android:List 2", "tap myContactsLayout");
            Assert.DoesNotContain("Samuel Dawson", Linked(later[2]));
            Assert.Contains("Grace Liu", Linked(later[2]));
            Assert.Contains("Omar Haddad", Linked(later[2]));
            // The '.' in the pattern does not cross newlines, so the two names must sit on the
            // lines straight after the spinner line, in this order, followed by the unlink button.
            Assert.Matches(@"contacts_linked Spinner\n.*""Omar Haddad \(Teacher\)""\n.*""Nadia Karimi \(Teacher\)""\n.*contacts_btnUnlinkContact", later[7]);
        }
    }

    // The rules those jobs rest on, through 002's own code (ValidateSession itself is in BusinessRulesTests).
    [Collection(AppData.Name)]
    public class SessionRulesTests
    {
        [Fact]
        public void Signee_titles_follow_the_location_and_the_signer_list_follows_them()
        {
            // Titles depend on the location string. 'school' in lower case gives a seven-entry
            // list instead of the four for 'School', so the lookup is case-sensitive.
            Assert.Equal(new[] { "Teacher", "Secretary", "School Rep.", "Principal" }, SessionsManager.SigneeTitles("School"));
            Assert.Equal(new[] { "Parent or Guardian" }, SessionsManager.SigneeTitles("Remote"));
            Assert.Equal(new[] { "Parent or Guardian", "Other" }, SessionsManager.SigneeTitles("Private Practice"));
            Assert.Equal(7, SessionsManager.SigneeTitles("school").Length);
        }

        /// <summary>
        /// Builds an absence that is already synced, with ID equal to RecNum, for the same student,
        /// service type and employee as the makeup below.
        /// </summary>
        static StdSession Absence(string day, int recNum, string makeupDate = null, bool offered = false) => new StdSession
        {
            StdID = "S-MAKEUP", ServiceType = "SE", ServiceRendered = "N", EmpID = "77", Synced = true, RecNum = recNum, ID = recNum,
            DOS = DateTime.Parse(day), MakeupDate = makeupDate, OfferedForSub = offered,
        };

        [Fact]
        public void Makeups_link_only_to_recent_free_absences_of_this_term()
        {
            // The holiday with SEIT NO falls on the day of absence 9102, and it is what keeps 9102
            // out of the first result.
            YMDatabase.SaveItem(new Holiday { Date = new DateTime(2030, 10, 14), SEIT = "NO", Description = "Closed" });
            var manager = new SessionsManager(false);
            manager.Models.AddRange(new[]
            {
                Absence("2030-10-10", 9101), Absence("2030-10-14", 9102), Absence("2030-10-11", 9103, "10/20/2030"),
                Absence("2030-10-12", 9104, offered: true), Absence("2030-09-01", 9105), Absence("2030-08-30", 9106), Absence("2030-10-25", 9107),
            });
            var makeup = new StdSession { StdID = "S-MAKEUP", ServiceType = "SE", EmpID = "77", DOS = new DateTime(2030, 10, 20), AbsenceID = 9103 };

            // Kept are 9101, ten days earlier, and 9103, which has a makeup date but is this
            // makeup's own AbsenceID. Dropped are 9102 on the holiday, 9104 offered for
            // substitution, 9105 and 9106 as too old, and 9107 as later than the makeup.
            Assert.Equal(new[] { 9101, 9103 }, manager.GetAbsencesForMakeup(makeup).Select(x => x.RecNum).OrderBy(x => x));
            makeup.AbsenceID = 0;
            makeup.DOS = new DateTime(2030, 10, 5);
            // With no linked absence and an earlier makeup, later absences drop out and only 9105
            // remains. 9106, just two days before it, is left out, which the test name puts down
            // to its lying outside this term.
            Assert.Equal(new[] { 9105 }, manager.GetAbsencesForMakeup(makeup).Select(x => x.RecNum));
            makeup.DOS = new DateTime(2030, 11, 25);
            // A late makeup sees only the one recent absence, 9107.
            Assert.Equal(new[] { 9107 }, manager.GetAbsencesForMakeup(makeup).Select(x => x.RecNum));
        }

        [Fact]
        public void Earliest_and_latest_times_come_from_the_sites_CSE_sessions_of_that_day()
        {
            var manager = new SessionsManager(false);
            var day = new DateTime(2030, 5, 6);
            // Each session starts at the given hour and ends that many minutes later: At(9, 45)
            // runs 9:00-9:45 and At(15, 60) runs 15:00-16:00.
            StdSession At(int hour, int minutes, string status = "CSE", string site = "S-TIMES") => new StdSession
                { SiteID = site, StudStatus = status, DOS = day, StartTime = day.AddHours(hour), EndTime = day.AddHours(hour).AddMinutes(minutes) };
            manager.Models.AddRange(new[] { At(11, 30), At(9, 45), At(7, 30, "CPSE"), At(8, 30, site: "S-OTHER"), At(15, 60) });

            // The CPSE session at 7:00 and the other site's session at 8:00 are ignored, so the
            // day spans 9:00 (earliest start) to 16:00 (latest end). The argument's 13:00 does not
            // matter, only its date.
            Assert.Equal((day.AddHours(9), day.AddHours(16)), manager.EarliestAndLatestTimesForDate(day.AddHours(13), "S-TIMES").ToValueTuple());
            // A date with no sessions yields DateTime.MinValue for both ends.
            Assert.Equal((DateTime.MinValue, DateTime.MinValue), manager.EarliestAndLatestTimesForDate(day.AddDays(1), "S-TIMES").ToValueTuple());
        }

        [Fact]
        public void A_new_signer_needs_full_distinct_names_an_email_and_a_title()
        {
            // Validate returns an empty string when the contact passes, and its messages
            // otherwise.
            string Check(string first, string last, string email = "a@b.example", string title = "Teacher") =>
                new RSigContact { FirstName = first, LastName = last, Email = email, Title = title }.Validate();

            Assert.Equal("", Check("Helen", "Parker"));
            // A first name that repeats the last name or is only digits is refused as not full,
            // and so is a last name that is an initial or only two letters.
            Assert.Contains("Please enter the full first name of the person signing.", Check("Mrs Parker", "Parker"));
            Assert.Contains("Please enter the full first name of the person signing.", Check("123", "Parker"));
            Assert.Contains("Please enter the full last name of the person signing.", Check("Helen", "P."));
            Assert.Contains("Please enter the full last name of the person signing.", Check("Helen", "Li"));
            Assert.Contains("Please select the title of the person signing", Check("Helen", "Parker", title: ""));
            // ValidateContact checks only presence: on an empty contact Item1 lists the four
            // missing fields in this order, and any non-empty values leave it empty.
            Assert.Equal(new[] { "FirstName", "LastName", "Title", "Email" }, SignatureRequestManager.ValidateContact(new RSigContact()).Item1);
            Assert.Empty(SignatureRequestManager.ValidateContact(new RSigContact { FirstName = "A", LastName = "B", Title = "T", Email = "e" }).Item1);
        }
    }
}
