/*
 * Shows a screen, in the saved dark or light theme, whose only action is a button that calls
 * UpdateManager.LaunchAppStore. The Back key is ignored, so the user cannot leave the screen that
 * way.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using BelneLin;
using BelneLin.Helpers;
using GartaVio.Classes;


namespace GartaVio.Screens
{
    [Activity(Label = "ForceUpdateActivity")]
    public class ForceUpdateActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            // The theme is set before SetContentView so the inflated layout uses its styles.
            SetTheme(Settings.DarkTheme ? Resource.Style.DarkTheme : Resource.Style.LightTheme);
            
            SetContentView(Resource.Layout.activity_forceupdate);

            var updateButton = FindViewById<Button>(Resource.Id.btnUpdate);
            updateButton.Click += (s, e) => {
                UpdateManager.LaunchAppStore(this, true);
            };
        }

        /// <summary>
        /// Left empty without calling the base method, so Back does not finish the activity.
        /// </summary>
        public override void OnBackPressed()
        {
        }
    }
}
