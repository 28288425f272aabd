using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Widget;
using AndroidHUD;
using BelneLin.Data;
using GartaVio.Screens;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace GartaVio.Classes
{
    /// <summary>
    /// Asks the server whether this build must or may be updated, and sends the user to the app
    /// store for it.
    /// </summary>
    public static class UpdateManager
    {
        /// <summary>
        /// Statuses of GalbeliaService.CheckForUpdate that ask for an update; with "Success" (none)
        /// and "Error" its msg tells why.
        /// </summary>
        public const string ForceUpdate = "ForceUpdate";
        public const string UpdateAvailable = "Update";

        /// <summary>
        /// A forced update opens ForceUpdateActivity, which cannot be left; an optional one is
        /// offered in a dialog. Only a manual check says that there is none, or why the check
        /// failed, in the server's msg. showProgress shows the HUD while the server is asked.
        /// </summary>
        public static async Task CheckForUpdate(Activity activity, bool manual, bool showProgress)
        {
            if (showProgress)
            {
                AndHUD.Shared.Show(activity, "Checking for updates...");
            }
            var (status, msg) = await GalbeliaService.Instance.CheckForUpdate(manual);
            if (showProgress)
            {
                AndHUD.Shared.Dismiss(activity);
            }

            switch (status)
            {
                case ForceUpdate:
                    activity.StartActivity(new Intent(activity, typeof(ForceUpdateActivity)));
                    break;
                case UpdateAvailable:
                    new AlertDialog.Builder(activity)
                        .SetTitle("Update Available")
                        .SetMessage(msg)
                        .SetPositiveButton("Update", (s, e) => LaunchAppStore(activity, false))
                        .SetNegativeButton("Not now", (s, e) => { })
                        .SetCancelable(true)
                        .Show();
                    break;
                default:
                    if (manual)
                    {
                        Toast.MakeText(activity, msg, ToastLength.Long).Show();
                    }
                    break;
            }
        }

        /// <summary>
        /// Hands the app's store page on to the store app. For a forced update the app closes
        /// behind it, so it can only be used again once updated.
        /// </summary>
        public static void LaunchAppStore(Activity activity, bool closeApp)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + activity.PackageName));
            activity.StartActivity(intent);
            if (closeApp)
            {
                activity.FinishAffinity();
            }
        }
    }
}
