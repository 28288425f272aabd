/*
 * Serves as the launcher activity and the navigation host for the app's screens. On create it
 * makes sure the IoC container exists, applies the dark or light theme, and gives the shared
 * service a connectivity manager. It also records the package's version code, version name and SDK
 * level in Settings and in the service's user agent and build number. It then subscribes to the
 * service's unauthorized event, sends a logged-out user to LoginActivity, shows MainFragment as
 * the root screen and checks for an update. Screens move through PushFragment and PopFragment,
 * which swap fragments in one container, and OnBackPressed lets the current fragment take over the
 * back key.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using AndroidHUD;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content.PM;
using AndroidX.Fragment.App;
using Java.Interop;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;
using BelneLin;
using BelneLin.BL.Contracts;
using BelneLin.Data;
using BelneLin.Helpers;
using BelneLin.Infrustructure;
using GartaVio.Classes;
using GartaVio.Interfaces;
using GartaVio.Screens;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace GartaVio
{
    /// <summary>
    /// Declaring screen size and orientation changes means rotation does not recreate the activity;
    /// OnConfigurationChanged below only passes the change on to the base.
    /// </summary>
    [Activity(Label = "", MainLauncher = true, Icon = "@drawable/GalbeliaDroidIcon", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class MainActivity : AppCompatActivity, INavigationController
    {
        // The handler the newest instance subscribed to the service's singleton event.
        static Action unauthorizedResponse;

        /// <summary>
        /// The update check's exceptions are caught below, so only a failure in the earlier steps
        /// can escape this async void override.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The container is built once per process, and a recreated activity reuses it.
            if (IoCContainer.Current == null)
            {
                IoCContainer.Current = new DroidAppStartup().CreateContainer();
            }

            int buildNumber = (int)PackageInfoCompat.GetLongVersionCode(ApplicationContext.PackageManager.GetPackageInfo(ApplicationContext.PackageName, 0));
            string strippedVersionCode = ApplicationContext.PackageManager.GetPackageInfo(ApplicationContext.PackageName, 0).VersionName;

            // The theme is set before SetContentView so the layout inflates with the chosen style.
            SetTheme(Settings.DarkTheme ? Resource.Style.MainTheme : Resource.Style.MainTheme_Light);

            SetContentView(Resource.Layout.activity_main);

            GalbeliaService.Instance.SetConnectionManager(new DroidConnectionManager((Android.Net.ConnectivityManager)GetSystemService(Context.ConnectivityService)));

            Settings.BuildNumber = buildNumber;
            Settings.AppVersion = strippedVersionCode;
            Settings.SDKVersion = Build.VERSION.SdkInt.ToString();

            // A version name of 2.1 with build 45 gives a string starting "2.1 Build 45 Android
            // SDK ".
            GalbeliaService.Instance.SetAppUserAgentString($"{strippedVersionCode} Build {buildNumber} Android SDK {Build.VERSION.SdkInt}");
            GalbeliaService.Instance.SetAppBuildNumber(buildNumber);

            // The dialog cannot be dismissed without OK, so the user always lands on
            // LoginActivity. A new instance (e.g. recreated for the theme) replaces the handler of
            // the one before, so the singleton keeps no old activity and one dialog shows.
            GalbeliaService.Instance.UnauthorizedResponse -= unauthorizedResponse;
            unauthorizedResponse = () =>
            {
                new AlertDialog.Builder(this)
                    .SetTitle("Authentication Expired")
                    .SetCancelable(false)
                    .SetMessage("For security purposes you will need to login in again.")
                    .SetPositiveButton("OK", (se, ev) =>
                    {
                        StartActivity(new Intent(this, typeof(LoginActivity)));
                    }).Show();
            };
            GalbeliaService.Instance.UnauthorizedResponse += unauthorizedResponse;

            // This activity is not finished here, so the setup below still runs and MainFragment
            // is still shown.
            if (!Settings.LoggedIn)
            {
                var loginIntent = new Intent(this, typeof(LoginActivity));
                StartActivity(loginIntent);
            }
            try
            {
                // Platform.Init sets up Xamarin.Essentials with this activity, the HUD is shown
                // and dismissed at once, and any exception from these steps is ignored so startup
                // goes on.
                Platform.Init(this, bundle);
                AndHUD.Shared.Show(this, null);
                AndHUD.Shared.Dismiss(this);
            }
            catch (Exception)
            {

            }
            // Passing false keeps the root fragment off the back stack, so back from it reaches
            // base.OnBackPressed.
            PushFragment(new MainFragment(), false);
            try
            {
                // A failed check is reported to App Center with the action and employee ID, and
                // startup is not interrupted.
                await UpdateManager.CheckForUpdate(this, false, false);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                var properties = new Dictionary<string, string> {
                                                            { "Action", "Checking for update" },
                                                            { "UserID", Settings.EmpID.ToString()}
                                                        };
                Crashes.TrackError(ex, properties);
            }

            
        }

        /// <summary>
        /// Downloads the APK bytes and writes them to tmpUpdate.apk in the app's files, replacing
        /// any earlier copy; errors reach the caller.
        /// </summary>
        private async Task DownloadUpdate()
        {
            using (WebClient webClient = new WebClient())
            {
                try
                {
                    byte[] apkBytes = await webClient.DownloadDataTaskAsync("https://downloads.example/Billing/mobile/app/app-Aligned.apk");
                    using (var stream = OpenFileOutput("tmpUpdate.apk", FileCreationMode.WorldReadable))
                    {
                        stream.Write(apkBytes, 0, apkBytes.Length);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Forwards permission results to Xamarin.Essentials so its pending permission requests
        /// complete, then to the base.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Replace removes the fragment now in main_container. With addToStack the change is saved
        /// under tag, so PopFragment(tag) can return to it. The four animations are for enter,
        /// exit, pop enter and pop exit.
        /// </summary>
        public void PushFragment(Fragment fragment, bool addToStack = true, string tag = null)
        {
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.SetCustomAnimations(Android.Resource.Animation.FadeIn, Android.Resource.Animation.SlideOutRight, Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
            transaction.Replace(Resource.Id.main_container, fragment);
            if (addToStack)
            {
                transaction.AddToBackStack(tag);
            }
            transaction.Commit();
        }

        /// <summary>
        /// A non-empty tag pops back to that entry and leaves it on top, since flag 0 is not
        /// inclusive; a null or empty tag pops only the top entry.
        /// </summary>
        public void PopFragment(string tag = null)
        {
            if (!string.IsNullOrEmpty(tag))
            {
                SupportFragmentManager.PopBackStack(tag, 0);
                return;
            }

            SupportFragmentManager.PopBackStack();
        }

        /// <summary>
        /// A fragment that implements IBackButtonWarning takes over the back key, and base is not
        /// called, so that fragment must pop or navigate by itself.
        /// </summary>
        public override void OnBackPressed()
        {
            var fragment = SupportFragmentManager.FindFragmentById(Resource.Id.main_container);

            if (fragment is IBackButtonWarning backButtonWarning)
            {
                backButtonWarning.BackButtonPressed();
                return;
            }

            base.OnBackPressed();
        }
    }
}
