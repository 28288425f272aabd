/*
 * Shows the dates of service on one attendance sheet and lets the user sign and submit the sheet.
 * The list has one row per date plus a final submit row. That row's button launches
 * SignatureActivity, and the signature returned in OnActivityResult is sent with the period,
 * student and service type. On success the sheet is marked submitted and the fragment pops itself.
 * On failure an error dialog or toast is shown. Tapping a date row shows a toast with visit times
 * or absence details, and the toolbar shows the student's name only while the fragment is resumed.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Microsoft.AppCenter.Crashes;
using System;
using System.Text;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace GartaVio.Screens
{
    public class AttendanceDatesFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// These three fields are set only by NewInstance and are read by the list, the toolbar and
        /// the submit call.
        /// </summary>
        AttendanceSheet _attendanceSheet;
        AttendanceDOS[] _attendanceDates;
        AttendancePeriod _period;

        ListView _listView;
        AndroidX.AppCompat.Widget.Toolbar _toolbar;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps this instance across configuration changes. The fields set by NewInstance are
            // not saved in any bundle, so this lets them survive a rotation.
            RetainInstance = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.attendance_datelist, container, false);

            _listView = view.FindViewById<ListView>(Resource.Id.attDatesList);
            _toolbar = view.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);

            // Passes an empty starting signature and a caption built from the period title and the
            // student's name. The request code is 0, and the result comes back to
            // OnActivityResult.
            System.Action signAttendance = () =>
            {
                var intent = new Intent(Activity, typeof(SignatureActivity));
                intent.PutExtra(SignatureFragment.ExtraSignature, "");
                intent.PutExtra(SignatureFragment.ExtraDisplayText, _period.Title + " Attendance sheet for " + _attendanceSheet.SFirst + " " + _attendanceSheet.SLast);
                StartActivityForResult(intent, 0);
            };
            
            _listView.Adapter = new AttendanceSignAdapter(this.Activity, _attendanceDates, signAttendance);

            _listView.ItemClick += (o, e) =>
            {
                // Positions at or beyond the date count belong to the submit row, so taps there do
                // nothing.
                if(e.Position < _attendanceDates.Length)
                {
                    var att = _attendanceDates[e.Position];

                    this.Activity.RunOnUiThread(delegate
                    {
                        // Visits show the date and time range, e.g. the date followed by " -
                        // 9:00-10:00" for start 9:00 and end 10:00. Absences list the absentee,
                        // reason and signee on separate lines.
                        string message = att.Visit ? att.DOS + " - " + att.StartTime + "-" + att.EndTime : att.DOS + "\r\nAbsentee:" + att.Absentee + "\r\nReason:" + att.AbsenceReason + "\r\nAs per:" + att.Signee;
                        Toast.MakeText(this.Activity, message, ToastLength.Short).Show();
                    });
                }
            };

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // The title is set on resume and cleared on pause so it does not linger on other
            // screens.
            _toolbar.Title = _attendanceSheet.SFirst + " " + _attendanceSheet.SLast;
        }

        public override void OnPause()
        {
            base.OnPause();
            _toolbar.Title = "";
        }

        public override async void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled or failed signature does nothing.
            if (resultCode != (int)Result.Ok)
            {
                return;
            }
            try
            {
                // The signature extra returned by SignatureActivity is sent along with the period,
                // student and service type. The result pairs a success flag with a message that is
                // shown on failure.
                var signature = data.GetStringExtra(SignatureFragment.ExtraSignature);
                var result = await AttendanceSheet.SignAttendanceSheet(_period.PeriodID, _attendanceSheet.StdID, _attendanceSheet.ServiceType, signature);
                if (result.Item1)
                {
                    // Marks the sheet object this fragment was given as submitted before popping
                    // back.
                    _attendanceSheet.Submitted = true;
                    ((MainActivity)this.Activity).PopFragment();
                }
                else
                {
                    this.Activity.RunOnUiThread(delegate
                    {
                        new AlertDialog.Builder(Activity).SetTitle("Error").SetMessage(result.Item2).Show();
                    });
                }
            }
            catch (Exception ex)
            {
                // Connection exceptions get an online-required message. Any other error gets a
                // generic toast.
                if (GalbeliaService.IsConnectionException(ex))
                {
                    this.Activity.RunOnUiThread(delegate
                    {
                        Toast.MakeText(Activity, "You must be online to use this feature", ToastLength.Long).Show();
                    });
                    return;
                }
                this.Activity.RunOnUiThread(delegate
                {
                    Toast.MakeText(Activity, "Sorry something went wrong", ToastLength.Short).Show();
                });
            }
        }

        /// <summary>
        /// Fields are set directly rather than through arguments, which is why RetainInstance is
        /// set in OnCreate.
        /// </summary>
        public static AttendanceDatesFragment NewInstance(AttendanceSheet attendanceSheet, AttendanceDOS[] dates, AttendancePeriod period)
        {
            return new AttendanceDatesFragment { _period = period, _attendanceSheet = attendanceSheet, _attendanceDates = dates };
        }

        /// <summary>
        /// Adapter with two row types: a date cell for each entry and one sign cell after them.
        /// </summary>
        private class AttendanceSignAdapter : BaseAdapter<AttendanceDOS>
        {
            readonly Activity _context;
            readonly System.Action signAction;

            public AttendanceSignAdapter(Activity context, AttendanceDOS[] dates, System.Action signAttendance) : base()
            {
                _context = context;
                Items = dates;
                this.signAction = signAttendance;
            }

            const int DateCell = 0;
            const int SignCell = 1;

            AttendanceDOS[] Items { get; set; }

            public override long GetItemId(int position)
            {
                return position;
            }
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                View view;
                // The row type is decided by position, so only date rows reach this branch and
                // Items[position] stays in range.
                if (GetItemViewType(position) == DateCell)
                {
                    var item = Items[position];
                    view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.attendance_datecell, null);
                    // A holder with the two text views is attached only to freshly inflated views.
                    // Recycled views reuse the holder already in their tag.
                    if (convertView == null)
                    {
                        var cell = new AttendanceCellHolder();
                        cell.DOS = view.FindViewById<TextView>(Resource.Id.title);
                        cell.Visit = view.FindViewById<TextView>(Resource.Id.txtVisit);
                        view.Tag = cell;
                    }
                    var holder = view.Tag as AttendanceCellHolder;
                    // A view without the holder tag is returned as it is, without binding.
                    if (holder == null)
                    {
                        return view;
                    }
                    holder.DOS.Text = item.DOS;
                    holder.Visit.Text = item.Visit ? "Visit" : "Absence";
                }
                else
                {
                    view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.attendance_signcell, null);

                    var btn = view.FindViewById<Button>(Resource.Id.btnAttSign);
                    var title = _context.GetString(Resource.String.sign_attendance);
                    view.FindViewById<TextView>(Resource.Id.title).Text = title;
                    btn.Text = "Submit Attendance Sheet";
                    // The click handler is attached only on first inflation, so a recycled sign
                    // row keeps a single handler instead of gaining another on each bind.
                    if (convertView == null)
                    {
                        btn.Click += (object sender, EventArgs args) => {
                            this.signAction();
                        };
                    }
                }

                // Return the view
                return view;
            }
            /// <summary>
            /// Two view types make the list recycle date rows and sign rows separately, so
            /// convertView always matches the layout its branch expects.
            /// </summary>
            public override int ViewTypeCount { get { return 2; } }
            public override int GetItemViewType(int position)
            {
                // For example, with 3 dates, positions 0 to 2 are date cells and position 3 is the
                // sign cell.
                if (position >= Items.Length) {
                    return SignCell;
                } else
                {
                    return DateCell;
                }
            }
            public override int Count
            {
                
                // One extra row is counted for the submit cell.
                get { return Items.Length + 1; }
            }
            public override AttendanceDOS this[int position]
            {
                get { return Items[position]; }
            }

            class AttendanceCellHolder : Java.Lang.Object
            {
                public TextView DOS { get; set; }
                public TextView Visit { get; set; }
            }
        }
    }
}
