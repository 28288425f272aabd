/*
 * Drives the app end to end through DeviceProcess, which runs a list of UI commands against a
 * ServerProcess back end and returns one printed screen per step. The tests then check those
 * screens and the device's files: its SQLite store, preferences.json and securestorage.json. Most
 * tests share one back end per class through IClassFixture, while ScreeningExempt,
 * NewBuildRequired and NewBuildReleased build back ends from edited seed data. A DeviceProcess
 * keeps its data between Run calls, so a second Run restarts the app from where the first left it,
 * signed in or not. Index 0 of screens is the start screen and index k is the screen after the
 * k-th command.
 */
using BelneLin.BL.Models;
using Xunit;

namespace GartaVio.Tests
{
    // Sign-in, sign-out, expired sign-in, settings and the screening prompt, from the device start against
    // the back-end stand-in.
    public class SignInJobsTests : IClassFixture<ServerProcess>
    {
        /// <summary>
        /// Shared by every test in the class, so whatever one test changes on this back end is seen
        /// by the tests that run after it.
        /// </summary>
        readonly ServerProcess server;

        public SignInJobsTests(ServerProcess server) => this.server = server;

        /// <summary>
        /// A password sign-in of the seed's employee 0, reused by other classes; when a run starts
        /// with these three steps they fill indexes 1 to 3, so the next command's screen is index
        /// 4.
        /// </summary>
        internal static readonly string[] SignIn = { "type et_username dwhitfield", "type et_password Seit#2026", "tap loginBtn" };

        // Rows of the device's SQLite store; none before the app first opens it.
        internal static int Count<T>(DeviceProcess device) where T : new()
        {
            // Checks for the database file before opening the store, so a device whose app never
            // created it counts zero rows.
            if (!File.Exists(Path.Combine(device.Data, "Documents", "gartavio.db3"))) return 0;
            using var db = device.Store();
            return db.Table<T>().Count();
        }

        [Fact]
        public void A_password_sign_in_loads_the_data_and_shows_home()
        {
            var device = new DeviceProcess();
            // Index 3 is the screen after the tap with the wrong password, and index 5 the screen
            // after the second tap with the right one.
            var screens = device.Run(server.Url, "type et_username dwhitfield", "type et_password wrong", "tap loginBtn",
                "type et_password Seit#2026", "tap loginBtn");

            Assert.Contains("toast: The user name or password is incorrect.", screens[3]);
            // The trailing newline pins the activity stack to MainActivity alone, so a stack such
            // as MainActivity > LoginActivity does not match.
            Assert.Contains("activities: MainActivity\n", screens[5]);
            Assert.Contains("fragment MainFragment in main_container", screens[5]);
            Assert.Contains("hud: Loading Data...", screens[5]);
            Assert.Contains("Main_Lbl_AssignedStudents TextView \"2 Assigned Cases\"", screens[5]);
            // The store holds 8 students while home counts 2 assigned cases, so the sign-in loads
            // more students than the assigned count shows.
            Assert.Equal(8, Count<Student>(device));
            // The tokens are kept in secure storage, not with the plain preferences.
            Assert.DoesNotContain("Token", File.ReadAllText(Path.Combine(device.Data, "Documents", "preferences.json")));
            Assert.Contains("\"accessToken\"", File.ReadAllText(Path.Combine(device.Data, "Documents", "securestorage.json")));
        }

