/*
 * Shows the attendance sheets for one attendance period in a list, with a spinner to switch
 * periods and row taps that open the dates of service for a sheet. NewInstance sets the periods,
 * sheets and selected period before any view exists. OnCreateView builds the spinner and list from
 * those fields and attaches the handlers. Choosing another period fetches its sheets, replaces
 * _attendanceRecords and _selectedPeriod, and rebuilds the adapter through LoadData. A row tap
 * fetches that student's dates and pushes AttendanceDatesFragment; failures show a toast, or
 * during view creation an error dialog plus an App Center report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidHUD;
using Android.App;
using Android.Content;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Exception = System.Exception;
using Fragment = AndroidX.Fragment.App.Fragment;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace GartaVio.Screens
{
    public class AttendanceRecordsListFragment : Fragment
    {
        private Spinner _semestersSpinner;
        /// <summary>
        /// Spinner positions map one-to-one onto this array, because the spinner's titles are
        /// projected from it in the same order.
        /// </summary>
        private AttendancePeriod[] _attendancePeriods;
        /// <summary>
        /// List positions index into this array, so it must be the same array the current adapter
        /// was built from.
        /// </summary>
        private AttendanceSheet[] _attendanceRecords;
        private ListView _listView;
        /// <summary>
        /// Period that the shown sheets belong to; a row tap passes its PeriodID when fetching
        /// dates.
        /// </summary>
        private AttendancePeriod _selectedPeriod;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            try
            {
                var view = inflater.Inflate(Resource.Layout.AttendanceList, container, false);

                _semestersSpinner = view.FindViewById<Spinner>(Resource.Id.spinner);
                _listView = view.FindViewById<ListView>(Resource.Id.lstViewAttendance);

                // A null periods array gives an empty spinner here instead of throwing.
                var periods = _attendancePeriods?.Select(x=>x.Title).ToArray() ?? new string[0];
                var adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerDropDownItem, periods);
                _semestersSpinner.Adapter = adapter;

                // Period switching is only wired up when there is more than one period; with a
                // single period the spinner is just disabled.
                if (_attendancePeriods.Length > 1)
                {
                    // Android also raises ItemSelected for the spinner's initial selection, so
                    // this can fetch position 0's sheets once the spinner is laid out.
                    _semestersSpinner.ItemSelected += async delegate(object s, AdapterView.ItemSelectedEventArgs e)
                    {
                        // For example, position 2 is the third title in the spinner and so the
                        // third period in _attendancePeriods.
                        var period = _attendancePeriods[e.Position];
                        try
                        {
                            // LoadData only runs after this await, so the list keeps showing the
                            // previous period's sheets, with their period, until the fetch returns.
                            _attendanceRecords = await AttendanceSheet.GetAttendanceSheets(period.PeriodID);
                            // The period is set only after the fetch succeeds, so on failure the
                            // records and the period both keep their earlier values and stay
                            // consistent.
                            _selectedPeriod = period;

                            LoadData();
                        }
                        catch (Exception ex)
                        {
                            // Connection failures get a longer message telling the user to go
                            // online; every other failure gets a short generic one.
                            if (GalbeliaService.IsConnectionException(ex))
                            {
                                Activity.RunOnUiThread(() => {Toast.MakeText(Activity, "You must be online to use this feature", ToastLength.Long).Show(); });
                            }
                            else
                            {
                                Activity.RunOnUiThread(() => { Toast.MakeText(Activity, "Sorry something went wrong", ToastLength.Short).Show(); });
                            }
                        }
                    };
                }
                else
                {
                    _semestersSpinner.Enabled = false;
                }

                _listView.ItemClick += async delegate(object s, AdapterView.ItemClickEventArgs e)
                {
                    try
                    {
                        // The progress HUD covers the fetch and is dismissed on both the success
                        // path and the failure path.
                        AndHUD.Shared.Show(Activity, null);

                        // Rows for submitted sheets are disabled by the adapter's IsEnabled, so
                        // taps only arrive here for unsubmitted sheets.
                        var item = _attendanceRecords[e.Position];
                        var datesOfService = await AttendanceDOS.GetAttendanceDates(_selectedPeriod.PeriodID, item.StdID, item.ServiceType);
                        var attendanceDatesFragment = AttendanceDatesFragment.NewInstance(item, datesOfService, _selectedPeriod);

                        // The HUD is dismissed before the push so it does not stay over the next
                        // screen.
                        AndHUD.Shared.Dismiss();

                        ((MainActivity) Activity).PushFragment(attendanceDatesFragment);
                    }
                    catch (Exception ex)
                    {
                        AndHUD.Shared.Dismiss();

                        if (GalbeliaService.IsConnectionException(ex))
                        {
                            Activity.RunOnUiThread(() => {Toast.MakeText(Activity, "You must be online to use this feature", ToastLength.Long).Show(); });
                        }
                        else
                        {
                            Activity.RunOnUiThread(() => { Toast.MakeText(Activity, "Sorry something went wrong", ToastLength.Short).Show(); });
                        }
                    }
                };

                // Binds the sheets passed to NewInstance for the first display.
                LoadData();
                return view;
            }
            catch (Exception ex)
            {
                var errMsg = new AlertDialog.Builder(Activity);
                errMsg.SetTitle("Error")
                    .SetMessage("Sorry something went wrong")
                    .SetPositiveButton("OK", delegate
                    {
                        // Pressing OK disposes the builder and pops this fragment, which leaves
                        // the broken screen.
                        errMsg.Dispose();
                        ((MainActivity) Activity).PopFragment();
                    })
                    .SetCancelable(true)
                    .Show();

				// The employee ID and the action name go along with the error report.
				var properties = new Dictionary<string, string>
				{
					{ "UserID", Settings.EmpID.ToString () },
					{ "Action", "Loading Attendance records" }
				};

				Crashes.TrackError(ex, properties);

                // Returns a fresh, empty copy of the layout so the host still gets a view; no
                // adapters or handlers are attached to it.
                return inflater.Inflate(Resource.Layout.AttendanceList, container, false);
            }
        }

        /// <summary>
        /// A new adapter is built from whatever _attendanceRecords holds now; assigning it makes
        /// the list redraw.
        /// </summary>
        private void LoadData()
        {
            _listView.Adapter = new AttendanceSheetAdapter(Activity, _attendanceRecords);
        }

        public override void OnResume()
        {
            base.OnResume();
            // When this screen is returned to, the list is rebuilt from the sheets held in memory;
            // nothing is fetched again.
            LoadData();
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// The state is assigned straight to fields, which OnCreateView later reads, rather than
        /// passed through an arguments bundle.
        /// </summary>
        public static AttendanceRecordsListFragment NewInstance(AttendancePeriod[] attendancePeriods, AttendanceSheet[] attendanceRecords, AttendancePeriod period)
        {
            return new AttendanceRecordsListFragment
                    {
                        _attendancePeriods = attendancePeriods,
                        _attendanceRecords = attendanceRecords,
                        _selectedPeriod = period
                    };
        }

        private class AttendanceSheetAdapter : BaseAdapter<AttendanceSheet>
        {
            public AttendanceSheet[] Items { get; set; }
            private readonly Activity _context;

            public AttendanceSheetAdapter(Activity context, AttendanceSheet[] items)
            {
                Items = items;
                _context = context;
            }

            public override AttendanceSheet this[int position] => Items[position];

            public override int Count => Items.Length;

            /// <summary>
            /// Row IDs are just positions, so they are not stable across different sheet arrays.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Uses the view-holder pattern, so recycled rows skip the FindViewById lookups.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var item = Items[position];
                AttendanceSheetHolder holder;
                var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.AttendanceListItem, null);
                if (convertView == null)
                {
                    holder = new AttendanceSheetHolder
                    {
                        Name = view.FindViewById<TextView>(Resource.Id.lblName),
                        ServiceType = view.FindViewById<TextView>(Resource.Id.lblService),
                        LastDOS = view.FindViewById<TextView>(Resource.Id.lblLastDOS),
                        Submitted = view.FindViewById<ImageView>(Resource.Id.imgCc)
                    };
                    // The holder is stored in the view's Tag so a recycled convertView can hand
                    // back its looked-up child views.
                    view.Tag = holder;
                }
                else
                {
                    holder = convertView.Tag as AttendanceSheetHolder;
                }

                holder.Name.Text = item.SFirst + " " + item.SLast;
                holder.ServiceType.Text = item.ServiceType;
                // There is no space after the colon, so a LastDOS of 03/14 shows as "Last
                // DOS:03/14".
                holder.LastDOS.Text = "Last DOS:" + item.LastDOS;
                // Invisible, unlike Gone, keeps the icon's space, so rows line up whether or not
                // the sheet is submitted.
                holder.Submitted.Visibility = item.Submitted ? ViewStates.Visible : ViewStates.Invisible;

                return view;
            }

            public override bool IsEnabled(int position)
            {
                var item = this[position];
                // Submitted sheets are shown but disabled, so they cannot be clicked.
                return !item.Submitted;
            }

            /// <summary>
            /// Derives from Java.Lang.Object because View.Tag only holds Java objects.
            /// </summary>
            private class AttendanceSheetHolder : Java.Lang.Object
            {
                public TextView Name { get; set; }
                public TextView ServiceType { get; set; }
                public TextView LastDOS { get; set; }
                public ImageView Submitted { get; set; }
            }
        }
    }
}
