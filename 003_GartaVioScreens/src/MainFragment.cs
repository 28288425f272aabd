/*
 * Home screen: most tiles push another screen through MainActivity.PushFragment, and a few fetch
 * data from the network first. OnCreateView wires the tiles, may offer a sync prompt, and starts
 * the screening-question check without waiting for it. OnResume fetches the assigned students to
 * show or hide the assigned-cases tile. Settings and SyncManager hold the shared state these
 * prompts read and update: LoggedIn, LastSync, LastPromptToSync and the screening prompt fields.
 */
using System;
using System.Net.Http;
using Android.Content;
using AndroidX.AppCompat.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using BelneLin;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Net;
using AndroidHUD;
using Geocoder = Android.Locations.Geocoder;
using LocationManager = Android.Locations.LocationManager;
using AndroidX.Fragment.App;
using Uri = Android.Net.Uri;

namespace GartaVio.Screens
{
    public class MainFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Assigned-cases tile: OnResume shows or hides it, and tapping it opens the assigned
        /// students list.
        /// </summary>
        private LinearLayout _assignedStudsCnt;
        private TextView _assignedStudentsLbl;
       
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }


        public override View OnCreateView(LayoutInflater inflater,
                          ViewGroup container,
                          Bundle savedInstanceState)
        {



            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.Main, container, false);
            _assignedStudsCnt = view.FindViewById<LinearLayout>(Resource.Id.Main_AssignedStudsCnt);
            _assignedStudentsLbl = view.FindViewById<TextView>(Resource.Id.Main_Lbl_AssignedStudents);


            view.FindViewById<RelativeLayout>(Resource.Id.main_view_holidays).Click += (object sender, EventArgs args) =>
            {
                ((MainActivity)Activity).PushFragment(new HolidaysFragment(), true);
            };

            view.FindViewById<RelativeLayout>(Resource.Id.main_view_students).Click += (object sender, EventArgs args) =>
            {
                ((MainActivity)Activity).PushFragment(new StudentsListFragment(), true);
            };

            view.FindViewById<RelativeLayout>(Resource.Id.main_view_sites).Click += (object sender, EventArgs args) =>
            {

                ((MainActivity)Activity).PushFragment(new SiteListFragment(), true);
            };

            view.FindViewById<RelativeLayout>(Resource.Id.main_view_sessions).Click += (object sender, EventArgs args) =>
            {

                ((MainActivity)Activity).PushFragment(SessionListFragment.NewInstance(), true);
            };

            view.FindViewById<RelativeLayout>(Resource.Id.main_viewschedule).Click += (s, e) =>
            {

                ((MainActivity)Activity).PushFragment(ScheduleFragment.NewInstance(ItemStore.Instance.Schedules, ItemStore.Instance.GetStudents()), true);
            };

            view.FindViewById<RelativeLayout>(Resource.Id.main_view_schoolattendance).Click += (object sender, EventArgs args) =>
            {
                ((MainActivity)Activity).PushFragment(SignInSheetListFragment.SignInSheetListFragmentInstance(), true);
            };

            view.FindViewById<RelativeLayout>(Resource.Id.main_view_profile).Click += (object sender, EventArgs args) =>
            {
                ((MainActivity)Activity).PushFragment(new ProfileFragment(), true);
            };

            view.FindViewById<RelativeLayout>(Resource.Id.main_view_settings).Click += (object sender, EventArgs args) =>
            {
                ((MainActivity)Activity).PushFragment(new SettingsFragment(), true);
            };

            view.FindViewById<RelativeLayout>(Resource.Id.main_view_sync).Click += (object sender, EventArgs args) =>
            {
                // Sync opens as a dialog fragment instead of a pushed screen; this tile passes
                // false, and the sync prompt below passes true.
                SyncDialogFragment.NewInstance(false).Show(Activity.SupportFragmentManager, "");
            };

            view.FindViewById<RelativeLayout>(Resource.Id.main_view_invoicing).Click += (object sender, EventArgs args) =>
            {

                ((MainActivity)Activity).PushFragment(new InvoiceLaunchFragment(), true);


            };

            // Attendance needs the network. Offline, it stops with a message; online, it loads the
            // periods, takes the first one and loads that period's sheets before opening the list.
            // An empty period list makes First throw, and the catch below handles it.
            view.FindViewById<RelativeLayout>(Resource.Id.main_view_attendance).Click += async delegate
            {
                try
                {
                    if (!GalbeliaService.Instance.IsConnected())
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(Activity, "You must be online to use this feature", ToastLength.Long).Show();
                        });

                        return;
                    }
                    var attendPeriods = await AttendanceSheet.GetAttendancePeriods();
                    var period = attendPeriods.First();
                    var attendSheets = await AttendanceSheet.GetAttendanceSheets(period.PeriodID);
                    ((MainActivity)Activity).PushFragment(AttendanceRecordsListFragment.NewInstance(attendPeriods, attendSheets, period), true);
                }
                catch (Exception e)
                {
                    // Connection failures get the same offline message as the check above; any
                    // other exception gets a short generic toast.
                    if (GalbeliaService.IsConnectionException(e))
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(Activity, "You must be online to use this feature", ToastLength.Long).Show();
                        });

                        return;
                    }
                    Activity.RunOnUiThread(() =>
                    {
                        Toast.MakeText(Activity, "Sorry something went wrong", ToastLength.Short).Show();
                    });
                }
            };

            // The staff tile is always hidden.
            view.FindViewById<RelativeLayout>(Resource.Id.main_view_staff).Visibility = ViewStates.Gone;


            _assignedStudsCnt.Click += async delegate
            {
                // Each tap fetches the assigned students again instead of reusing the result from
                // OnResume.
                AssignedStudentsListFragment assignedStudentsListFragment = AssignedStudentsListFragment.NewInstance(await IEPStatusManager.Instance.AssignedStudents());
                ((MainActivity)Activity).PushFragment(assignedStudentsListFragment, true);
            };
            view.FindViewById<RelativeLayout>(Resource.Id.main_view_contactBooklet).Click += async delegate
            {
                try
                {
                    SignatureContactsManager contactsManager = new SignatureContactsManager();
                    // Contact booklet data loads first; if LoadData returns false, a generic toast
                    // shows and no screen opens.
                    bool results = await contactsManager.LoadData();
                    if (results)
                    {
                        ContactsFragment contactsFragment = await ContactsFragment.NewInstance(ItemStore.Instance, contactsManager);
                        ((MainActivity)Activity).PushFragment(contactsFragment, true);
                    }
                    else
                    {
                        Toast.MakeText(Activity, "Sorry something went wrong", ToastLength.Long).Show();
                    }
                }
                catch (Exception e)
                {
                    // Connection errors show the no_connection string and other errors show the
                    // exception message; AndHUD is dismissed only on this error path.
                    if (GalbeliaService.IsConnectionException(e))
                    {
                        Toast.MakeText(Activity, Resource.String.no_connection, ToastLength.Long).Show();
                    }
                    else
                        Toast.MakeText(Activity, e.Message, ToastLength.Long).Show();
                    AndHUD.Shared.Dismiss();
                }
            };

            // A sync prompt needs all of these: logged in, local data still to sync, a last sync
            // more than two days before today, no "Not now" within the last day, and a connection.
            // Example: if today is day 10, the cutoff is day 8, so a LastSync on day 7 qualifies
            // and one on day 8 does not.
            if (Settings.LoggedIn && SyncManager.Instance.DataToSync())
            {
                if (Settings.LastSync < DateTime.Today.AddDays(-2))  //only suggest syncing after 2 days
                {
                    if (SyncManager.Instance.LastPromptToSync < DateTime.Today.AddDays(-1))  //only prompt to sync once per day
                    {
                        if (GalbeliaService.Instance.IsConnected())
                        {
                            // A LastSync more than six months back counts as never synced and gets
                            // the first-sync wording.
                            string message = Settings.LastSync < DateTime.Today.AddMonths(-6) ? "It looks like you have not synced yet, would you like to do so now?" :
                                                                                                "You last synced on " + Settings.LastSync.ToShortDateString() + ", we recommend syncing at least every few days. Would you like to sync now?";
                            new AlertDialog.Builder(Activity).SetTitle("Sync?").SetMessage(message).SetCancelable(true).SetNegativeButton("Not now", (s, e) =>
                            {
                                // Only "Not now" records the prompt time. After Yes, or after
                                // cancelling the dialog, LastPromptToSync is unchanged, so the
                                // prompt can show again the next time the view is created.
                                SyncManager.Instance.LastPromptToSync = DateTime.Now;
                            }).SetPositiveButton("Yes", (s, e) =>
                            {
                                SyncDialogFragment.NewInstance(true).Show(FragmentManager, "");
                            }).Show();
                        }
                    }
                }
            }

            // This is an async void method, so OnCreateView returns without waiting for the server
            // check.
            DisplayScreeningQuestionsIfNeeded();

            return view;
        }

        /// <summary>
        /// Skips the server call once an alert has been shown today, comparing short-date strings
        /// of LastCovidSurveyPrompt and today. Only DisplayScreeningAlert sets that date, so any
        /// reply other than "Display" makes the check repeat each time the view is created that
        /// day. "Disable" turns the prompt off in Settings, and any exception, such as no
        /// connection, shows the alert anyway.
        /// </summary>
        private async void DisplayScreeningQuestionsIfNeeded()
        {
            if (!Settings.CovidSurveyPromptActive || !Settings.LoggedIn)
            {
                return;
            }
            
            try
            {
                if (Settings.LastCovidSurveyPrompt.ToShortDateString() != DateTime.Today.ToShortDateString())
                {
                    // The posted body is an empty object; the web ID goes in the query string.
                    var parameters = new { };
                    var result = await GalbeliaService.Instance.PostData<Dictionary<string, string>>("https://portal.example/CovidScreening/api/CS/", "DisplayScreeningQuestions?webID=" + Settings.WebID, parameters);
                    if (result["result"] == "Display")
                    {
                        DisplayScreeningAlert();
                    }
                    else if (result["result"] == "Disable")
                    {
                        Settings.CovidSurveyPromptActive = false;
                    }
                }
            }
            catch (Exception)
            {
                DisplayScreeningAlert();
            }
        }

        /// <summary>
        /// Shows the screening alert and records today as its prompt date as soon as it opens,
        /// whatever button is then chosen.
        /// </summary>
        private void DisplayScreeningAlert()
        {
            new AlertDialog.Builder(Activity)
                .SetTitle("Covid Screening questions")
                .SetMessage("According to DOH guidelines you are required to answer some screening questions before conducting in person services. If you do not have internet on this device you can respond by calling the following number +1 555-010-0142")
                .SetCancelable(true)
                .SetNegativeButton("Not now", (s, e) =>
                {
                })
                .SetNeutralButton("Call", (s, e) =>
                {
                    Uri number = Uri.Parse("tel:+15550100142");
                    // ActionDial opens the dialer with the number filled in; the user still places
                    // the call.
                    Intent callIntent = new Intent(Intent.ActionDial, number);
                    StartActivity(callIntent);
                })
                .SetPositiveButton("Display screening", (s, e) =>
                {
                    Uri uri = Uri.Parse("https://portal.example/covidscreening/Offsite?webID=" + Settings.WebID);
                    // Opens the screening page for this web ID in whatever app handles the link.
                    Intent intent = new Intent(Intent.ActionView, uri);
                    StartActivity(intent);
                })
                .Show();
            Settings.LastCovidSurveyPrompt = DateTime.Today;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Signed out, the call would only get 401 and the expired-sign-in dialog, as the
            // prompts above check LoggedIn too.
            if (!Settings.LoggedIn) return;

            // This continuation is scheduled on the UI thread's context, as both branches change
            // views.
            IEPStatusManager.Instance.AssignedStudents().ContinueWith(x =>
            {
                // The tile shows when any student has an IEPStatus other than "2", and the label
                // counts only status "1". Example: statuses 1, 1 and 3 show "2 Assigned Cases";
                // only 3s show " Assigned Cases" with no number; all 2s or a null list hide the
                // tile.
                var students = x.Result;
                if(students?.Any(s => s.IEPStatus != "2" ) == true)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        int assignedCases = x.Result.Where(s => s.IEPStatus == "1").Count();
                        var assignedDisplay = assignedCases > 0 ? assignedCases.ToString() : "";
                        _assignedStudentsLbl.Text = assignedDisplay + " Assigned Cases";
                        _assignedStudsCnt.Visibility = ViewStates.Visible;
                    });
                }
                else
                {
                    _assignedStudsCnt.Visibility = ViewStates.Gone;
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());


        }

    }
}