        [Fact]
        public void A_verification_code_signs_in_and_a_remembered_device_needs_none_next_time()
        {
            var device = new DeviceProcess();
            // Index 3 offers the code methods after sign-in, 5 follows sending a code by email, 6
            // follows submitting an empty code and 8 follows submitting the seven-digit guess,
            // which cannot match the back end's six-digit code.
            var screens = device.Run(server.Url, "type et_username mosei", "type et_password Verify#2026", "tap loginBtn",
                "check emailCodeRadio", "tap btn_sendCode", "tap submitMFACode", "type til_verificationCode 1234567", "tap submitMFACode");

            Assert.Contains("emailCodeRadio RadioButton [ ] \"marcus.osei@mail.example\"", screens[3]);
            Assert.Contains("smsCodeRadio RadioButton [ ] \"(555) 010-0122\"", screens[3]);
            Assert.Contains("btn_sendCode Button \"Resend Code\"", screens[5]);
            Assert.Contains("toast: Verification code cannot be empty.", screens[6]);
            Assert.Contains("toast: Invalid or expired verification code", screens[8]);
            // The real code reaches the test only through the back end's output: the pattern finds
            // the logged line for the email code, and group 1 holds its six digits.
            var code = server.WaitForLine(@"Verification code for mosei by email to \S+: (\d{6})").Groups[1].Value;

            // The new Run starts signed out and goes to the code step right after the password, so
            // the code from the first run is typed at once. Index 6 is home after submitting, 9 is
            // sign-in after confirming sign-out, and 12 follows signing in again.
            screens = device.Run(server.Url, "type et_username mosei", "type et_password Verify#2026", "tap loginBtn",
                "type til_verificationCode " + code, "check rememberDeviceCheckbox", "tap submitMFACode",
                "tap main_view_settings", "tap logout_button", "button YES",
                "type et_username mosei", "type et_password Verify#2026", "tap loginBtn");

            Assert.Contains("fragment MainFragment in main_container", screens[6]);
            Assert.Contains("activities: MainActivity > LoginActivity", screens[9]);
            // Signed out from Settings, the device signs in again with no code step: Settings shows again.
            Assert.Contains("activities: MainActivity\n", screens[12]);
            Assert.Contains("cnt_main_user_name TextView \"Marcus Osei\"", screens[12]);
        }

        [Fact]
        public void A_support_login_signs_in_as_the_employee_picked_or_closes_on_No()
        {
            var device = new DeviceProcess();
            // Index 3 asks about the support login, 4 lists the employees, 5 is home after picking
            // entry 0 and 6 is Settings showing the picked employee's name.
            var screens = device.Run(server.Url, "type et_username support.kim", "type et_password Helpdesk#2026", "tap loginBtn",
                "button Yes", "pick supportEmployeeList 0", "tap main_view_settings");

            Assert.Contains("title \"Support Login Detected\"", screens[3]);
            Assert.Contains("[0] \"Whitfield, Dana (4107)\"", screens[4]);
            Assert.Contains("activities: MainActivity\n", screens[5]);
            Assert.Contains("cnt_main_user_name TextView \"Dana Whitfield\"", screens[6]);
            // The same 8 students as the employee's own sign-in, so the picked employee's data was
            // loaded.
            Assert.Equal(8, Count<Student>(device));

            // A fresh device, because the first one is now signed in as the picked employee.
            device = new DeviceProcess();
            screens = device.Run(server.Url, "type et_username support.kim", "type et_password Helpdesk#2026", "tap loginBtn", "button No");
            Assert.Contains("activities: MainActivity\n", screens[4]);
            // Home still shows after No, but nothing was loaded into the store.
            Assert.Equal(0, Count<Student>(device));
        }

        [Fact]
        public void Sign_out_asks_clears_the_local_data_and_shows_sign_in_again()
        {
            // Another employee signs in next on the same running app: mosei, with a code asked for beforehand.
            var device = new DeviceProcess();
            // This run only has the back end send a code by email, so its screens are not needed.
            device.Run(server.Url, "type et_username mosei", "type et_password Verify#2026", "tap loginBtn", "check emailCodeRadio", "tap btn_sendCode");
            var code = server.WaitForLine(@"Verification code for mosei by email to \S+: (\d{6})").Groups[1].Value;
            // Index 3 is home for employee 0, 5 is the sign-out question, 6 is sign-in with an
            // emptied user name, 11 is home loading the second employee's data and 12 is home
            // after back.
            var screens = device.Run(server.Url, SignIn.Concat(new[] { "tap main_view_settings", "tap logout_button", "button YES",
                "type et_username mosei", "type et_password Verify#2026", "tap loginBtn", "type til_verificationCode " + code, "tap submitMFACode", "back" }).ToArray());

            Assert.Contains("\"2 Assigned Cases\"", screens[3]);
            Assert.Contains("title \"Log Out?\"", screens[5]);
            Assert.Contains("activities: MainActivity > LoginActivity", screens[6]);
            Assert.Contains("et_username EditText \"\"", screens[6]);
            Assert.Contains("activities: MainActivity\n", screens[11]);
            Assert.Contains("hud: Loading Data...", screens[11]);
            Assert.Contains("fragment MainFragment", screens[12]);
            Assert.DoesNotContain("Assigned Cases", screens[12]);
            using var db = device.Store();
            // Only the second employee's two students remain, so sign-out removed the earlier
            // eight rows rather than leaving them beside the new ones.
            Assert.Equal(new[] { "Alvarez, Sofia", "Ortiz, Caleb" }, db.Table<Student>().ToList().Select(x => x.SName).OrderBy(x => x));
        }

