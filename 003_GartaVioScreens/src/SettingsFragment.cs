/*
 * Builds the settings screen. It shows the user name and app version from Settings, and its
 * controls write straight back to Settings. The interval radio groups appear only below API level
 * 20. The theme and offline toggles update their settings, and the theme toggle also recreates the
 * activity. Logout asks for confirmation, clears stored data and opens the login screen. The
 * health screening button appears only while the screening prompt is active, and its dialog
 * records the day it was shown.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using BelneLin.BL.Contracts;
using BelneLin.Data;
using BelneLin.Helpers;

namespace GartaVio.Screens
{
    public class SettingsFragment : AndroidX.Fragment.App.Fragment
    {
        private TextView mUserName;
        private LinearLayout mIntervaLayout;
        private RadioGroup _mSignSheetInterval;
        private RadioGroup _mSessionInterval;
        private Button _btnDisplayHealthScreening;

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View v = inflater.Inflate(Resource.Layout.settings, container, false);
            // Retaining is requested here, when the view is created, rather than in OnCreate.
            RetainInstance = true;

            mIntervaLayout = v.FindViewById<LinearLayout>(Resource.Id.phoneNumberSection);

            mUserName = v.FindViewById<TextView>(Resource.Id.cnt_main_user_name);
            mUserName.Text = Settings.UserName;

            //App Version
            var mAppVersion = v.FindViewById<TextView>(Resource.Id.settings_screen_app_version);
            mAppVersion.Text = $"{Settings.AppVersion} Build {Settings.BuildNumber}";

            //Screening
            _btnDisplayHealthScreening = v.FindViewById<Button>(Resource.Id.healthScreenBtn);

            //Hide the interval menu for SDK >= 20
            if ((int)Build.VERSION.SdkInt >= 20)
            {
                // From API level 20 up the interval section is removed, so the radio group fields
                // stay null.
                mIntervaLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                _mSignSheetInterval = v.FindViewById<RadioGroup>(Resource.Id.settings_rdogrp_interval);
                // Each group is checked from the stored value before its handler is attached, so
                // this first check writes nothing back. Values other than 5, 10, 15 and 30 map to
                // index 2. For example, a stored 20 checks the third button without changing the
                // setting.
                _mSignSheetInterval.Check(_mSignSheetInterval.GetChildAt(IndexForInterval(Settings.SignSheetsMinuteInterval)).Id);
                _mSessionInterval = v.FindViewById<RadioGroup>(Resource.Id.settings_rdogrp_session_interval);
                _mSessionInterval.Check(_mSessionInterval.GetChildAt(IndexForInterval(Settings.SessionsMinuteInterval)).Id);
                _mSignSheetInterval.CheckedChange += (object sender, RadioGroup.CheckedChangeEventArgs args) =>
                {
                    // The setting becomes the number parsed from the chosen button's label, so
                    // each label must be plain digits.
                    Settings.SignSheetsMinuteInterval = Convert.ToInt32(_mSignSheetInterval.FindViewById<RadioButton>(args.CheckedId).Text);

                };

                _mSessionInterval.CheckedChange += (object sender, RadioGroup.CheckedChangeEventArgs args) =>
                {
                    Settings.SessionsMinuteInterval = Convert.ToInt32(_mSessionInterval.FindViewById<RadioButton>(args.CheckedId).Text);

                };

            }

            //Logout button
            var logoutBtn = v.FindViewById<Button>(Resource.Id.logout_button);
            logoutBtn.Click += (s, a) =>
            {
                new AndroidX.AppCompat.App.AlertDialog.Builder(Activity)
                    .SetTitle("Log Out?")
                    .SetMessage("Are you sure you want to log out?")
                    .SetPositiveButton("YES", (sender, args) =>
                    {
                        // Stored data is cleared and the logged-in flag reset before the login
                        // screen starts. The current activity is not finished here.
                        ItemStore.Instance.ClearData();
                        Settings.LoggedIn = false;
                        StartActivity(new Android.Content.Intent(Activity, typeof(LoginActivity)));
                    })
                    .SetNegativeButton("Cancel", (sender, args) => { })
                    .Show();


            };

            //Sync button
            var syncbtn = v.FindViewById<Button>(Resource.Id.btnSync);
            // The sync button is hidden but keeps its space, and it gets no click handler.
            syncbtn.Visibility = ViewStates.Invisible;

            //Dark theme
            var dark = v.FindViewById<ToggleButton>(Resource.Id.tglTheme);
            dark.Checked = Settings.DarkTheme;
            dark.CheckedChange += (s,e )=>
            {
                Settings.DarkTheme = e.IsChecked;

                // Sets the theme on the application context and then recreates the hosting
                // activity.
                Application.Context.SetTheme(Settings.DarkTheme ? Resource.Style.AppTheme_Dark : Resource.Style.AppTheme);
                this.Activity.Recreate();
            };

            var offline = v.FindViewById<ToggleButton>(Resource.Id.tglOffline);
            offline.Checked = Settings.OfflineMode;
            offline.CheckedChange += (sender, args) =>
            {
                // Only stores the flag. Nothing else in this screen reacts to it.
                Settings.OfflineMode = args.IsChecked;
               
            };


            /***
             * Upgrade button
             */
            var btnUpdate = v.FindViewById<Button>(Resource.Id.btnUpdate);
            btnUpdate.Visibility = ViewStates.Gone;

            /**
             * Display the health screening button if the survey prompt is active
             */
            if (!Settings.CovidSurveyPromptActive)
                _btnDisplayHealthScreening.Visibility = ViewStates.Gone;
            else
            {
                // The click handler is attached only while the prompt is active, and the button is
                // hidden otherwise.
                _btnDisplayHealthScreening.Click += (s, e) =>
                {
                    DisplayScreeningAlert();
                };
            }



            return v;
        }

        /// <summary>
        /// Shows a dialog with three choices: dismiss it, open the dialer with a number filled in,
        /// or open the screening page in a browser. The page address carries the user's WebID as a
        /// query value. The dialer is only opened and no call is placed. The prompt date is set to
        /// today as soon as the dialog is shown, whichever choice follows.
        /// </summary>
        void DisplayScreeningAlert()
        {
            new AndroidX.AppCompat.App.AlertDialog.Builder(Activity)
                .SetTitle($"Covid Screening questions")
                .SetMessage($"According to DOH guidelines you are required to answer some screening questions before conducting in person services. If you do not have internet on this device you can respond by calling the following number +1 555-010-0199")
                .SetCancelable(true)
                .SetNegativeButton("Not now", (s, e) => { })
                .SetNeutralButton("Call", (s, e) =>
                {
                    var uri = Android.Net.Uri.Parse("tel:+15550100199");
                    var intent = new Intent(Intent.ActionDial, uri);
                    StartActivity(intent);



                })
                .SetPositiveButton("Display screening", (s, e) =>
                {
                    var uri = Android.Net.Uri.Parse("https://www.screening-portal.example/covidscreening/Offsite?webID=" + Settings.WebID.ToString());
                    var intent = new Intent(Intent.ActionView, uri);
                    StartActivity(intent);
                })
                .Show();
            Settings.LastCovidSurveyPrompt = DateTime.Today;

        }
        public override void OnResume()
        {
            base.OnResume();

            // An empty stored name keeps the text already shown.
            if (!string.IsNullOrEmpty(Settings.UserName))
            {
                mUserName.Text = Settings.UserName;
            }
           
        }

        static int IntervalFromIndex(int index)
        {
            switch (index)
            {
                case 0:
                    {
                        return 5;
                    }
                case 1:
                    {
                        return 10;
                    }
                case 2:
                    {
                        return 15;
                    }
                case 3:
                    {
                        return 30;
                    }
                default:
                    return 15;
            }
        }

        /// <summary>
        /// Maps the stored minutes to the radio button position. For example, 30 gives 3 and any
        /// unknown value gives 2.
        /// </summary>
        static int IndexForInterval(int interval)
        {
            switch (interval)
            {
                case 5:
                    {
                        return 0;
                    }
                case 10:
                    {
                        return 1;
                    }
                case 15:
                    {
                        return 2;
                    }
                case 30:
                    {
                        return 3;
                    }
                default:
                    return 2;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

    }
}
