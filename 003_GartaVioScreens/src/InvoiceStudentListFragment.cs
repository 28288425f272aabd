/*
 * Shows the students to invoice for the month held in InvoiceManager.Instance, with the billing
 * dates, and lets the user reprocess, finalize one or all students, or open a student's sessions
 * and error lists. OnResume checks the manager's Reprocess and RefreshStudentRow flags to decide
 * whether to rerun processing, refetch students or just rebuild the list. Finalizing goes through
 * the shared finalizeList and finalizeErrors fields: the toolbar buttons queue every student, a
 * row queues one through the delegate handed to the adapter, and FinalizeStudents confirms,
 * finalizes each student without errors and then reprocesses. The nested adapter binds rows
 * through a view holder and keeps one finalize handler per position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;
using BelneLin.BL;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using AndroidHUD;
using AndHUD = AndroidHUD.AndHUD;
using Android.Graphics;
using Fragment = AndroidX.Fragment.App.Fragment;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace GartaVio.Screens
{
    /// <summary>
    /// All list data is read from InvoiceManager.Instance, so the view and adapter can be rebuilt
    /// at any time; RetainInstance keeps this fragment object, and with it the finalize lists and
    /// running flag, when the activity is recreated.
    /// </summary>
    public class InvoiceStudentListFragment: Fragment
    {
        private ListView _mListView;
        /// <summary>
        /// Lets the nested adapter call back into FinalizeStud without a reference to the fragment;
        /// the returned bool only reports that the confirmation dialog was handled, not whether
        /// finalizing succeeded.
        /// </summary>
        private delegate Task<bool> FinalizeStudDelegate(InvoiceStudent stud);
        private FinalizeStudDelegate delFinalizeStud;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            RetainInstance = true;

            var view = inflater.Inflate(Resource.Layout.InvoiceStudentListView, container, false);
            view.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(resource: Resource.Id.mInvoicingTitle).Title = "Invoicing for " + InvoiceManager.Instance.InvoicingMonth.ToString("MMMM yyyy");
            _mListView = view.FindViewById<ListView>(Resource.Id.mStudListView);

            // Kept in a field because RefreshOtherErrorsDisplay updates its text and visibility on
            // every resume and after every reprocess.
            mOtherErrorsButton = view.FindViewById<Button>(resource: Resource.Id.mOtherErrorsButton);
            mOtherErrorsButton.Click += (sender, args) =>
            {
                //other errors view
                ((MainActivity)Activity).PushFragment(new InvoiceSignSheetErrorListFragment(), true);
            };

            var reprocessButton = view.FindViewById<Button>(resource: Resource.Id.mReprocess);
            // Exceptions from Reprocess are caught here because this async lambda is an event
            // handler; the HUD is dismissed since Reprocess shows it first and only dismisses it
            // after every fetch has completed.
            reprocessButton.Click += async (sender, args) =>
            {
                try
                {
                    await Reprocess();
                }
                catch (Exception)
                {
                    AndHUD.Shared.Dismiss(Activity);
                    Toast.MakeText(Activity, "Sorry something went wrong.", ToastLength.Short).Show();
                }
            };

            var finalizeButton = view.FindViewById<Button>(resource: Resource.Id.mFinalize);
            var submitAllButton = view.FindViewById<Button>(resource: Resource.Id.mSubmitAll);
            // Shared by the Finalize and Submit All buttons, so both queue every student currently
            // in the manager's list; FinalizeStudents then skips those with session or PW errors
            // and names them in its result dialog.
            EventHandler finalizeHandler = async (sender, args) =>
            {
                // The lists are shared with FinalizeStud and still hold the previous run's
                // students and errors, so they are emptied before refilling.
                finalizeList.Clear();
                finalizeErrors.Clear();
                finalizeList.AddRange(InvoiceManager.Instance.InvoiceStudents);

                await FinalizeStudents();
            };
            finalizeButton.Click += finalizeHandler;
            submitAllButton.Click += finalizeHandler;

            // Set once here and passed to each new adapter by LoadData; OnResume runs after
            // OnCreateView, so the delegate is assigned before any adapter is built.
            delFinalizeStud = FinalizeStud;

            // The four billing dates are shown exactly as the manager's strings, with no
            // formatting here.
            view.FindViewById<TextView>(Resource.Id.mDueDate).Text = InvoiceManager.Instance.BillingDate.DueDate;
            view.FindViewById<TextView>(Resource.Id.mEndSessions).Text = InvoiceManager.Instance.BillingDate.CertifyDate;
            view.FindViewById<TextView>(Resource.Id.mEndForValidate).Text = InvoiceManager.Instance.BillingDate.FinalizeDate;
            view.FindViewById<TextView>(Resource.Id.mPaymentDate).Text = InvoiceManager.Instance.BillingDate.PaymentDate;

            return view;
        }


        /// <summary>
        /// Three exclusive paths, checked in order: a pending reprocess, then a pending student
        /// refresh, otherwise a plain rebuild of the list; the first two return early and load the
        /// list themselves once their fetches finish.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            //Refresh OtherErrorsButton
            RefreshOtherErrorsDisplay();

            // check if we need to do a reprocess
            if (InvoiceManager.Instance.Reprocess)
            {
                // Task.Run returns at once, so OnResume does not wait; Reprocess posts its own UI
                // updates through RunOnUiThread.
                Task.Run(async () =>
                {
                    try
                    {
                        await Reprocess();
                    }
                    catch (Exception ex)
                    {
                        AndHUD.Shared.Dismiss(Activity);
                        // The catch runs on a thread-pool thread from Task.Run, so the toast is
                        // posted to the UI thread.
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(Activity, "Sorry something went wrong.", ToastLength.Short)
                                .Show();
                        });
                    }
                    
                });
                return;
            }
            
            // if we need to refresh one student's data (refreshed in detailed errors list)
            if (InvoiceManager.Instance.RefreshStudentRow)
            {
                // If FetchStudents throws inside the task, the catch dismisses the HUD and the
                // flag stays set.
                Task.Run(async () =>
                {
                    try
                    {
                        AndHUD.Shared.Show(context: Activity, progress: -1, maskType: MaskType.Black);
                        await InvoiceManager.Instance.FetchStudents();
                        // Cleared only after FetchStudents succeeds, so a failed fetch is retried
                        // on the next resume.
                        InvoiceManager.Instance.RefreshStudentRow = false;
                        AndHUD.Shared.Dismiss(Activity);

                        // LoadData replaces the ListView's adapter, which has to happen on the UI
                        // thread.
                        Activity.RunOnUiThread(LoadData);
                    }
                    catch (Exception)
                    {
                        AndHUD.Shared.Dismiss(Activity);
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(Activity, "Sorry something went wrong.", ToastLength.Short)
                                .Show();
                        });
                    }
                });
                return;
            }

            LoadData();
        }

        // Set the data for adapter (again)
        private void LoadData()
        {
            // A new adapter is built each time rather than notifying the old one, so its
            // per-position handler cache and its multiple-service-types check match the current
            // student array.
            _mListView.Adapter = new InvoiceStudentAdapter(Activity, InvoiceManager.Instance.InvoiceStudents,
                delFinalizeStud);
        }

        /// <summary>
        /// Row path: replaces the shared list with this one student and reuses the whole
        /// confirmation flow; the task completes once the dialog is shown, not when finalizing
        /// ends.
        /// </summary>
        private async Task<bool> FinalizeStud(InvoiceStudent stud)
        {
            finalizeList.Clear();
            finalizeErrors.Clear();
            finalizeList.Add(stud);
            return await FinalizeStudents();
        }

        /// <summary>
        /// Shared by the toolbar handler, FinalizeStud and the dialog's Yes handler; finalizeErrors
        /// collects student names for skipped students and server messages for failed ones.
        /// </summary>
        List<InvoiceStudent> finalizeList = new List<InvoiceStudent>();
        List<string> finalizeErrors = new List<string>();
        private bool finalizeIsRunning;
        private readonly object _finalizeLock = new object();
        private Button mOtherErrorsButton;
        /// <summary>
        /// Returns true straight away, both when a run is already in progress and after showing the
        /// dialog; the actual work happens later in the Yes handler, so callers cannot learn the
        /// outcome from the result.
        /// </summary>
        private async Task<bool> FinalizeStudents()
        {
            // The lock only guards the flag check and the dialog setup. The flag itself stays set
            // until the dialog's Cancel or the end of the Yes handler clears it, so a second tap
            // while finalizing is ignored; the dialog cannot be dismissed any other way.
            lock (_finalizeLock)
            {
                if (finalizeIsRunning) return true;
                finalizeIsRunning = true;
                new AlertDialog.Builder(Activity)
                    .SetCancelable(false)
                    .SetTitle("Finalize?")
                    .SetMessage(
                        "Are you sure you want to finalize? Once you finalize you can no longer add sessions for this student/month.")
                    .SetNegativeButton("Cancel", (sender, args) =>
                    {
                        finalizeIsRunning = false;
                    })
                    .SetPositiveButton("Yes", async (sender, args) =>
                    {
                        try
                        {
                            AndHUD.Shared.Show(context: Activity, status: "Finalizing", progress: -1,
                                maskType: MaskType.Black);
                            // Integer division: with 3 students the step is 33 and the HUD shows
                            // 33, 66 and 99; with no students the step is 100 and the loop does
                            // not run.
                            int progIncrement = finalizeList.Count > 0 ? 100 / finalizeList.Count : 100;
                            int totalProgress = progIncrement;
                            foreach (InvoiceStudent stud in finalizeList)
                            {
                                AndHUD.Shared.Show(context: Activity, status: $"Finalizing {stud.SName}",
                                    progress: totalProgress,
                                    maskType: MaskType.Black);

                                // Students with session or PW errors are never sent to the server;
                                // only their name is recorded.
                                if (stud.SessErrors > 0 || stud.PWErrors > 0)
                                {
                                    finalizeErrors.Add(stud.SName);
                                }
                                else
                                {
                                    // FinalizeStudent reports failure as a message string; null or
                                    // empty means success, and any other value is added to the
                                    // errors as returned.
                                    string error = await InvoiceManager.Instance.FinalizeStudent(stud.ID, stud.ServiceType,
                                        stud.SName);

                                    if (!String.IsNullOrEmpty(error))
                                    {
                                        finalizeErrors.Add(error);
                                    }
                                }
                            
                                totalProgress += progIncrement;
                            }

                            AndHUD.Shared.Dismiss(Activity);

                            // The error dialog takes precedence, so the attendance reminder only
                            // appears when every queued student was finalized and the invoicing
                            // month is June or August.
                            if (finalizeErrors.Count > 0)
                            {
                                // Each error goes on its own line, joined with CRLF after the
                                // heading line.
                                string message =
                                    $"The following students weren't finalized due to errors:\r\n{String.Join("\r\n", finalizeErrors)}";
                                new AlertDialog.Builder(Activity)
                                    .SetTitle("Finished with errors")
                                    .SetMessage(message)
                                    .SetPositiveButton("OK", (o,eventArgs) =>
                                    {
                                    })
                                    .Show();
                            }
                            else if (InvoiceManager.Instance.InvoicingMonth.Month == 6 || InvoiceManager.Instance.InvoicingMonth.Month == 8) // MONTHS WHEN WE NEED TO SUBMIT ATTENDANCE SHEETS
                            {
                                // Show does not block, so the Reprocess call below starts while
                                // this dialog is still open and its HUD is shown over it.
                                new AlertDialog.Builder(Activity)
                                    .SetTitle("Attendance Sheets")
                                    .SetMessage("Remember to submit your attendance sheets!\r\nWould you like to do so now?")
                                    .SetPositiveButton("Yes", async (o, eventArgs) =>
                                    {
                                        // Failures while loading periods or sheets end in a toast
                                        // instead of escaping this async click handler.
                                        try
                                        {
                                            // Get periods
                                            var attendPeriods = await AttendanceSheet.GetAttendancePeriods();
                                            // First() throws on an empty period list; the catch below
                                            // shows the error.
                                            var period = attendPeriods.First();

                                            // Get sheets
                                            var attendSheets = await AttendanceSheet.GetAttendanceSheets(period.PeriodID);

                                            ((MainActivity)Activity).PushFragment(
                                                AttendanceRecordsListFragment.NewInstance(attendPeriods, attendSheets,
                                                    period),
                                                true);
                                        }
                                        catch (Exception)
                                        {
                                            Toast.MakeText(Activity, "Sorry something went wrong.", ToastLength.Short).Show();
                                        }
                                    })
                                    .SetNegativeButton("Not now", (o, eventArgs) =>
                                    {
                                    })
                                    .Show();
                            
                            }
                            // Runs whether or not some students failed, so rows show their new
                            // Finalized or Invoiced state and the error counts are refetched.
                            await Reprocess();
                        }
                        catch (Exception)
                        {
                            // A failure can leave the finalizing HUD or the Reprocess HUD showing,
                            // so it is dismissed here.
                            AndHUD.Shared.Dismiss(Activity);
                            Toast.MakeText(Activity, "Sorry something went wrong.", ToastLength.Short).Show();
                        }
                        // Cleared after reprocessing, or after a failure above, so further finalize
                        // requests are not ignored.
                        finalizeIsRunning = false;
                    })
                    .Show();
            }
            return true;
        }

        /// <summary>
        /// Reruns server processing and then refetches students, the not-servicing reasons and the
        /// sign sheet errors, in that order. If any call throws, the exception reaches the caller
        /// with the Reprocess flag still set and the HUD still showing, which is why each caller's
        /// catch dismisses the HUD. Returns true once all four succeed.
        /// </summary>
        private async Task<bool> Reprocess()
        {
            AndHUD.Shared.Show(context: Activity, progress: -1,
                maskType: MaskType.Black);

            await InvoiceManager.Instance.ProcessStudents();

            await InvoiceManager.Instance.FetchStudents();

            await InvoiceManager.Instance.FetchStudentsWithNotNotServicingReasons();

            await InvoiceManager.Instance.FetchSignSheetErrors();

            InvoiceManager.Instance.Reprocess = false;

            // This method is also reached from the thread-pool task started in OnResume, so the
            // view updates and the HUD dismissal are posted to the UI thread.
            Activity.RunOnUiThread(() =>
            {
                RefreshOtherErrorsDisplay();
                LoadData();
                AndHUD.Shared.Dismiss(Activity);
            });

            return true;
        }

        private void RefreshOtherErrorsDisplay()
        {
            // Shows the count of sign sheet errors, for example "Other Errors: 2"; with none the
            // button is made Invisible, which hides it but keeps its space in the layout.
            if (InvoiceManager.Instance.SignSheetErrs.Length > 0)
            {
                mOtherErrorsButton.Text = $"Other Errors: {InvoiceManager.Instance.SignSheetErrs.Length}";
                mOtherErrorsButton.Visibility = ViewStates.Visible;
            }
            else
            {
                mOtherErrorsButton.Visibility = ViewStates.Invisible;
            }
        }


        /// <summary>
        /// Binds the student array to rows; a row's position doubles as its item id, and all
        /// invoicing calls go through InvoiceManager.Instance.
        /// </summary>
        private class InvoiceStudentAdapter : BaseAdapter<InvoiceStudent>
        {
            private readonly Activity _context;
            private readonly FinalizeStudDelegate finalizeStudDelegate;
            private InvoiceStudent[] Students { get; set; }
            private bool multipleServiceTypes;
            private readonly EventHandler[] finalizeHandlers;

            public InvoiceStudentAdapter(Activity context, InvoiceStudent[] students,
                FinalizeStudDelegate finalizeStud)
            {
                _context = context;
                this.Students = students;
                this.finalizeStudDelegate = finalizeStud;
                // One handler slot per student, filled lazily in GetView the first time each
                // position is bound.
                finalizeHandlers = new EventHandler[students.Length];
                // True when the students have more than one distinct service type; then every name
                // gets a "(type)" suffix so rows for the same student under different service
                // types can be told apart.
                multipleServiceTypes = students.Select(x => x.ServiceType).Distinct().Count() > 1;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var item = this[position];

                // Reuses the recycled row view when the ListView supplies one and only inflates a
                // new row otherwise.
                View view = convertView ??
                            _context.LayoutInflater.Inflate(Resource.Layout.InvoiceStudentListRow, null);

                // A holder is only created for a freshly inflated row; its Sessions, Errors and PW
                // Errors handlers are attached once and read viewHolder.Position when clicked, so
                // they follow the row after it is recycled.
                if (!(view.Tag is StudentViewHolder viewHolder))
                {
                    viewHolder = new StudentViewHolder()
                    {
                        StudentsName = view.FindViewById<TextView>(Resource.Id.mStudNameLabel),
                        HoursDone = view.FindViewById<TextView>(Resource.Id.mHoursLabel),
                        FinalizeButton = view.FindViewById<Button>(Resource.Id.mFinalizeButton),
                        SessionsButton = view.FindViewById<Button>(Resource.Id.mSessionsButton),
                        ErrorsButton = view.FindViewById<Button>(Resource.Id.mErrorsButton),
                        PWErrorsButton = view.FindViewById<Button>(Resource.Id.mPWErrorsButton),
                    };

                    view.Tag = viewHolder;

                    viewHolder.SessionsButton.Click += (sender, args) => { LoadSessions(viewHolder.Position); };
                    viewHolder.ErrorsButton.Click += (sender, args) => { LoadSessions(viewHolder.Position); };
                    viewHolder.PWErrorsButton.Click += (sender, args) => { LoadPWErrors(viewHolder.Position); };
                }



                // Must be updated on every bind so those click handlers act on the student the row
                // shows now.
                viewHolder.Position = position;

                viewHolder.StudentsName.Text = item.SName + (multipleServiceTypes ? $" ({item.ServiceType})" : "");
                // The "F" format uses the culture's default decimal digits, for example 3.5 hours
                // shows as "3.50" where that default is two.
                viewHolder.HoursDone.Text = $"Hours Done: {item.HoursDone.ToString("F")}";

                viewHolder.SessionsButton.Text = $"Sessions: {item.Visits}";

                // if there have been selected sessions we can show the errors label
                if (item.SessErrors > 0)
                {
                    viewHolder.ErrorsButton.Text = $"Errors: {item.SessErrors}";
                    viewHolder.ErrorsButton.SetTextColor(Color.Red);
                    viewHolder.ErrorsButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    viewHolder.ErrorsButton.Visibility = ViewStates.Invisible;
                }

                if (item.PWErrors > 0)
                {
                    viewHolder.PWErrorsButton.Text = $"PW Errors: {item.PWErrors}";
                    viewHolder.PWErrorsButton.SetTextColor(Android.Graphics.Color.Red);
                    viewHolder.PWErrorsButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    viewHolder.PWErrorsButton.Visibility = ViewStates.Invisible;
                }

                // Invoiced rows get a disabled "Signed" button; other rows show "Submit" when
                // already finalized and "Finalize" otherwise, matching the branch the click
                // handler takes.
                if (item.Invoiced)
                {
                    viewHolder.FinalizeButton.Text = "Signed";
                    viewHolder.FinalizeButton.Enabled = false;
                }
                else
                {
                    viewHolder.FinalizeButton.Text = item.Finalized ? "Submit" : "Finalize";
                    viewHolder.FinalizeButton.Enabled = true;
                }


                // Built once per position and capturing that position's item; later binds of the
                // same position reuse it.
                if (finalizeHandlers[position] == null)
                {
                    finalizeHandlers[position] = async (sender, args) =>
                    {
                        // Finalized students go to the sign list after loading their invoice data,
                        // and RowToRefresh records which row to update; unfinalized students go
                        // through the fragment's confirmation flow.
                        if (item.Finalized)
                        {
                            try
                            {
                                AndHUD.Shared.Show(context: _context, progress: -1,
                                    maskType: MaskType.Black);

                                await InvoiceManager.Instance.GetInvoiceData(item);

                                InvoiceManager.Instance.RowToRefresh = position;

                                AndHUD.Shared.Dismiss(_context);

                                ((MainActivity)_context).PushFragment(new InvoiceSignListFragment(), true);
                            }
                            catch (Exception)
                            {
                                AndHUD.Shared.Dismiss(_context);
                                Toast.MakeText(_context, "Sorry something went wrong.", ToastLength.Short).Show();
                            }
                        }
                        else
                        {
                            await finalizeStudDelegate(item);
                        }
                    };
                }

                // Removing the handler the row view had before adding this position's keeps exactly
                // one subscription per row view, so a recycled view that moves to another position
                // no longer fires the handler of the position it showed before.
                viewHolder.FinalizeButton.Click -= viewHolder.FinalizeHandler;
                viewHolder.FinalizeHandler = finalizeHandlers[position];
                viewHolder.FinalizeButton.Click += viewHolder.FinalizeHandler;

                return view;
            }

            /// <summary>
            /// Derives from Java.Lang.Object because View.Tag stores a Java object; FinalizeHandler
            /// remembers the handler now attached so the next bind can detach it.
            /// </summary>
            private class StudentViewHolder : Java.Lang.Object
            {
                public TextView StudentsName { get; set; }
                public TextView HoursDone { get; set; }
                public Button FinalizeButton { get; set; }
                public Button SessionsButton { get; set; }
                public Button ErrorsButton { get; set; }
                public Button PWErrorsButton { get; set; }
                public int Position { get; set; }
                public EventHandler FinalizeHandler { get; set; }
            }

            /// <summary>
            /// Records the row in RowToRefresh, loads the student's sessions for the month, then
            /// finds the matching stored student by ID and service type to open its list. Errors
            /// are only reported to crash tracking with user, student and month, with no message to
            /// the user, and the finally block dismisses the HUD on every path.
            /// </summary>
            private async void LoadSessions(int position)
            {
                InvoiceStudent item = null;
                try
                {
                    item = this[position];

                    AndHUD.Shared.Show(context: _context, progress: -1, maskType: MaskType.Black);

                    InvoiceManager.Instance.RowToRefresh = position;
                    // fetch sessions of student (for this month) to set invoicemanager.sessions value
                    await InvoiceManager.Instance.FetchSessions(item.ID, item.ServiceType);

                    // get student data
                    var student = ItemStore.Instance.GetStudents().First(x => x.StdID == item.ID && x.ServiceType == item.ServiceType);

                    AndHUD.Shared.Dismiss(_context);

                    // Service types containing "RC" open the indirect services list; every other
                    // type opens the session list.
                    var fragment = item.ServiceType.Contains("RC") ? IndirectServicesListFragment.IndirectServicesListFragmentInstance(student, true) : (Fragment)SessionListFragment.NewInstance(student, null, true);

                    ((MainActivity)_context).PushFragment(fragment, true);
                }
                catch (Exception ex)
                {
                    var data = new Dictionary<string, string>
                    {
                        ["UserID"] = Settings.EmpID.ToString(),
                        ["StdID"] = item?.ID ?? "",
                        ["Month"] = InvoiceManager.Instance.InvoicingMonth.ToShortDateString(),
                        ["Action"] = "Loading sessions while invoicing"
                    };
                    Crashes.TrackError(ex, data);
                }
                finally
                {
                    AndHUD.Shared.Dismiss(_context);
                }
            }
            /// <summary>
            /// Same pattern as LoadSessions: records the row, fetches this student's PW errors into
            /// the manager and opens the PW errors list; failures are only reported to crash
            /// tracking.
            /// </summary>
            private async void LoadPWErrors(int position)
            {
                InvoiceStudent item = null;
                try
                {
                    item = this[position];

                    AndHUD.Shared.Show(context: _context, progress: -1, maskType: MaskType.Black);

                    InvoiceManager.Instance.RowToRefresh = position;
                    await InvoiceManager.Instance.FetchPWErrors(item.ID, item.ServiceType);
                    AndHUD.Shared.Dismiss(_context);

                    ((MainActivity)_context).PushFragment(new InvoicePWErrorsListFragment(), true);
                }
                catch (Exception ex)
                {
                    var data = new Dictionary<string, string>
                    {
                        ["UserID"] = Settings.EmpID.ToString(),
                        ["StdID"] = item?.ID ?? "",
                        ["Month"] = InvoiceManager.Instance.InvoicingMonth.ToShortDateString(),
                        ["Action"] = "Loading sessions while invoicing"
                    };
                    Crashes.TrackError(ex, data);
                }
                finally
                {
                    AndHUD.Shared.Dismiss(_context);
                }
            }

            /// <summary>
            /// The ListView asks for rows 0 to Count - 1, read through the indexer below, so the
            /// array length bounds every position used in GetView and in the cached handlers.
            /// </summary>
            public override int Count
            {
                get { return Students.Length; }
            }

            public override InvoiceStudent this[int position] => Students[position];
        }
    }
}