        // The back end with dwhitfield exempt from the screening: home stops asking it once told.
        public class ScreeningExempt : ServerProcess
        {
            /// <summary>
            /// The delegate edits the seed data this back end is built from, marking employee 0
            /// exempt.
            /// </summary>
            public ScreeningExempt() : base(seed => seed["employees"][0]["ScreeningExempt"] = true) { }
        }

        [Fact]
        public void An_expired_sign_in_shows_its_dialog_and_OK_opens_sign_in()
        {
            var device = new DeviceProcess();
            // This back end is disposed before the second one is built. The trip to holidays and
            // back rebuilds home while signed in, so home learns of the exemption and the next
            // start shows no screening prompt.
            using (var first = new ScreeningExempt())
                device.Run(first.Url, SignIn.Concat(new[] { "tap main_view_holidays", "back" }).ToArray());

            // A restarted back end knows none of the device's tokens, so the refresh fails too.
            using var restarted = new ScreeningExempt();
            // Index 0 is the start screen of an app still signed in with tokens the new back end
            // rejects; index 1 follows OK.
            var screens = device.Run(restarted.Url, "button OK");

            Assert.Contains("title \"Authentication Expired\"", screens[0]);
            Assert.Contains("activities: MainActivity > LoginActivity", screens[1]);
        }

        [Fact]
        public void Settings_keep_the_offline_mode_and_the_theme_and_show_them_again()
        {
            var device = new DeviceProcess();
            // Index 4 is Settings as first shown, 6 is the screening prompt after the theme
            // toggle, 8 is Settings shown again, 9 is the prompt from healthScreenBtn and 10
            // follows Call.
            var screens = device.Run(server.Url, SignIn.Concat(new[] { "tap main_view_settings", "check tglOffline",
                "check tglTheme", "button Not now", "tap main_view_settings", "tap healthScreenBtn", "button Call" }).ToArray());

            Assert.Contains("tglOffline ToggleButton [ ] \"Online\"", screens[4]);
            // The theme toggle starts checked, so the check command turns dark theme off, which
            // preferences.json then holds as False.
            Assert.Contains("tglTheme ToggleButton [x]", screens[4]);
            // The theme recreates the activity: home is built again and asks the day's screening.
            Assert.Contains("title \"Covid Screening questions\"", screens[6]);
            Assert.Contains("tglOffline ToggleButton [x] \"Offline\"", screens[8]);
            Assert.Contains("tglTheme ToggleButton [ ]", screens[8]);
            Assert.Contains("title \"Covid Screening questions\"", screens[9]);
            // Call hands the system an intent whose data is a tel: URI rather than opening a
            // screen in the app.
            Assert.Contains("intent: ", screens[10]);
            Assert.Contains("tel:+15550100199", screens[10]);
            var preferences = File.ReadAllText(Path.Combine(device.Data, "Documents", "preferences.json"));
            // Preference values are stored as strings, so booleans read "True" and "False".
            Assert.Contains("\"offlineModeKey\":\"True\"", preferences);
            Assert.Contains("\"darkTheme\":\"False\"", preferences);
        }

