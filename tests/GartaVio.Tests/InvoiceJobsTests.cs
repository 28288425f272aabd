/*
 * Runs the invoicing and attendance scripts in device processes against InvoiceServer, whose seed
 * edits create one overlap and one unmade absence. Run joins several command arrays into one
 * script. Print finds a command's output by the echoed command text instead of by position.
 * PWErrors reads a student's error count from a printed row. A later run on the same DeviceProcess
 * keeps its data folder, so it starts already signed in.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GartaVio.Tests
{
    // The back end for the invoicing jobs: dwhitfield's screening answered (home shows no alert), and last month given an
    // absence of Alvarez not made up and two overlapping sessions of Brooks, so each kind of paperwork error is
    // there whatever today's date.
    public class InvoiceServer : ServerProcess
    {
        /// <summary>
        /// Edits the seed JObject before the back end starts.
        /// </summary>
        public InvoiceServer() : base(seed =>
        {
            var e = seed["employees"].First(x => (string)x["UserName"] == "dwhitfield");
            e["ScreeningExempt"] = true;
            var sessions = (JArray)e["data"]["Sessions"];
            // The rendered session of student 51002 is the template for all three added records.
            var visit = (JObject)sessions.First(x => (string)x["StdID"] == "51002" && (string)x["ServiceRendered"] == "Y");
            // Clones the template with a new RecNum and student. Every date field gets the same
            // day token with its own time suffix, so start, end and binary date fall on one day
            // between 09:45 and 10:45.
            JObject At(JObject from, int recNum, string stdID, string name, string day)
            {
                var s = (JObject)from.DeepClone();
                s["RecNum"] = recNum; s["StdID"] = stdID; s["StudentName"] = name;
                foreach (var (key, time) in new[] { ("DOS", ""), ("DateAdded", ""), ("StartTime", "T09:45"), ("EndTime", "T10:45"), ("BinaryDate", "T10:45") })
                    s[key] = $"@month-1m+{day}{time}";
                s["strDOS"] = $"@month-1m+{day}|M/d/yyyy";
                return s;
            }
            // Two identical copies on the same day and times overlap. This is reported later as a
            // duplicate entry.
            sessions.Add(At(visit, 79901, "51002", "Brooks, Ethan", "3"));
            sessions.Add(At(visit, 79902, "51002", "Brooks, Ethan", "3"));
            var absence = At(visit, 79903, "51001", "Alvarez, Sofia", "5");
            // The third copy becomes an unrendered student absence of 60 minutes with no signature
            // or progress note.
            absence["ServiceRendered"] = "N"; absence["WhoWasAbsent"] = "Student"; absence["AbsenceReason"] = "Sick"; absence["MissedTime"] = "60";
            absence["Duration"] = 0; absence["Signature"] = ""; absence["Progress"] = ""; absence["OfferedForSub"] = false;
            sessions.Add(absence);
        }) { }
    }

    // The attendance and invoicing jobs on the device: attendance sheets, monthly invoicing, its errors, and a makeup justification.
    // The back end's state is read again through the app after each step.
    public class InvoiceJobsTests : IClassFixture<InvoiceServer>
    {
        readonly InvoiceServer server;
        public InvoiceJobsTests(InvoiceServer server) => this.server = server;

        static readonly string[] SignIn = SignInJobsTests.SignIn;

        // Invoicing for last month, fetched.
        static readonly string[] LastMonth = { "tap main_view_invoicing", "pick invoiceMonthSpinner 1", "tap fetchStudentsButton" };

        /// <summary>
        /// Formats a month name with invariant culture, so the text matches the app's spinner. For
        /// example, back = 1 in March gives February of the same year.
        /// </summary>
        static string Month(int back) => DateTime.Today.AddMonths(-back).ToString("MMMM yyyy", CultureInfo.InvariantCulture);

        /// <summary>
        /// Each script array is appended in order, so a run can be built from shared pieces like
        /// SignIn and LastMonth.
        /// </summary>
        string[] Run(DeviceProcess device, params string[][] scripts) => device.Run(server.Url, scripts.SelectMany(x => x).ToArray());

        /// <summary>
        /// Each print starts with the command it answers and a newline. This picks the nth print of
        /// that command and throws if there are fewer.
        /// </summary>
        static string Print(string[] screens, string command, int nth = 0) => screens.Where(s => s.StartsWith(command + "\n")).ElementAt(nth);

        /// <summary>
        /// Reads the number after "PW Errors:" in the row of the given SE student.
        /// </summary>
        static int PWErrors(string print, string student) =>
            int.Parse(Regex.Match(print, $"mStudNameLabel \"{student} \\(SE\\)\".* mPWErrorsButton \"PW Errors: (\\d+)\"").Groups[1].Value);

        [Fact]
        public void An_attendance_sheet_is_signed_and_its_row_stays_submitted_after_a_reload()
        {
            // The first attendance tap is made while offline and is refused. The second opens the
            // sheets.
            var screens = Run(new DeviceProcess(), SignIn, new[] { "offline on", "tap main_view_attendance", "offline off", "tap main_view_attendance",
                "pick spinner 1", "pick lstViewAttendance 0", "pick attDatesList 0", "tap btnAttSign", "sign captureSignatureView", "tap btnSave", "pick spinner 1" });

            Assert.Contains("toast: You must be online to use this feature", Print(screens, "tap main_view_attendance"));
            var list = Print(screens, "tap main_view_attendance", 1);
            Assert.Contains($"[0]* \"{Month(0)}\"", list);
            Assert.Contains("[0] lblName \"Sofia Alvarez\" | lblService \"SE\"", list);
            // Before anything is signed, no row is disabled.
            Assert.DoesNotContain("(disabled)", list);
            Assert.Contains($"[1]* \"{Month(1)}\"", Print(screens, "pick spinner 1"));
            Assert.DoesNotContain("(disabled)", Print(screens, "pick spinner 1"));
            var dates = Print(screens, "pick lstViewAttendance 0");
            Assert.Contains("fragment AttendanceDatesFragment", dates);
            Assert.Contains("txtVisit \"Visit\"", dates);
            Assert.Contains("txtVisit \"Absence\"", dates);
            Assert.Matches(@"toast: \d\d/\d\d/\d{4}", Print(screens, "pick attDatesList 0"));
            Assert.Contains("activities: MainActivity > SignatureActivity", Print(screens, "tap btnAttSign"));
            Assert.Contains("fragment AttendanceRecordsListFragment", Print(screens, "tap btnSave"));
            // After signing, the same month reloaded shows the signed student's row disabled while
            // the next stays enabled.
            var reloaded = Print(screens, "pick spinner 1", 1);
            Assert.Contains("[0] (disabled) lblName \"Sofia Alvarez\"", reloaded);
            Assert.Contains("[1] lblName \"Ethan Brooks\"", reloaded);
        }

        [Fact]
        public void A_month_is_processed_a_clean_student_finalized_and_the_invoice_signed()
        {
            // The first fetch is made offline and is refused. The RC student at row 4 is
            // finalized, then signed after a blank save and an unchecked submit are both refused.
            var screens = Run(new DeviceProcess(), SignIn, new[] { "tap main_view_invoicing", "pick invoiceMonthSpinner 1", "offline on", "tap fetchStudentsButton",
                "offline off", "tap fetchStudentsButton", "tap mSessionsButton 4", "back", "tap mFinalize", "back", "button Yes", "button OK",
                "tap mFinalizeButton 4", "tap submit_button", "check chk_confirmation", "tap submit_button", "tap btnSave", "back",
                "tap mFinalizeButton 4", "check chk_confirmation", "tap submit_button", "sign captureSignatureView", "tap btnSave", "tap mReprocess",
                "back", "pick invoiceMonthSpinner 0", "tap fetchStudentsButton", "tap mSessionsButton 4" });

            // The month choice: this month back to the last 1st within 15 months; this month chosen after the 20th, else last month.
            var launch = Print(screens, "tap main_view_invoicing");
            // On the 21st index 0 is selected, and on the 20th index 1.
            Assert.Contains($"[{(DateTime.Today.Day > 20 ? 0 : 1)}]* \"{Month(DateTime.Today.Day > 20 ? 0 : 1)}\"", launch);
            // On the 1st the list reaches index 15, and on other days index 14.
            var last = DateTime.Today.Day == 1 ? 15 : 14;
            Assert.Contains($"[{last}]  \"{Month(last)}\"", launch);
            Assert.DoesNotContain($"[{last + 1}]", launch);
            Assert.Contains("toast: You must be online to use this feature", Print(screens, "tap fetchStudentsButton"));
            var month = Print(screens, "tap fetchStudentsButton", 1);
            Assert.Contains($"mInvoicingTitle Toolbar \"Invoicing for {Month(1)}\"", month);
            // The due date is the 5th of the current month and the payment date the 28th.
            var first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Assert.Contains($"mDueDate TextView \"{first.AddDays(4):MM/dd/yyyy}\"", month);
            Assert.Contains($"mPaymentDate TextView \"{first.AddDays(27):MM/dd/yyyy}\"", month);
            Assert.Contains("[4] mStudNameLabel \"Evans, Noah (RC)\" | mHoursLabel \"Hours Done: 2.00\" | mFinalizeButton \"Finalize\"", month);
            var sessions = Print(screens, "tap mSessionsButton 4");
            Assert.Contains("fragment IndirectServicesListFragment", sessions);
            Assert.Contains("[2] ", sessions);
            Assert.Contains("title \"Finalize?\"", Print(screens, "tap mFinalize"));
            // Back does not drop the question, which would leave every later finalize ignored.
            Assert.Contains("title \"Finalize?\"", Print(screens, "back", 1));
            // Finalizing every student ends with errors for the four SE students, who keep their
            // Finalize button. The error-free RC student moves on to Submit.
            var finalized = Print(screens, "button Yes");
            Assert.Contains("title \"Finished with errors\"", finalized);
            Assert.Contains("Alvarez, Sofia\\nBrooks, Ethan\\nChen, Lily\\nDiaz, Mateo\"", finalized);
            Assert.Contains("mStudNameLabel \"Evans, Noah (RC)\" | mHoursLabel \"Hours Done: 2.00\" | mFinalizeButton \"Submit\"", finalized);
            Assert.Matches("Alvarez, Sofia \\(SE\\)\" \\| mHoursLabel \"Hours Done: [0-9.]+\" \\| mFinalizeButton \"Finalize\"", finalized);

            var sign = Print(screens, "tap mFinalizeButton 4");
            Assert.Contains("fragment InvoiceSignListFragment", sign);
            Assert.Contains("toolbar Toolbar \"Evans, Noah\"", sign);
            Assert.Contains("description_text \"Absent\" | minutes_text \"\" | service_text \"60\"", sign);
            // The checkbox must be checked before submitting. After a blank signature is refused,
            // back returns to the sign list, where the box must be checked again.
            Assert.Contains("toast: Please read and checkoff checkbox before signing", Print(screens, "tap submit_button"));
            Assert.Contains("activities: MainActivity > SignatureActivity\n", Print(screens, "tap submit_button", 1));
            Assert.Contains("toast: Signature cannot be blank", Print(screens, "tap btnSave"));
            Assert.Contains("activities: MainActivity > SignatureActivity\n", Print(screens, "tap submit_button", 2));
            var signed = Print(screens, "tap btnSave", 1);
            Assert.Contains("fragment InvoiceStudentListFragment", signed);
            Assert.Contains("mStudNameLabel \"Evans, Noah (RC)\" | mHoursLabel \"Hours Done: 2.00\" | mFinalizeButton \"Signed\" (disabled)", signed);
            // Reprocessing the month keeps the signed row disabled.
            Assert.Contains("mFinalizeButton \"Signed\" (disabled)", Print(screens, "tap mReprocess"));
            // This month's sessions of the RC student: none (the seed's notes are all last month's).
            var none = Print(screens, "tap mSessionsButton 4", 1);
            Assert.Contains("fragment IndirectServicesListFragment", none);
            Assert.DoesNotContain("[0] ", none);
        }

        [Fact]
        public void Sign_sheet_and_paperwork_errors_open_their_screens_and_a_fix_updates_the_back_end()
        {
            var device = new DeviceProcess();
            // The first run signs in and reads the other errors. Its data folder stays signed in
            // for the second run on the same device.
            var errors = Print(Run(device, SignIn, LastMonth, new[] { "tap mOtherErrorsButton" }), "tap mOtherErrorsButton");
            // Takes the date and minutes from the first missing-sheet row.
            var row = Regex.Match(errors, "\\[0\\] row_text \"([0-9/]+)\" \\| description_text \"No sign in sheet for this date.\" \\| minutes_text \"([^\"]+)\"");
            var day = DateTime.ParseExact(row.Groups[1].Value, "MM/dd/yyyy", CultureInfo.InvariantCulture);
            // The note date is the 10th of last month, so the note counts toward the invoiced
            // month.
            var noteDay = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1).AddDays(9);

            var screens = Run(device, LastMonth, new[] { "tap mOtherErrorsButton", "pick android:List 0", "tap newFab",
                "tap dos", $"type datePicker {day:yyyy-MM-dd}", "button OK", "tap time_in", "type timePicker 8:00", "button OK",
                "tap time_out", "type timePicker 12:00", "button OK", "menu save", "back", "back", "tap mOtherErrorsButton", "back",
                "tap mPWErrorsButton 1", "tap add_service_row 0", "back", "tap add_service_row 1", "tap detail_ddlDateOfService",
                $"type datePicker {noteDay:yyyy-MM-dd}", "button OK", "type detailDescription Ethan named three colours at circle time.", "menu save_item",
                "tap add_service_row 1", "back", "back", "tap mPWErrorsButton 3", "tap add_service_row 0" });

            // A sign-in sheet error opens the site's sheets; the sheet saved there drops the row, and the back end now
            // has the sheet (unsigned) for that day.
            Assert.Contains("fragment SignInSheetListFragment", Print(screens, "pick android:List 0"));
            // After the sheet is saved, the error list has one row fewer.
            Assert.Equal(Regex.Matches(errors, "row_text").Count - 1, Regex.Matches(Print(screens, "back"), "row_text").Count);
            var sheets = Print(screens, "tap mOtherErrorsButton", 1);
            // The same day and minutes are now reported as an unsigned sheet instead of a missing
            // one.
            Assert.Contains($"row_text \"{day:MM/dd/yyyy}\" | description_text \"The sign in sheet is not signed.\" | minutes_text \"{row.Groups[2].Value}\"", sheets);
            Assert.DoesNotContain($"row_text \"{day:MM/dd/yyyy}\" | description_text \"No sign in sheet for this date.\" | minutes_text \"{row.Groups[2].Value}\"", sheets);

            // Paperwork errors by kind: a duplicate entry opens the sessions, a missing anecdotal note the note (saved
            // for last month, its row goes), missing minutes and team activities an other activity.
            var pw = Print(screens, "tap mPWErrorsButton 1");
            Assert.Contains("\"Duplicate entry\"", pw);
            Assert.Contains("description_text \"1 unit(s) Sessions overlap on", pw);
            Assert.Contains("fragment SessionListFragment", Print(screens, "tap add_service_row 0"));
            Assert.Contains("fragment LogRecordDetailsFragment", Print(screens, "tap add_service_row 1"));
            var noted = Print(screens, "menu save_item");
            Assert.Contains("fragment InvoicePWErrorsListFragment", noted);
            Assert.DoesNotContain("No anecdotal note", noted);
            Assert.Contains("fragment OtherActivityDetailFragment", Print(screens, "tap add_service_row 1", 1));
            // The count from the fetch, minus one, must equal the count on the screen reached
            // after the fifth back.
            Assert.Equal(PWErrors(Print(screens, "tap fetchStudentsButton"), "Brooks, Ethan") - 1, PWErrors(Print(screens, "back", 5), "Brooks, Ethan"));
            Assert.Contains("description_text \"No team activity was recorded this month.\"", Print(screens, "tap mPWErrorsButton 3"));
            Assert.Contains("fragment OtherActivityDetailFragment", Print(screens, "tap add_service_row 0", 1));
        }

        [Fact]
        public void A_missed_makeup_is_justified_with_a_reason_and_its_error_leaves_the_back_end()
        {
            var screens = Run(new DeviceProcess(), SignIn, LastMonth, new[] { "tap mPWErrorsButton 0", "tap add_service_row 0",
                "menu menu_save", "button OK", "pick reason_spinner 2", "menu menu_save", "back" });

            Assert.Contains("description_text \"The absence on ", Print(screens, "tap mPWErrorsButton 0"));
            var form = Print(screens, "tap add_service_row 0");
            Assert.Contains("fragment NonMakeupJustificationFragment", form);
            // Two spaces after the index mark an entry that is not selected.
            Assert.Contains("[2]  \"School closed on the remaining dates\"", form);
            // Saving before a reason is picked brings up a prompt.
            Assert.Contains("message \"Please indicate if you intend to makeup this absence or why you cannot makeup the absence.", Print(screens, "menu menu_save"));
            var saved = Print(screens, "menu menu_save", 1);
            Assert.Contains("fragment InvoicePWErrorsListFragment", saved);
            Assert.DoesNotContain("Absence not made up", saved);
            // The student's count drops by one once the justification is saved.
            Assert.Equal(PWErrors(Print(screens, "tap fetchStudentsButton"), "Alvarez, Sofia") - 1, PWErrors(Print(screens, "back"), "Alvarez, Sofia"));
        }
    }
}
