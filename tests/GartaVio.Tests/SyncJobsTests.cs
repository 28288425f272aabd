/*
 * Runs offline saves, syncs and sync prompts on a DeviceProcess and checks three places: the
 * screens, the device's SQLite store, and what the back end returns to a direct request made with
 * the device's own access token. Each device test builds its own ScreeningExempt back end, so
 * employee 0 gets no screening prompt. SyncManagerRulesTests, in the second block, skips the
 * device and calls SyncManager, ItemStore and GalbeliaService in process. It shares their
 * singletons and the GALBELIA_SERVER variable with SignInRulesTests through the AppData
 * collection, and each of its tests signs in afresh with a cleared ItemStore.
 */
using System.Net.Http.Headers;
using System.Text;
using BelneLin.BL.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GartaVio.Tests
{
    // The sync jobs on the device: records kept offline, the sync tile, sync with no connection, home's
    // "Sync?" prompt and invoicing's sync first. Each test has a back end of its own, as the syncs change it.
    public class SyncJobsTests
    {
        static readonly string[] SignIn = SignInJobsTests.SignIn;

        // An absence for Diaz (ST) today, from the sessions tile; ends on the sessions list.
        static readonly string[] Absence = { "tap main_view_sessions", "menu miAdd", "pick studspinner 4", "pick spinnerAbsentee 2", "menu menu_save" };

        // One record of each kind: Diaz's latest session (serviced, 10:00-10:30) lengthened to 45 minutes, the absence,
        // a sign-in sheet at Maple Street School, an indirect service for Evans (RC) and an other activity for Alvarez.
        static readonly string[] AllKinds = new[] {
            "tap main_view_students", "pick studentList 3", "tap sessionsButton", "pick cntSessionList 1", "menu menu_save", "tap numberStepperPlus", "menu menu_save", "back", "back", "back" }
            .Concat(Absence).Concat(new[] { "back",
            "tap main_view_schoolattendance", "tap newFab", "pick site 3", "tap time_in", "type timePicker 8:00", "button OK",
            "tap time_out", "type timePicker 14:00", "button OK", "menu save", "back",
            "tap main_view_students", "pick studentList 4", "tap indirectServicesButton", "tap addIndirectServiceNoteButton",
            "pick spinnerServiceType 1", "tap textViewStartTime", "type timePicker 11:00", "button OK", "menu action_save", "back", "back",
            "pick studentList 0", "tap otherActivitiesButton", "tap list_activity_add", "tap numberStepperPlus", "tap numberStepperPlus",
            "menu other_activity_save", "back", "back", "back" }).ToArray();

        /// <summary>
        /// Month and day carry no leading zeros, the form the session and sign-in sheet lists
        /// print; the indirect service and other activity lists are matched with MM/dd/yyyy, so a
        /// one-digit month appears as one digit here and two there.
        /// </summary>
        static string Today => DateTime.Today.ToString("M/d/yyyy");

        /// <summary>
        /// Reads the file afresh on each call, so it sees what the last Run wrote.
        /// </summary>
        static JObject Preferences(DeviceProcess device) => JObject.Parse(File.ReadAllText(Path.Combine(device.Data, "Documents", "preferences.json")));

        // A later read of the back end's list, with the device's own sign-in.
        static JArray Read(ServerProcess server, DeviceProcess device, string action)
        {
            // Posts an empty JSON object with the bearer token the app left in securestorage.json,
            // so the back end answers for the signed-in employee. The call blocks on Send and
            // Result, and a reply that is not a JSON array makes JArray.Parse throw.
            using var http = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Post, server.Url + "/Billing/api/MobileSPED/" + action) { Content = new StringContent("{}", Encoding.UTF8, "application/json") };
            var tokens = JObject.Parse(File.ReadAllText(Path.Combine(device.Data, "Documents", "securestorage.json")));
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", (string)tokens["accessToken"]);
            return JArray.Parse(http.Send(request).Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// True if any entry's DOS falls on today's date, whatever its time.
        /// </summary>
        static bool OnServerToday(JArray list) => list.Any(x => ((DateTime)x["DOS"]).Date == DateTime.Today);

        /// <summary>
        /// Each printed screen begins with the command that led to it on its own line, so this
        /// picks the screen after the last use of that command.
        /// </summary>
        static string Print(string[] screens, string command) => screens.Last(s => s.StartsWith(command + "\n"));

        [Fact]
        public void Offline_records_of_each_kind_stay_on_the_device_marked_unsynced()
        {
            using var server = new SignInJobsTests.ScreeningExempt();
            var device = new DeviceProcess();
            // offline on comes before any record is made, so every save stays on the device.
            var screens = device.Run(server.Url, SignIn.Append("offline on").Concat(AllKinds).ToArray());

            // Each list marks its unsynced rows: sessions sky blue, sheets dark grey, indirect services red,
            // other activities the app's light background (synced rows take the theme's).
            Assert.Matches("Diaz, Mateo\" \\| \\S+ \"10:00\" \\| \\S+ \"10:45\"  bg #FF87CEEB", screens.First(s => s.StartsWith("menu menu_save\n") && s.Contains("10:45")));
            // The absence's save is the last menu_save, so Print finds its list.
            Assert.Matches($"\"{Today}\" \\| \\S+ \"Diaz, Mateo ST\" \\| \\S+ \"Absent\" .* bg #FF87CEEB", Print(screens, "menu menu_save"));
            Assert.Matches($"\"{Today}\" \\| courseNumberLabel \"Maple Street School\" .* bg #FFA9A9A9", Print(screens, "menu save"));
            Assert.Contains($"\"{DateTime.Today:MM/dd/yyyy}\" | \"11:00\"  bg #FFFFCDD2", Print(screens, "menu action_save"));
            Assert.Contains($"\"{DateTime.Today:MM/dd/yyyy}\" | \"Team Meeting\"  bg #FFFAFAFA", Print(screens, "menu other_activity_save"));

            using (var store = device.Store())
            {
                // Two unsynced sessions: the lengthened one and the absence.
                Assert.Equal(2, store.Table<StdSession>().Count(x => !x.Synced));
                // The absence is the one with ServiceRendered "N" and no goals.
                Assert.Contains(store.Table<StdSession>().ToList(), x => !x.Synced && x.ServiceRendered == "N" && x.GoalsWithAccuracyBlobbed == "[]");
                Assert.Single(store.Table<SignInSheet>().Where(x => !x.Synced));
                Assert.Single(store.Table<IndirectService>().Where(x => !x.Synced));
                Assert.Single(store.Table<OtherActivity>().Where(x => !x.Synced));
            }
            var sessions = Read(server, device, "Sessions");
            // None of the four lists has an entry for today, so nothing reached the back end.
            Assert.False(OnServerToday(sessions) || OnServerToday(Read(server, device, "SignSheets")) ||
                OnServerToday(Read(server, device, "IndirectServices")) || OnServerToday(Read(server, device, "GetOtherActivities")));
            // The lengthened session is matched by its end time, since its date need not be today.
            Assert.DoesNotContain(sessions, x => (string)x["StudentName"] == "Diaz, Mateo" && ((DateTime)x["EndTime"]).ToString("HH:mm") == "10:45");
        }

        [Fact]
        public void The_sync_tile_sends_them_all_and_the_back_end_then_holds_them()
        {
            using var server = new SignInJobsTests.ScreeningExempt();
            var device = new DeviceProcess();
            device.Run(server.Url, SignIn.Append("offline on").Concat(AllKinds).ToArray());
            // LastSyncKey holds DateTime.ToBinary output; it is kept here to compare with the
            // value after the sync.
            var lastSync = DateTime.FromBinary((long)Preferences(device)["LastSyncKey"]);

            // The app starts again, signed in and online.
            var screens = device.Run(server.Url, "tap main_view_sync", "tap syncStartButton");

            Assert.Contains("syncStatusText TextView \"Last synced on", screens[1]);
            Assert.Contains("syncStatusText TextView \"Sync complete.\"", screens[2]);
            using (var store = device.Store())
            {
                // After the sync every row is synced and carries a positive RecNum; a row saved
                // offline keeps 0 or less until then, as the no-connection test checks.
                Assert.DoesNotContain(store.Table<StdSession>().ToList(), x => !x.Synced || x.RecNum <= 0);
                Assert.DoesNotContain(store.Table<SignInSheet>().ToList(), x => !x.Synced || x.RecNum <= 0);
                Assert.DoesNotContain(store.Table<IndirectService>().ToList(), x => !x.Synced || x.RecNum <= 0);
                Assert.DoesNotContain(store.Table<OtherActivity>().ToList(), x => !x.Synced || x.RecNum <= 0);
            }
            var sessions = Read(server, device, "Sessions");
            // The absence arrives on today's date with ServiceRendered N, and the lengthened
            // session arrives with its 10:45 end.
            Assert.Contains(sessions, x => (string)x["StudentName"] == "Diaz, Mateo" && ((DateTime)x["DOS"]).Date == DateTime.Today && (string)x["ServiceRendered"] == "N");
            Assert.Contains(sessions, x => (string)x["StudentName"] == "Diaz, Mateo" && ((DateTime)x["EndTime"]).ToString("HH:mm") == "10:45");
            Assert.True(OnServerToday(Read(server, device, "SignSheets")) && OnServerToday(Read(server, device, "IndirectServices")) && OnServerToday(Read(server, device, "GetOtherActivities")));
            // The sync moved LastSyncKey forward.
            Assert.True(DateTime.FromBinary((long)Preferences(device)["LastSyncKey"]) > lastSync);
        }

        [Fact]
        public void Sync_with_no_connection_says_so_and_keeps_the_records_unsynced()
        {
            using var server = new SignInJobsTests.ScreeningExempt();
            var device = new DeviceProcess();
            // The device stays offline through the sync.
            var screens = device.Run(server.Url, SignIn.Append("offline on").Concat(Absence).Concat(new[] { "back", "tap main_view_sync", "tap syncStartButton" }).ToArray());

            // Read from the second-to-last entry of screens, as the invoicing test also does for
            // its last command.
            Assert.Contains("syncStatusText TextView \"No internet connection. Please try again when you are online.\"", screens[^2]);
            using (var store = device.Store())
                Assert.Single(store.Table<StdSession>().Where(x => !x.Synced && x.RecNum <= 0));
            Assert.False(OnServerToday(Read(server, device, "Sessions")));
        }

        [Fact]
        public void Home_asks_to_sync_after_two_days_not_now_holds_it_back_and_yes_syncs()
        {
            using var server = new SignInJobsTests.ScreeningExempt();
            var device = new DeviceProcess();
            var screens = device.Run(server.Url, SignIn.Append("offline on").Concat(Absence).Append("back").ToArray());
            // LastSyncKey is recent right after the offline sign-in, so home does not ask.
            Assert.DoesNotContain("Sync?", screens[^2]);

            // Five days on, with the absence still unsynced.
            var preferences = Preferences(device);
            // Written as a string of the ToBinary value, the form the file keeps its values in;
            // five days back makes home ask at the next start.
            preferences["LastSyncKey"] = DateTime.Now.AddDays(-5).ToBinary().ToString();
            File.WriteAllText(Path.Combine(device.Data, "Documents", "preferences.json"), preferences.ToString());

            // The app starts signed in on home: index 0 is the prompt, Not now dismisses it, and
            // index 3 is home rebuilt after holidays without asking again in that run.
            screens = device.Run(server.Url, "button Not now", "tap main_view_holidays", "back");
            Assert.Contains("title \"Sync?\"", screens[0]);
            // The prompt prints the last sync date with a two-digit month and day.
            Assert.Contains($"You last synced on {DateTime.Today.AddDays(-5):MM/dd/yyyy}", screens[0]);
            Assert.DoesNotContain("Sync?", screens[3]);
            // Not now sends nothing.
            Assert.False(OnServerToday(Read(server, device, "Sessions")));

            // The next start asks again, and Yes goes straight to the sync, which index 1 shows
            // done.
            screens = device.Run(server.Url, "button Yes");
            Assert.Contains("title \"Sync?\"", screens[0]);
            Assert.Contains("syncStatusText TextView \"Sync complete.\"", screens[1]);
            using (var store = device.Store())
                Assert.DoesNotContain(store.Table<StdSession>().ToList(), x => !x.Synced);
            Assert.True(OnServerToday(Read(server, device, "Sessions")));
        }

        [Fact]
        public void Invoicing_syncs_first()
        {
            using var server = new SignInJobsTests.ScreeningExempt();
            var device = new DeviceProcess();
            // The device goes back online before invoicing, and fetchStudentsButton leads to the
            // student list; the store and back end checks below show that the pending absence was
            // synced on the way.
            var screens = device.Run(server.Url, SignIn.Append("offline on").Concat(Absence).Concat(new[] { "back", "offline off", "tap main_view_invoicing", "tap fetchStudentsButton" }).ToArray());

            Assert.Contains("fragment InvoiceStudentListFragment", screens[^2]);
            using (var store = device.Store())
                Assert.DoesNotContain(store.Table<StdSession>().ToList(), x => !x.Synced);
            Assert.True(OnServerToday(Read(server, device, "Sessions")));
        }
    }
}

namespace GartaVio.Tests
{
    // SyncManager's other branches, through 002's own managers against the back-end stand-in (the offline save
    // and the numbering are in SyncJobsTests).
    [Collection(AppData.Name)]
    public class SyncManagerRulesTests : IClassFixture<ServerProcess>
    {
        readonly ServerProcess server;

        /// <summary>
        /// Keeps the back end so the no-connection test can point GALBELIA_SERVER back at it; the
        /// variable is process-wide, which is why the class is in the AppData collection.
        /// </summary>
        public SyncManagerRulesTests(ServerProcess server) => Environment.SetEnvironmentVariable("GALBELIA_SERVER", (this.server = server).Url);

        /// <summary>
        /// Clears ItemStore first so edits a previous test made to the shared models do not carry
        /// over, then signs in, fetches the start data and loads it into the managers.
        /// </summary>
        static async Task SignIn()
        {
            BelneLin.Data.ItemStore.Instance.ClearData();
            await BelneLin.Data.GalbeliaService.Instance.Authenticate("dwhitfield", "Seit#2026");
            await BelneLin.Data.GalbeliaService.Instance.GetInitData();
            await BelneLin.Data.ItemStore.Instance.LoadData();
        }

        [Fact]
        public async Task Data_to_sync_is_a_record_unsynced_unnumbered_or_changed_since_the_last_sync_in_any_manager_but_seit_logs()
        {
            await SignIn();
            var store = BelneLin.Data.ItemStore.Instance;
            var sync = BelneLin.BL.Managers.SyncManager.Instance;
            // A fresh load has nothing to send.
            Assert.False(sync.DataToSync());
            // Each pass changes one field, checks DataToSync and restores the field, so the next
            // manager starts from false.
            foreach (var models in new IEnumerable<BelneLin.BL.Contracts.YMModelBase>[] { store.SessionsManager.Models, store.SignInSheetManager.Models,
                store.CallLogsManager.Models, store.IndirectServicesManager.Models, store.OtherActivitiesManager.Models })
            {
                var model = models.First();
                model.Synced = false;
                Assert.True(sync.DataToSync());
                model.Synced = true;
                // LastModified equal to LastSync counts as changed, so the boundary is included.
                model.LastModified = BelneLin.Helpers.Settings.LastSync;
                Assert.True(sync.DataToSync());
                // One minute earlier counts as unchanged, leaving RecNum 0 as the only trigger.
                model.LastModified = BelneLin.Helpers.Settings.LastSync.AddMinutes(-1);
                var recNum = model.RecNum;
                model.RecNum = 0;
                Assert.True(sync.DataToSync());
                model.RecNum = recNum;
                Assert.False(sync.DataToSync());
            }
            // Seit logs are left out of the check: an unsynced one still gives false.
            store.SeitLogsManager.Models.First().Synced = false;
            Assert.False(sync.DataToSync());
        }

        [Fact]
        public async Task A_record_the_back_end_rejects_stays_unsynced_and_its_message_goes_only_to_the_back_ends_log()
        {
            await SignIn();
            var activities = BelneLin.Data.ItemStore.Instance.OtherActivitiesManager;
            // A record with a student, so changing StdID on a copy of it leads the back end to
            // reject that copy.
            var kept = activities.Models.First(x => x.StdID != null);
            // Offline mode keeps both saves on the device until the sync.
            BelneLin.Helpers.Settings.OfflineMode = true;
            var accepted = kept.Copy();
            // The copy gets ID 0, RecNum -1 and today's DOS; the second copy is made from it and
            // differs only in StdID.
            accepted.ID = 0; accepted.RecNum = -1; accepted.DOS = DateTime.Today;
            var rejected = accepted.Copy();
            rejected.StdID = "99999";
            await activities.SaveOtherActivity(accepted);
            await activities.SaveOtherActivity(rejected);
            BelneLin.Helpers.Settings.OfflineMode = false;

            // One rejected record does not fail the sync, so the result is still Success.
            Assert.Equal("Success", await BelneLin.BL.Managers.SyncManager.Instance.StartSyncing(new Progress<float>()));

            Assert.True(accepted.Synced && accepted.RecNum > 0);
            Assert.False(rejected.Synced || rejected.RecNum > 0);
            // The rejected record keeps DataToSync true.
            Assert.True(BelneLin.BL.Managers.SyncManager.Instance.DataToSync());
            // The rejection's message shows up in the back end's output lines.
            server.WaitForLine("Sync OtherActivities: This student is not on your caseload.");
        }

        [Fact]
        public async Task With_no_connection_a_sync_fails_and_changes_nothing()
        {
            await SignIn();
            var session = BelneLin.Data.ItemStore.Instance.SessionsManager.Models.First();
            session.Synced = false;
            var lastSync = BelneLin.Helpers.Settings.LastSync;
            // Port 0 lets the OS pick a free port, and stopping the listener right after leaves
            // that port with nothing listening, so connections to it are refused.
            var closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            closed.Start();
            Environment.SetEnvironmentVariable("GALBELIA_SERVER", "http://127.0.0.1:" + ((System.Net.IPEndPoint)closed.LocalEndpoint).Port);
            closed.Stop();
            try
            {
                Assert.Equal("Error", await BelneLin.BL.Managers.SyncManager.Instance.StartSyncing(new Progress<float>()));
            }
            finally
            {
                // Restored in finally so the later tests, which share the fixture and the
                // variable, reach the back end again.
                Environment.SetEnvironmentVariable("GALBELIA_SERVER", server.Url);
            }
            // The failed sync changes neither the record's flag nor LastSync.
            Assert.False(session.Synced);
            Assert.Equal(lastSync, BelneLin.Helpers.Settings.LastSync);
        }

        [Fact]
        public async Task The_reply_brings_down_what_changed_on_the_back_end_since_the_last_sync()
        {
            await SignIn();
            var sessions = BelneLin.Data.ItemStore.Instance.SessionsManager;
            // The change is made on a copy, so the local model shows the new Progress only if the
            // sync brings it down.
            var changed = sessions.Models.First(x => x.ServiceRendered == "Y").Copy();
            changed.Progress = "Changed on another device.";
            // A different serviced session, which will be deleted.
            var gone = sessions.Models.First(x => x.ServiceRendered == "Y" && x.RecNum != changed.RecNum);
            // Another device saves one session and deletes another.
            Assert.Equal("Success", (await BelneLin.Data.GalbeliaService.Instance.SaveSession(changed, true, true)).status);
            // Saved and deleted straight through GalbeliaService, as another device would, without
            // touching the local models.
            await BelneLin.Data.GalbeliaService.Instance.PostData<JObject>("https://billing.example/Billing/api/MobileSPED/", "DeleteSession", new { gone.RecNum, process = true }, true);

            Assert.Equal("Success", await BelneLin.BL.Managers.SyncManager.Instance.StartSyncing(new Progress<float>()));

            // The local model now has the other device's Progress, and the deleted session is
            // gone.
            Assert.Equal("Changed on another device.", sessions.Models.Single(x => x.RecNum == changed.RecNum).Progress);
            Assert.DoesNotContain(sessions.Models, x => x.RecNum == gone.RecNum);
        }
    }
}
