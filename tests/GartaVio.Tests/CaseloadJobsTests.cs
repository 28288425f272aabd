/*
 * Holds three classes that share CaseloadServer, which edits the seed JSON before the back end
 * starts. CaseloadJobsTests starts a fresh device process for each run, signs in with the shared
 * script, and checks the text each command prints. Prints are read by index, with one per command.
 * CaseloadRulesTests calls ItemStore in this process instead, against the same back end, and
 * checks what is kept in iepData.json.
 */
using BelneLin.BL.Models;
using BelneLin.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GartaVio.Tests
{
    // The seed with one more current SE student, first on Dana's caseload, who is another employee's (4122),
    // Marcus signing in with his password alone (he has no alerts on file), and neither asked to screen.
    // Dana also has an assigned case with no status yet, a support staff member with no task, and Maple Street
    // School is a remote site.
    public class CaseloadServer : ServerProcess
    {
        /// <summary>
        /// The lambda edits the seed JObject in place before the back end starts.
        /// </summary>
        public CaseloadServer() : base(seed =>
        {
            // Employee 4107 is the account that the shared sign-in script uses.
            var dana = seed["employees"].First(e => (int)e["EmpID"] == 4107);
            var students = (JArray)dana["data"]["Students"];
            // The added student is cloned from student 51002, so it keeps that record's other
            // fields. It is inserted at index 0, which makes it the first row of the caseload
            // list.
            var other = (JObject)students.First(s => (string)s["StdID"] == "51002").DeepClone();
            other["StdID"] = "51011"; other["SName"] = "Lopez, Emma"; other["EmpID"] = "4122"; other["IEPSCounter"] = "880111";
            students.Insert(0, other);
            var assigned = (JArray)dana["data"]["AssignedStudents"];
            // The added case is cloned from the second assigned case and has a null IEPStatus. The
            // assigned-cases test expects it to appear under its own Assigned header.
            var unset = (JObject)assigned[1].DeepClone();
            unset["IepID"] = "880112"; unset["SName"] = "Jones, Ada"; unset["IEPStatus"] = null;
            assigned.Add(unset);
            // The added staff member has a null Task, and the profile test expects that member to
            // appear under an empty header.
            var staff = (JObject)dana["data"]["SupportStaff"][0].DeepClone();
            staff["FirstName"] = "Owen"; staff["LastName"] = "Reyes"; staff["Task"] = null; staff["Pic"] = null;
            ((JArray)dana["data"]["SupportStaff"]).Add(staff);
            // This is the site that the contact-booklet test picks, so its new contact gets no
            // titles.
            dana["data"]["Sites"].First(x => (string)x["id"] == "S302")["Location"] = "Remote";
            // Turning off two-factor lets the profile test sign employee 4122 in without a code.
            seed["employees"].First(e => (int)e["EmpID"] == 4122)["TwoFactor"] = false;
            foreach (var e in seed["employees"]) e["ScreeningExempt"] = true;
        }) { }
    }

    // The caseload, sites, holidays, profile and HR papers, goals and IEP, team cases, a student's log list
    // and the assigned cases, each run from the device start against the back-end stand-in.
    public class CaseloadJobsTests : IClassFixture<CaseloadServer>
    {
        readonly CaseloadServer server;

        public CaseloadJobsTests(CaseloadServer server) => this.server = server;

        /// <summary>
        /// The shared sign-in script. Run strips its prints from the result.
        /// </summary>
        static readonly string[] Dana = SignInJobsTests.SignIn;

        // Signed in as Dana: [0] is the print of home, then one print a command given.
        string[] Run(DeviceProcess device, params string[] commands) => device.Run(server.Url, Dana.Concat(commands).ToArray()).Skip(Dana.Length).ToArray();

        /// <summary>
        /// Opens the device's SQLite store and reads one whole table; the using statement closes
        /// the connection afterwards.
        /// </summary>
        static T[] Rows<T>(DeviceProcess device) where T : new()
        {
            using var db = device.Store();
            return db.Table<T>().ToArray();
        }

        [Fact]
        public void The_caseload_tabs_list_current_and_all_students_and_a_row_opens_its_panel()
        {
            // In the prints, s[1] is the list, s[2] the All tab, s[3] back to Current, s[4] the
            // picked row and s[5] the expanded panel.
            var s = Run(new DeviceProcess(), "tap main_view_students", "pick tabLayout 1", "pick tabLayout 0", "pick studentList 4",
                "tap change_appearance_of_selected_text");

            // The added student leads the Current list even though another employee serves them.
            Assert.Contains("[0] sName \"Lopez, Emma\"", s[1]);
            Assert.Contains("[1] sName \"Alvarez, Sofia\" | siteName \"Little Oaks Preschool\" | mandate \"SEIT 5x60\" | serviceTimes \"", s[1]);
            Assert.DoesNotContain("Kim, Jonah", s[1]);
            // This student is in neither tab, unlike the one found only under All.
            Assert.DoesNotContain("Foster, Ava", s[1]);
            Assert.Contains("tabLayout TabLayout Current [All]", s[2]);
            Assert.Contains("sName \"Kim, Jonah\"", s[2]);
            Assert.DoesNotContain("Foster, Ava", s[2]);
            Assert.Contains("fragment StudentDetailsFragment", s[4]);
            // Picking a row opens a collapsed panel, and the student's fields show only after the
            // header text is tapped.
            Assert.DoesNotContain("stdID TextView", s[4]);
            foreach (var line in new[] { "expandIcon TextView \"-\"", "stdID TextView \"51004\"", "mandate TextView \"ST 2x30\"", "serviceCourse TextView" })
                Assert.Contains(line, s[5]);
        }

        [Fact]
        public void Site_details_open_the_sites_sheets_rep_signatures_sessions_students_and_contacts()
        {
            // Each back returns to the site's details before the next section is opened. That puts
            // the sections at s[4], s[6], s[8], s[10] and s[12].
            var s = Run(new DeviceProcess(), "tap main_view_sites", "pick android:List 1", "tap headerLay", "tap signInSheetLayout", "back",
                "tap sigRequestLayout", "back", "tap mySessionLayout", "back", "tap studentsLayout", "back", "tap myContactsLayout");

            Assert.Contains("[2] \"Maple Street School\"", s[1]);
            Assert.Contains("row1 TextView \"Little Oaks Preschool\"", s[2]);
            Assert.Contains("fragment SignInSheetListFragment", s[4]);
            Assert.DoesNotContain("Maple Street School", s[4]);
            // Counts the site's sign-in sheets. The signature-request list must show some of them
            // but not all, so it holds only the sheets still waiting for a signature.
            var sheets = s[4].Split('\n').Count(l => l.Contains("courseNumberLabel \"Little Oaks Preschool\""));
            var unsigned = s[6].Split('\n').Count(l => l.Contains("courseNumberLabel \"Little Oaks Preschool\""));
            Assert.True(unsigned > 0 && unsigned < sheets);
            Assert.DoesNotContain("repSigImg image applesignedgreen", s[6]);
            Assert.Contains("fragment SessionListFragment", s[8]);
            Assert.DoesNotContain("Diaz, Mateo", s[8]);
            Assert.Contains("fragment StudentsListFragment", s[10]);
            Assert.Contains("sName \"Brooks, Ethan\"", s[10]);
            Assert.DoesNotContain("Chen, Lily", s[10]);
            Assert.Contains("fragment ContactsFragment", s[12]);
            // In a spinner print, an asterisk after the index marks the selected entry.
            Assert.Contains("[1]* \"Little Oaks Preschool -School\"", s[12]);
        }

        [Fact]
        public void Holidays_list_the_date_description_and_who_works()
        {
            var s = Run(new DeviceProcess(), "tap main_view_holidays");

            Assert.Contains("fragment HolidaysFragment", s[1]);
            // Each holiday row shows separately whether SEIT and RS staff work that day.
            Assert.Contains("textDescription \"Winter Recess\" | textSeit \"SEIT: NO\" | textRS \"RS: NO\"", s[1]);
            Assert.Contains("textDescription \"Midwinter Recess\" | textSeit \"SEIT: NO\" | textRS \"RS: YES\"", s[1]);
        }

        [Fact]
        public void The_profile_shows_the_employee_and_fetches_each_hr_list()
        {
            // The prints are s[1] profile, s[2] alerts, s[4] certifications, s[6] required papers,
            // s[7] the info toast, s[9] support staff, and s[12] certifications while offline.
            var s = Run(new DeviceProcess(), "tap main_view_profile", "tap btnAlerts", "back", "tap btnCertifications", "back",
                "tap btnReqDocs", "tap infoImageButton 0", "back", "tap btnSupportStaff", "back", "offline on", "tap btnCertifications");

            foreach (var line in new[] { "textView1 TextView \"Dana Whitfield\"", "textView5 TextView \"H: (555) 010-0117\"", "textView6 TextView \"C: (555) 010-0107\"", "textView7 TextView \"E: dana.whitfield@mail.example\"", "textView8 TextView \"19 Birch Lane, Springfield\"" })
                Assert.Contains(line, s[1]);
            Assert.Contains("[0] \"CPR card expires soon\"", s[2]);
            Assert.Contains("lblName \"CPR and First Aid\" | lblService \"Expiring\" | lblLastDOS \"English\"", s[4]);
            Assert.Contains("[0] textViewTitle \"Mandated Reporter Training\" | textViewExpires \"Missing\"", s[6]);
            Assert.Contains("[1] textViewTitle \"Annual Health Assessment\"", s[6]);
            Assert.Contains("toast: Upload the certificate from the state training site.", s[7]);
            // Support staff are grouped under disabled headers by task. The member with no task is
            // expected under an empty header after the others.
            Assert.Matches("\\[0\\] \\(disabled\\) \"Clinical\"\n.*Irene Novak.*\n.*\\[2\\] \\(disabled\\) \"Billing\"\n.*Paula Mendes.*\n.*Jerome Baptiste", s[9]);
            Assert.Matches("Jerome Baptiste.*\n.*\\(disabled\\) \"\"\n.*Owen Reyes", s[9]);
            Assert.Contains("toast: Unable to connect to the internet, to use this feature you must be online.", s[12]);
            Assert.Contains("fragment ProfileFragment", s[12]);

            // This device signs in by typing directly, without the shared script, so marcus[4] is
            // the profile and marcus[5] the alerts.
            var marcus = new DeviceProcess().Run(server.Url, "type et_username mosei", "type et_password Verify#2026", "tap loginBtn",
                "tap main_view_profile", "tap btnAlerts");
            Assert.Contains("textView1 TextView \"Marcus Osei\"", marcus[4]);
            Assert.Contains("toast: No data found", marcus[5]);
            Assert.Contains("fragment ProfileFragment", marcus[5]);

            // With the back end out of reach (home's screening check fails and asks), a list shows the error and the app runs on.
            var device = new DeviceProcess();
            // A run with no commands only signs in. The next run then starts from this signed-in
            // data folder with an address where nothing listens.
            Run(device);
            // down[0] is the start, down[1] the dismissed prompt, down[2] the profile and down[3]
            // the failed list.
            var down = device.Run("http://127.0.0.1:9", "button Not now", "tap main_view_profile", "tap btnCertifications");
            Assert.Contains("toast: Sorry an error has occurred.", down[3]);
            Assert.DoesNotContain("crash", down[3]);
        }

        [Fact]
        public void The_employment_agreement_is_signed_kept_locally_and_held_by_the_back_end()
        {
            var device = new DeviceProcess();
            // Tapping Sign opens SignatureActivity, and saving returns to the agreement with the
            // button now reading Signed.
            var s = Run(device, "tap main_view_profile", "tap btnSignAgreement", "tap signatureAgreementButton", "sign captureSignatureView", "tap btnSave");

            Assert.Contains("signatureAgreementButton Button \"Sign\"", s[2]);
            Assert.Contains("activities: MainActivity > SignatureActivity", s[3]);
            Assert.Contains("signatureAgreementButton Button \"Signed\"", s[5]);
            // The signature is also kept in EmpProfile.json under the device's Documents folder.
            var kept = JObject.Parse(File.ReadAllText(Path.Combine(device.Data, "Documents", "EmpProfile.json")));
            Assert.False(string.IsNullOrEmpty((string)kept["Signature"]));

            // A new device has an empty data folder, so the Signed state it shows must come from
            // the back end.
            var again = Run(new DeviceProcess(), "tap main_view_profile", "tap btnSignAgreement");
            Assert.Contains("signatureAgreementButton Button \"Signed\"", again[2]);
        }

        [Fact]
        public void Goals_are_listed_and_the_iep_opens_in_the_pdf_viewer_or_fails_with_a_message()
        {
            // Goals are at s[3] and the IEP of row 1 at s[5]. The two backs return to the list,
            // and s[9] is the IEP request for row 4.
            var s = Run(new DeviceProcess(), "tap main_view_students", "pick studentList 1", "tap goalsButton", "back", "tap viewIEPButton",
                "back", "back", "pick studentList 4", "tap viewIEPButton");

            Assert.Contains("fragment GoalListFragment", s[3]);
            Assert.Contains("textViewDescription \"Will name 10 common objects\"", s[3]);
            Assert.Contains("fragment PdfViewerFragment", s[5]);
            // The PDF print gives its byte and page counts followed by the text of the page.
            Assert.Matches("pdf_view PDFView \\d+ bytes, 1 pages \"IEP for Alvarez, Sofia\" \"Student 51001\" \"IEP date [0-9/]+\" \"Mandate: SEIT 5x60\"", s[5]);
            Assert.Contains("sName TextView \"Diaz, Mateo\"", s[9]);
            // This student's IEP cannot be fetched, so the toast appears and the details panel
            // stays on screen.
            Assert.Contains("toast: Unable to download IEP", s[9]);
        }

        [Fact]
        public void Team_cases_list_every_provider_of_the_student()
        {
            var s = Run(new DeviceProcess(), "tap main_view_students", "pick studentList 1", "tap teamCasesButton");

            Assert.Contains("fragment TeamCasesFragment", s[3]);
            Assert.Contains("[0] \"Dana Whitfield (SE)\" | \"SEIT 5x60\"", s[3]);
            // Each provider row pairs the provider's name and service type with that provider's
            // mandate.
            Assert.Contains("[1] \"Marcus Osei (ST)\" | \"ST 2x30\"", s[3]);
        }

        [Fact]
        public void A_note_added_from_the_students_log_list_appears_in_it_and_is_sent()
        {
            var device = new DeviceProcess();
            // The prints are s[3] the note list, s[4] the new note form and s[6] the list after
            // saving.
            var s = Run(device, "tap main_view_students", "pick studentList 1", "tap anecdotesButton", "tap fabMainStudentButton",
                "type detailDescription Sofia counted to ten with a peer.", "menu save_item");

            Assert.Contains("fragment LogRecordListFragment", s[3]);
            // Before the note is added, exactly one entry row is listed.
            Assert.Single(s[3].Split('\n'), l => l.Contains("] \""));
            Assert.Contains("fragment LogRecordDetailsFragment", s[4]);
            Assert.Contains("fragment LogRecordListFragment", s[6]);
            Assert.Contains($"[0] \"{DateTime.Today.ToShortDateString()}\"", s[6]);
            // The stored row is flagged Synced and has a positive RecNum, so it was sent as soon
            // as it was saved.
            Assert.Contains(Rows<CallLog>(device), x => x.Description == "Sofia counted to ten with a peer." && x.Synced && x.RecNum > 0);
        }

        [Fact]
        public void Assigned_cases_are_snoozed_with_a_reason_and_start_date_rejected_with_a_reason_or_accepted()
        {
            var device = new DeviceProcess();
            // The key prints are s[4] snooze with nothing filled, s[7] with only a reason, s[11]
            // the list after the snooze is saved, s[14] reject with no reason, s[17] the list
            // after the rejection, s[21] accept while offline, s[23] accept online, s[24] home and
            // s[25] the caseload.
            var s = Run(device, "tap Main_AssignedStudsCnt", "pick android:List 5", "check btnSnooze", "tap btnSave", "back",
                "pick spnrRejectReason 2", "tap btnSave", "back", "tap btnProposedStart", "button OK", "tap btnSave",
                "pick android:List 2", "check btnReject", "tap btnSave", "back", "pick spnrRejectReason 1", "tap btnSave",
                "pick android:List 6", "check btnAccept", "offline on", "tap btnSave", "offline off", "tap btnSave", "back", "tap main_view_students");

            Assert.Contains("Main_Lbl_AssignedStudents TextView \"2 Assigned Cases\"", s[0]);
            // Cases are grouped under disabled status headers. The added case with no status
            // follows under a second Assigned header.
            Assert.Matches("\\[0\\] \\(disabled\\) \"Snoozed\"\n.*Ito, Ren.*\n.*\\(disabled\\) \"Rejected\"\n.*Hughes, Mia.*\n.*\\(disabled\\) \"Assigned\"\n.*Foster, Ava.*\n.*Garcia, Liam", s[1]);
            Assert.Matches("Garcia, Liam.*\n.*\\(disabled\\) \"Assigned\"\n.*Jones, Ada", s[1]);
            // Each missing field adds its own line to the message. Once a reason is picked, only
            // the start date is still asked for.
            Assert.Contains("message \"Select reason you aren't accepting the case at this time\\nSelect when you anticipate starting the case\\n\"", s[4]);
            Assert.Contains("message \"Select when you anticipate starting the case\\n\"", s[7]);
            Assert.Matches("\"Snoozed\"\n.*Foster, Ava.*\n.*Ito, Ren", s[11]);
            Assert.Contains("message \"Select reason you aren't accepting the case at this time\\n\"", s[14]);
            Assert.Matches("\"Rejected\"\n.*Hughes, Mia.*\n.*Ito, Ren", s[17]);
            Assert.Contains("toast: You must be on-line to use this feature", s[21]);
            Assert.Contains("fragment AssignedStudentDetailsFragment", s[21]);
            Assert.DoesNotContain("Garcia, Liam", s[23]);
            // Once the accepted case leaves the list, the count on home is blank.
            Assert.Contains("Main_Lbl_AssignedStudents TextView \" Assigned Cases\"", s[24]);
            Assert.Contains("sName \"Garcia, Liam\"", s[25]);
            Assert.DoesNotContain("Foster, Ava", s[25]);
            var local = Rows<Student>(device);
            // The local student rows of the two changed cases now hold new IEP status codes.
            Assert.Equal("5", local.Single(x => x.StdID == "51006").IepStatus);
            Assert.Equal("2", local.Single(x => x.StdID == "51007").IepStatus);

            // A new device shows the same grouping and the accepted student on its caseload, so
            // every change reached the back end.
            var again = Run(new DeviceProcess(), "tap Main_AssignedStudsCnt", "back", "tap main_view_students");
            Assert.Matches("\"Snoozed\"\n.*Foster, Ava.*\n.*\"Rejected\"\n.*Hughes, Mia.*\n.*Ito, Ren", again[1]);
            Assert.Contains("sName \"Garcia, Liam\"", again[3]);
        }

        // Which buttons StudentDetails wires for each kind of student: RC (indirect services only), another
        // employee's SE student (no other activities, no substitution), an own ST student (no substitution),
        // an own SE student (all but indirect services).
        [Fact]
        public void Student_details_wire_the_buttons_by_service_type_and_employee()
        {
            // A button that is not wired leaves StudentDetailsFragment on screen. One that is
            // wired replaces it with its own list or form.
            var s = Run(new DeviceProcess(), "tap main_view_students",
                "pick studentList 5", "tap sessionsButton", "tap otherActivitiesButton", "tap requestSignaturesButton", "tap substitutionButton", "tap indirectServicesButton", "back", "back",
                "pick studentList 0", "tap otherActivitiesButton", "tap substitutionButton", "tap indirectServicesButton", "tap sessionsButton", "back", "back",
                "pick studentList 4", "tap substitutionButton", "tap otherActivitiesButton", "back", "back",
                "pick studentList 1", "tap indirectServicesButton", "tap substitutionButton");

            Assert.Contains("sName TextView \"Evans, Noah\"", s[2]);
            for (var i = 3; i <= 6; i++) Assert.Contains("fragment StudentDetailsFragment", s[i]);
            Assert.Contains("fragment IndirectServicesListFragment", s[7]);
            Assert.Contains("sName TextView \"Lopez, Emma\"", s[10]);
            for (var i = 11; i <= 13; i++) Assert.Contains("fragment StudentDetailsFragment", s[i]);
            Assert.Contains("fragment SessionListFragment", s[14]);
            Assert.Contains("sName TextView \"Diaz, Mateo\"", s[17]);
            Assert.Contains("fragment StudentDetailsFragment", s[18]);
            Assert.Contains("fragment OtherActivitiesListFragment", s[19]);
            Assert.Contains("sName TextView \"Alvarez, Sofia\"", s[22]);
            Assert.Contains("fragment StudentDetailsFragment", s[23]);
            Assert.Contains("fragment SubstitutionOfferFormFragment", s[24]);
        }

        // With the back end unreachable (the screening check at start fails too), the schedule, team cases, signature
        // requests and a site's contacts show the error and the screen stays.
        [Fact]
        public void Student_and_site_details_show_an_unreachable_back_end_as_an_error()
        {
            var device = new DeviceProcess();
            Run(device);
            // In the prints, s[4], s[5] and s[6] are the schedule, team cases and signature
            // requests, and s[11] is the site's contacts.
            var s = device.Run("http://127.0.0.1:9", "button Not now", "tap main_view_students", "pick studentList 1", "tap scheduleButton", "tap teamCasesButton",
                "tap requestSignaturesButton", "back", "back", "tap main_view_sites", "pick android:List 1", "tap myContactsLayout");

            foreach (var i in new[] { 4, 5, 6, 11 })
            {
                Assert.Contains("toast: Sorry an error has occurred.", s[i]);
                Assert.DoesNotContain("crash:", s[i]);
            }
            Assert.Contains("fragment SiteDetailsFragment", s[11]);
        }

        [Fact]
        public void A_new_contact_at_a_remote_site_is_offered_no_title()
        {
            var s = Run(new DeviceProcess(), "tap main_view_contactBooklet", "pick contacts_sites 2", "pick contacts_students 1", "tap addNewContact_btn");

            Assert.DoesNotContain("crash:", s[4]);
            // The titles spinner print is followed directly by the cancel button, so the spinner
            // lists no entries.
            Assert.Matches("contacts_titles Spinner\n\\s*contacts_btnCancelNewContact", s[4]);
        }
    }

    // The rule under the IEP viewer, through 002's own code: when a kept IEP is shown again or downloaded anew.
    [Collection(AppData.Name)]
    public class CaseloadRulesTests : IClassFixture<CaseloadServer>
    {
        /// <summary>
        /// Setting the variable in this process points the app's own services at this back end.
        /// </summary>
        public CaseloadRulesTests(CaseloadServer server) => Environment.SetEnvironmentVariable("GALBELIA_SERVER", server.Url);

        [Fact]
        public async Task A_kept_iep_is_shown_until_the_back_end_has_a_newer_one()
        {
            await GalbeliaService.Instance.Authenticate("dwhitfield", "Seit#2026");
            var first = await ItemStore.Instance.GetStudentIEP("51002");
            var pdf = first.IepPdf;
            // The PDF arrives as base64. Decoding it as Latin-1 exposes the page text for the
            // search.
            Assert.Contains("IEP for Brooks, Ethan", System.Text.Encoding.Latin1.GetString(Convert.FromBase64String(pdf)));

            // Changing the kept entry in memory changes what GetStudentIEP returns while the kept
            // date is not older than the back end's.
            var kept = StudentIEP.GetIEPDataDictionary()["51002"];
            kept.IepPdf = "kept";
            Assert.Equal("kept", (await ItemStore.Instance.GetStudentIEP("51002")).IepPdf);

            // Once the kept date is a day older, the IEP is fetched again and the new PDF is
            // written to iepData.json.
            kept.IepDate = kept.IepDate.AddDays(-1);
            Assert.Equal(pdf, (await ItemStore.Instance.GetStudentIEP("51002")).IepPdf);
            var file = JObject.Parse(File.ReadAllText(Path.Combine(TestData.Folder, "iepData.json")));
            Assert.Equal(pdf, (string)file["51002"]["IepPdf"]);

            // Student 51005 has no IEP on the back end, so the result is null.
            Assert.Null(await ItemStore.Instance.GetStudentIEP("51005"));
        }
    }
}
