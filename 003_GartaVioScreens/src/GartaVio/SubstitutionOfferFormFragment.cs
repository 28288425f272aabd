/*
 * Offers one of a student's absences for substitution. The user either picks an existing absence
 * from a spinner loaded from the sessions manager, or enters a new date together with a duration,
 * an absentee and a reason; choosing one path clears the other. On save, Validate checks that one
 * path was filled and that the duration is positive. SendNotification then, for a new date, first
 * saves an unrendered session, and sends a substitute offer for the session's RecNum through
 * GalbeliaService. On success it marks the session OfferedForSub and pops the fragment. stud must
 * be set through NewInstance before the view is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using AndroidHUD;
using AndroidX.Fragment.App;
using Android.Widget;
using AndroidX.AppCompat.App;
using Android.Content;
using AndroidX.AppCompat.Widget;
using Android.OS;
using Android.Views;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using GartaVio.Views;
using Android.App;
using BelneLin.BL.Contracts;
using System.Net.Sockets;
using System.Net;
using Fragment = AndroidX.Fragment.App.Fragment;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace GartaVio.Screens
{
    public class SubstitutionOfferFormFragment : Fragment
    {
        /// <summary>
        /// Absentee choices; the empty first entry means none chosen, and the others are used as
        /// keys into ItemStore's absence reason lookup.
        /// </summary>
        readonly string[] _absentees = new string[] { "", "No School", "Provider", "Student" };
        Student stud;
        /// <summary>
        /// Date picked for a new absence; MinValue means no date has been picked.
        /// </summary>
        DateTime dos = DateTime.MinValue;
        DateTime makeupDate;
        PickerOption selectedReason;
        TextView lblDOS, lblMakeupDate;
        NumberStepper stpDuration;
        ToggleButton tglProvidingSub;
        Spinner spinnerAbsenceDate;
        Spinner _mAbsenteeSpinner, _mAbsentReasonSpinner;
        LinearLayout subNameCell, durationCell, absenteeCell, absenceReasonCell;
        List<string> _absenceReasons;
        /// <summary>
        /// Existing absence chosen in the spinner, or the newly saved session after a successful
        /// save; null means a new date is expected.
        /// </summary>
        StdSession absenceSession;
        /// <summary>
        /// Backing array for the absence spinner; index 0 is a placeholder with DOS MinValue so
        /// positions match spinner rows.
        /// </summary>
        StdSession[] _absenceSessions;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Keeps this fragment instance, and with it the form fields, across configuration
            // changes.
            RetainInstance = true;
            var view = inflater.Inflate(Resource.Layout.fragment_substitution_offer_form, container, false);
            var toolbar = view.FindViewById<Toolbar>(Resource.Id.swtoolbar);
            toolbar.InflateMenu(Resource.Menu.save_menu);
            toolbar.MenuItemClick += async (object s, Toolbar.MenuItemClickEventArgs e) =>
            {
                if (e.Item.ItemId == Resource.Id.menu_save)
                {
                    // Validate returns all messages joined by newlines, or an empty string when
                    // the form can be sent.
                    string validateResult = Validate();
                    if (!string.IsNullOrEmpty(validateResult))
                    {
                        var dlgBuilder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);
                        dlgBuilder.SetTitle("Error").SetMessage(validateResult).SetCancelable(true).Show();
                    }
                    else
                    {
                        await SendNotification();
                    }
                }
            };
            subNameCell = view.FindViewById<LinearLayout>(Resource.Id.swSubNameCell);
            absenteeCell = view.FindViewById<LinearLayout>(Resource.Id.swAbsenteeCell);
            absenceReasonCell = view.FindViewById<LinearLayout>(Resource.Id.abSenceReasonCell);
            durationCell = view.FindViewById<LinearLayout>(Resource.Id.swDurationCell);
            lblDOS = view.FindViewById<TextView>(Resource.Id.na_date_of_shift);
            lblMakeupDate = view.FindViewById<TextView>(Resource.Id.na_makeup_date);
            spinnerAbsenceDate = view.FindViewById<Spinner>(Resource.Id.sw_reason_spinner);
            _mAbsenteeSpinner = view.FindViewById<Spinner>(Resource.Id.swab_reason_spinner);
            _mAbsentReasonSpinner = view.FindViewById<Spinner>(Resource.Id.swabsR_reason_spinner);
            stpDuration = view.FindViewById<NumberStepper>(Resource.Id.swtimeStepper);
            var lblStudentInfo = view.FindViewById<TextView>(Resource.Id.sw_lblSchoolNameAndCode);
            lblStudentInfo.Text = stud.SName;
            // The duration starts at the student's ServiceMinutes.
            stpDuration.NumberValue = stud.ServiceMinutes.ToString();
            lblDOS.Click += (sender, args) =>
            {
                var evntHandler = new EventHandler<DatePickerDialog.DateSetEventArgs>((object s, DatePickerDialog.DateSetEventArgs e) =>
                {
                    // Picking a date switches to the new-absence path: it drops any chosen
                    // existing absence, resets that spinner to its placeholder and shows the
                    // new-absence fields.
                    lblDOS.Text = e.Date.ToShortDateString();
                    dos = e.Date;
                    absenceSession = null;
                    spinnerAbsenceDate.SetSelection(0);
                    durationCell.Visibility = ViewStates.Visible;
                    absenteeCell.Visibility = ViewStates.Visible;
                    absenceReasonCell.Visibility = ViewStates.Visible;
                });
                // DatePickerDialog expects a zero-based month, hence Month - 1; the initial day is
                // taken from tomorrow's date.
                var datePickerDlg = new DatePickerDialog(Activity, evntHandler, DateTime.Today.Year, DateTime.Today.Month - 1, DateTime.Today.AddDays(1).Day);
                datePickerDlg.Show();
            };
            
            // Absences open for makeup are looked up with a query session built from today's date
            // and the student's ID, service type and employee.
            var absenceList = ItemStore.Instance.SessionsManager.GetAbsencesForMakeup(new StdSession { DOS = DateTime.Today, StdID = stud.StdID, ServiceType = stud.ServiceType, EmpID = stud.EmpID });
            _absenceSessions = absenceList.Prepend(new StdSession { DOS = DateTime.MinValue }).ToArray();
            // Each row shows the short date followed by the missed minutes, for example "(30
            // minutes)" when MissedTime is 30; the placeholder comes first, as in
            // _absenceSessions, so that positions stay aligned.
            var absenceArr = absenceList.Select(x => x.DOS.ToShortDateString()  + " (" + x.MissedTime + " minutes)").Prepend("Select absence");
            spinnerAbsenceDate.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerDropDownItem, absenceArr.ToArray());
            spinnerAbsenceDate.ItemSelected += (sender, e) =>
            {
                var curSession = _absenceSessions[e.Position];
                // Only a real absence (DOS after MinValue) switches to the existing-absence path,
                // which clears the picked date and hides the new-absence fields; the placeholder
                // only clears the selection.
                if(curSession.DOS > DateTime.MinValue)
                {
                    absenceSession = curSession;
                    lblDOS.Text = "Select Date";
                    dos = DateTime.MinValue;
                    durationCell.Visibility = ViewStates.Invisible;
                    absenteeCell.Visibility = ViewStates.Invisible;
                    absenceReasonCell.Visibility = ViewStates.Invisible;
                }
                else
                {
                    absenceSession = null;
                }
            };

            _mAbsenteeSpinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerDropDownItem, _absentees);
            _mAbsenteeSpinner.ItemSelected += mAbsenteeSpinner_ItemSelected;
            // The reason list holds a single empty entry until an absentee is picked.
            _absenceReasons = new List<string> { "" };
            _mAbsentReasonSpinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerDropDownItem, _absenceReasons);
            // The new-absence fields stay hidden until a date is picked.
            durationCell.Visibility = ViewStates.Invisible;
            absenteeCell.Visibility = ViewStates.Invisible;
            absenceReasonCell.Visibility = ViewStates.Invisible;
            return view;
        }

        private void mAbsenteeSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var selItem = e.Parent.GetItemAtPosition(e.Position).ToString();
            // An empty absentee entry leaves the reason list as it is.
            if (string.IsNullOrEmpty(selItem)) return;
            _absenceReasons.Clear();
            // The list is refilled from the lookup keyed by the absentee text, and a new adapter
            // is set so the spinner shows the new entries.
            _absenceReasons.AddRange(ItemStore.Instance.GetAbsenceReasons()[selItem]);
            _mAbsentReasonSpinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerDropDownItem, _absenceReasons);

        }

        string Validate()
        {
            StringBuilder errorMsg = new StringBuilder();
            // Passes when either a new date or an existing absence is set.
            if (dos == DateTime.MinValue && absenceSession == null)
            {
                errorMsg.AppendLine("Select date of absence or an existing absence");
            }
            // Duration must be a positive whole number; "0" fails and "30" passes.
            if (string.IsNullOrEmpty(stpDuration.NumberValue) || Convert.ToInt32(stpDuration.NumberValue) <= 0)
            {
                errorMsg.AppendLine("Enter number of minutes");
            }
            return errorMsg.ToString();
        }
        async Task<bool> SendNotification()
        {
            try
            {
                AndHUD.Shared.Show(Activity, "Saving...", -1, MaskType.Clear);
                // With no existing absence, a new session is saved first so the offer has a RecNum
                // to refer to.
                if (absenceSession == null)
                {
                    // The reason is read only when an absentee was chosen; otherwise both values
                    // are sent empty.
                    string absenceReason = "", whoWasAbsent = _mAbsenteeSpinner.SelectedItem.ToString();
                    if (!string.IsNullOrEmpty(whoWasAbsent))
                    {
                        absenceReason = _mAbsentReasonSpinner.SelectedItem.ToString();
                    }
                    // ServiceRendered "N" marks the session as not rendered; MissedTime carries
                    // the stepper's minutes and EmpID comes from the app settings.
                    var newSession = new StdSession { DOS = dos, strDOS = dos.ToShortDateString(), StudentName = stud.SName, EmpID = BelneLin.Helpers.Settings.EmpID.ToString(), MissedTime = stpDuration.NumberValue, StdID = stud.StdID, SiteID = stud.SiteID, ServiceType = stud.ServiceType, ServiceRendered = "N", AbsenceReason = absenceReason, WhoWasAbsent = whoWasAbsent };
                    var sessResult = await InvoiceManager.Instance.SessionsManager.SaveSession(newSession, confirm: false, process: true);
                    // SaveSession returns a pair whose first item is "Success" when it worked;
                    // otherwise the second item is shown as the error text.
                    if (sessResult.Item1 == "Success")
                    {
                        // Keeping the new session in absenceSession means a later retry after a
                        // failed offer reuses it and does not save it again.
                        absenceSession = newSession;
                        ItemStore.Instance.SessionsManager.SaveModels(new StdSession[] { absenceSession });
                    }
                    else
                    {
                        AndHUD.Shared.Dismiss();
                        Activity.RunOnUiThread(() =>
                        {
                            new AlertDialog.Builder(Activity).SetCancelable(true).SetTitle("Error").SetMessage(sessResult.Item2).
                                SetPositiveButton("OK", (sender, args) =>
                                {})
                                .Show();
                        });
                        return false;
                    }
                }
                
                // The offer payload carries only the session's RecNum, as SessionID.
                var target = new { SessionID = absenceSession.RecNum };
                bool result = await GalbeliaService.Instance.SendSubstituteOffer(target);
                AndHUD.Shared.Dismiss();
                if (result)
                {
                    // The local model is marked OfferedForSub and stored before the fragment is
                    // popped.
                    absenceSession.OfferedForSub = true;
                    ItemStore.Instance.SessionsManager.SaveModels(new StdSession[] { absenceSession });
                    ((MainActivity)Activity).PopFragment(null);
                    Activity.RunOnUiThread(() =>
                    {
                        Toast.MakeText(Activity, "Galbelia has been notified", ToastLength.Short).Show();
                    });
                    return true;
                }
                else
                {
                    Activity.RunOnUiThread(() =>
                    {
                        new AlertDialog.Builder(Activity).SetCancelable(true).SetTitle("Error").SetMessage("Sorry something went wrong").
                            SetPositiveButton("OK", (sender, args) =>
                            { }).Show();
                    });
                    return false;
                }
            }
            catch (Exception ex)
            {
                // A socket error with an unreachable network, or a web error from a failed
                // connection, failed name resolution or a timeout, shows an offline message; any
                // other exception shows its own message.
                bool isNetworkError = false;
                if (ex is SocketException)
                    isNetworkError = (ex as SocketException).SocketErrorCode == SocketError.NetworkUnreachable;
                else if (ex is WebException)
                {
                    var webEx = ex as WebException;
                    isNetworkError = webEx.Status == WebExceptionStatus.ConnectFailure || webEx.Status == WebExceptionStatus.NameResolutionFailure || webEx.Status == WebExceptionStatus.Timeout;
                }
                string errorMsg = isNetworkError ? "You must be online to use this feature" : ex.Message;
                Activity.RunOnUiThread(() =>
                {
                    new AlertDialog.Builder(Activity).SetCancelable(true).SetTitle("Error").SetMessage(errorMsg).
                        SetPositiveButton("OK", (sender, args) =>
                        { }).Show();
                });
            }
            // Reached only through the catch block, since every other path returns earlier after
            // dismissing the HUD itself.
            AndHUD.Shared.Dismiss();
            return false;
        }

        /// <summary>
        /// Sets stud, which OnCreateView reads for the name, the default duration and the absence
        /// lookup.
        /// </summary>
        public static SubstitutionOfferFormFragment NewInstance(Student stud)
        {
            return new SubstitutionOfferFormFragment() { stud = stud };
        }
    }
}