        [Fact]
        public void Home_asks_the_screening_once_a_day_and_its_buttons_hand_on_the_intents()
        {
            // Home asks when it is built signed in: on the way back from another screen.
            var screens = new DeviceProcess().Run(server.Url, SignIn.Concat(new[] { "tap main_view_holidays", "back",
                "button Display screening", "tap main_view_holidays", "back" }).ToArray());

            Assert.DoesNotContain("Covid Screening", screens[3]);
            Assert.Contains("title \"Covid Screening questions\"", screens[5]);
            Assert.Contains("Offsite?webID=3f6d2a9e-5b1c-4e8a-9d27-1c4b8e0f7a51", screens[6]);
            Assert.Contains("fragment MainFragment in main_container", screens[8]);
            // Once shown that day, the prompt is not raised again when home is rebuilt.
            Assert.DoesNotContain("Covid Screening", screens[8]);
        }
    }

    // The back end's answer to the update check at start decides what the app does.
    public class ForcedUpdateTests : IClassFixture<ForcedUpdateTests.NewBuildRequired>
    {
        public class NewBuildRequired : ServerProcess
        {
            /// <summary>
            /// Minimum and latest build are both 2; the test expects the installed app's build to
            /// be lower than that, which forces the update.
            /// </summary>
            public NewBuildRequired() : base(seed => { seed["app"]["MinimumBuild"] = 2; seed["app"]["LatestBuild"] = 2; }) { }
        }

        readonly ServerProcess server;

        public ForcedUpdateTests(NewBuildRequired server) => this.server = server;

        [Fact]
        public void A_forced_update_opens_its_screen_which_hands_on_the_store_and_ignores_back()
        {
            // The update check runs at start, before any sign-in, so index 0 already shows the
            // update screen. Index 1 shows that back leaves it in place, and index 2 carries the
            // store link from btnUpdate.
            var screens = new DeviceProcess().Run(server.Url, "back", "tap btnUpdate");

            Assert.Contains("activities: MainActivity > LoginActivity > ForceUpdateActivity", screens[0]);
            Assert.Contains("activities: MainActivity > LoginActivity > ForceUpdateActivity", screens[1]);
            Assert.Contains("market://details?id=com.gartavio.app", screens[2]);
        }
    }

    public class OptionalUpdateTests : IClassFixture<OptionalUpdateTests.NewBuildReleased>
    {
        // A newer build is out, and the back end no longer asks Dana for the screening.
        public class NewBuildReleased : ServerProcess
        {
            /// <summary>
            /// Only LatestBuild is raised, so the update is offered but not forced; the exemption
            /// applies to employee 0, the SignIn account.
            /// </summary>
            public NewBuildReleased() : base(seed => { seed["app"]["LatestBuild"] = 2; seed["employees"][0]["ScreeningExempt"] = true; }) { }
        }

        readonly ServerProcess server;

        public OptionalUpdateTests(NewBuildReleased server) => this.server = server;

        [Fact]
        public void An_optional_update_is_offered_and_Update_hands_on_the_store()
        {
            // Index 3 is the screen after the sign-in tap, where the offer appears, and index 4
            // follows Update.
            var screens = new DeviceProcess().Run(server.Url, SignInJobsTests.SignIn.Append("button Update").ToArray());

            Assert.Contains("title \"Update Available\"", screens[3]);
            Assert.Contains("market://details?id=com.gartavio.app", screens[4]);
        }

        [Fact]
        public void A_disabled_screening_is_not_asked_and_its_button_goes()
        {
            // Not now first dismisses the update offer; index 6 is home back from holidays and
            // index 7 is Settings.
            var screens = new DeviceProcess().Run(server.Url, SignInJobsTests.SignIn.Concat(new[] { "button Not now", "tap main_view_holidays", "back", "tap main_view_settings" }).ToArray());

            Assert.DoesNotContain("Covid Screening", screens[6]);
            Assert.DoesNotContain("healthScreenBtn", screens[7]);
        }
    }
}
