/*
 * Shows one assigned student's details and lets the user accept, reject or snooze the case, then
 * sends that choice to the server. NewInstance stores the student, and OnCreateView fills the
 * fields from it and wires every button. Choosing Reject or Snooze shows the reason spinner and
 * comments, and Snooze also needs a projected start date from a date picker. Save runs validate,
 * checks the connection and calls the matching IEPStatusManager method. On a "Success" reply it
 * writes the new status code into the student and its stored copy, then pops back. Errors show a
 * toast or dialog, and loading errors are also reported to App Center Crashes.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace GartaVio.Screens
{
    public class AssignedStudentDetailsFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Set only by NewInstance. OnCreateView reads it to fill the screen and Save sends its
        /// IepID, so the fragment must be created through NewInstance.
        /// </summary>
        AssignedStudent _student;

        LinearLayout _mHeaderLayout;
        LinearLayout _mContentLayout;
        LinearLayout _reasonContainer;
        RadioGroup _rdoIEPStatus;
        RadioButton _btnAccept;
        RadioButton _btnReject;
        RadioButton _btnSnooze;
        Spinner _spinnerRejectReason;
        EditText _txtComments;
        Button _btnStart;
        Button _btnSave;

        /// <summary>
        /// Reject reasons shown in the spinner, with a placeholder at index 0. Spinner positions
        /// index straight into this array.
        /// </summary>
        RejectReason[] _rejectReasons;

        public override void  OnCreate(Bundle savedInstanceState)
        {
 	        base.OnCreate(savedInstanceState);
        }

        public override View  OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            try
            {
                // The whole setup sits in a try so that a failure while binding shows an error
                // dialog and reports the crash instead of throwing out of the lifecycle call.
                var view = inflater.Inflate(Resource.Layout.assstdetails, container, false);
                _mHeaderLayout = view.FindViewById<LinearLayout>(Resource.Id.header);
                _mContentLayout = view.FindViewById<LinearLayout>(Resource.Id.mInnerRelative);
                view.FindViewById<TextView>(Resource.Id.title).Text = _student.SName;
                var expandIcon = view.FindViewById<TextView>(Resource.Id.expand_icon);


                // Tapping the header collapses or expands the details and swaps the icon between
                // "+" (collapsed) and "-" (expanded).
                _mHeaderLayout.Click += (sender, args) =>
                {
                    _mContentLayout.Visibility = _mContentLayout.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
                    expandIcon.Text = _mContentLayout.Visibility == ViewStates.Visible ? "-" : "+" ;
                };

                // An empty string is shown for any missing value.
                view.FindViewById<TextView>(Resource.Id.txtStdID).Text = _student?.StdID ?? "";
                view.FindViewById<TextView>(Resource.Id.txtDOB).Text = _student?.DOB ?? "";
                view.FindViewById<TextView>(Resource.Id.txtPhone).Text = _student?.Phone ?? "";
                view.FindViewById<TextView>(Resource.Id.txtCell).Text = _student?.Cell ?? "";
                view.FindViewById<TextView>(Resource.Id.txtEmail).Text = _student?.Email ?? "";
                view.FindViewById<TextView>(Resource.Id.txtSiteAddress).Text = _student?.SiteAddress ?? "";
                view.FindViewById<TextView>(Resource.Id.txtMandate).Text = _student?.Mandate ?? "";
                view.FindViewById<TextView>(Resource.Id.txtStart).Text = _student?.Start ?? "";
                view.FindViewById<TextView>(Resource.Id.txtEnd).Text = _student?.End ?? "";

                _rdoIEPStatus = view.FindViewById<RadioGroup>(Resource.Id.rdgIEPStatus);

                _btnAccept = view.FindViewById<RadioButton>(Resource.Id.btnAccept);
                _btnReject = view.FindViewById<RadioButton>(Resource.Id.btnReject);
                _btnSnooze = view.FindViewById<RadioButton>(Resource.Id.btnSnooze);

                _reasonContainer = view.FindViewById<LinearLayout>(Resource.Id.reasonContainer);
                _spinnerRejectReason = view.FindViewById<Spinner>(Resource.Id.spnrRejectReason);
                _txtComments = view.FindViewById<EditText>(Resource.Id.txtComments);

                _btnStart = view.FindViewById<Button>(Resource.Id.btnProposedStart);
                _btnSave = view.FindViewById<Button>(Resource.Id.btnSave);

                // A placeholder with an empty ReasonID is put in front of the stored reasons, so
                // spinner position 0 means no reason is chosen. Validate rejects that position for
                // Reject and Snooze.
                _rejectReasons = ItemStore.Instance.RejectReasons.Prepend(new RejectReason[] { new RejectReason { ReasonID = "", Reason = "Select a Reason" } }).ToArray();
                _spinnerRejectReason.Adapter = new ArrayAdapter<string>(this.Activity, Android.Resource.Layout.SimpleListItem1, _rejectReasons.Select(x => x.Reason).ToArray());

                _btnStart.Click += (s, ev) => {
                    // Opens on today's date. The month is passed minus one because Android's
                    // DatePicker counts months from zero. The picked date goes into _startDate,
                    // which validate and the Snooze save read.
                    new DatePickerDialog(this.Activity, (o, e) =>
                    {
                        _startDate = e.Date;
                        _btnStart.Text = "Projected start: " + e.Date.ToShortDateString();
                    }, DateTime.Today.Year, DateTime.Today.Month - 1, DateTime.Today.Day).Show();
                };

                // Accept needs no reason, so the reason area is hidden.
                _btnAccept.Click += (s, e) => {
                    _reasonContainer.Visibility = ViewStates.Gone;
                };

                // Reject needs a reason and comments but no start date, so the start button is
                // hidden.
                _btnReject.Click += (s, e) =>
                {
                    _reasonContainer.Visibility = ViewStates.Visible;
                    _btnStart.Visibility = ViewStates.Gone;
                };

                // Snooze needs a reason and also a projected start date, so both are shown.
                _btnSnooze.Click += (s, e) =>
                {
                    _reasonContainer.Visibility = ViewStates.Visible;
                    _btnStart.Visibility = ViewStates.Visible;
                };

                _btnSave.Click += async (s, e) =>
                {
                    if (!validate())
                    {
                        return;
                    }
                    // Checked after validation and before the progress overlay appears, so an
                    // offline tap only shows a toast.
                    if (!GalbeliaService.Instance.IsConnected())
                    {
                        this.Activity.RunOnUiThread(delegate
                        {
                            Toast.MakeText(Activity, "You must be on-line to use this feature", ToastLength.Long).Show();

                        });
                        return;
                    }
                    // The overlay stays up until the finally block dismisses it, whatever the
                    // outcome.
                    AndHUD.Shared.Show(this.Activity, null, -1, MaskType.Black, null, null, true, null, null, null);

                    try
                    {
                        string ret = string.Empty;
                        var assignedStatus = string.Empty;
                        // Each choice maps to a status code that is kept locally on success:
                        // Accept is "2", Reject is "3" and Snooze is "5". The list screen names
                        // these Accepted, Rejected and Snoozed.
                        if (_rdoIEPStatus.CheckedRadioButtonId == _btnAccept.Id)
                        {
                            assignedStatus = "2";
                            ret = await IEPStatusManager.Instance.AcceptCase(_student.IepID);
                        }
                        else
                        {
                            // The selected position indexes _rejectReasons directly. This works
                            // because the spinner was built from the same array in the same order,
                            // placeholder included.
                            int selection = _spinnerRejectReason.SelectedItemPosition;
                            string reason = _rejectReasons[selection].ReasonID;
                            string comments = _txtComments.Text;
                            if (_rdoIEPStatus.CheckedRadioButtonId == _btnReject.Id)
                            {
                                assignedStatus = "3";
                                ret = await IEPStatusManager.Instance.RejectCase(_student.IepID, reason, comments);
                            }
                            else if (_rdoIEPStatus.CheckedRadioButtonId == _btnSnooze.Id)
                            {
                                assignedStatus = "5";
                                // Only the date part is sent, formatted with the current culture's
                                // short date pattern.
                                var start = _startDate.ToShortDateString();
                                ret = await IEPStatusManager.Instance.AcknowledgeCase(_student.IepID, reason, comments, start);
                            }
                        }
                        // Only the exact reply "Success" counts. Any other text is treated as a
                        // failure, and the screen stays open.
                        if (ret == "Success")
                        {
                            // The stored student is found by matching IEPSCounter to this
                            // student's IepID. If it is found, its status is changed and saved.
                            // The in-memory _student is changed either way before popping back.
                            var stud = ItemStore.Instance.GetStudents().FirstOrDefault(x => x.IEPSCounter == _student.IepID);
                            _student.IEPStatus = assignedStatus;
                            if (stud != null)
                            {
                                stud.IepStatus = assignedStatus;
                                ItemStore.Instance.UpdateStudent(stud);
                            }
                            ((MainActivity)this.Activity).PopFragment();
                        }
                        else
                        {
                            this.Activity.RunOnUiThread(delegate
                            {
                                Toast.MakeText(Activity, "Sorry something went wrong", ToastLength.Short).Show();
                            });
                        }
                    }
                    catch (Exception err)
                    {
                        this.Activity.RunOnUiThread(delegate
                        {
                            Toast.MakeText(Activity, "Sorry something went wrong\r\n" + err.Message, ToastLength.Short).Show();
                        });
                    }
                    finally
                    {
                        AndHUD.Shared.Dismiss(this.Activity);
                    }
                };

                return view;
            }
            catch (Exception ex)
            {
                // The dialog's OK button also pops this fragment, since the screen could not be
                // built.
                var errMsg = new AlertDialog.Builder(Activity);
                errMsg.SetTitle("Error").SetMessage("Sorry something went wrong").SetPositiveButton("OK", (o, eventArgs) =>
                {
                    errMsg.Dispose();
                    ((MainActivity)this.Activity).PopFragment();
                }).SetCancelable(true).Show();
                // The report carries the employee ID, the student ID (empty if there is no
                // student) and an action label that marks where the failure happened.
                Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string> { { "UserID", Settings.EmpID.ToString() }, { "StdID",_student?.StdID ?? ""},{ "Action","Loading assigned student details"} });
            }
            // Reached only after an exception. A fresh, unwired copy of the layout is returned so
            // the lifecycle still gets a view behind the error dialog.
            return inflater.Inflate(Resource.Layout.assstdetails, container, false);
        }

        /// <summary>
        /// Returns true at once for Accept. Otherwise it collects every problem: no reason chosen
        /// (spinner still at the placeholder) and, for Snooze, no start date picked. For example,
        /// Snooze with neither set shows both lines in one dialog and returns false.
        /// </summary>
        private bool validate()
        {
            if(_rdoIEPStatus.CheckedRadioButtonId == _btnAccept.Id)
            {
                return true;
            }
            StringBuilder errors = new StringBuilder();
            if(_spinnerRejectReason.SelectedItemPosition == 0)
            {
                errors.AppendLine("Select reason you aren't accepting the case at this time");
            }
            if(_rdoIEPStatus.CheckedRadioButtonId == _btnSnooze.Id && _startDate == DateTime.MinValue)
            {
                errors.AppendLine("Select when you anticipate starting the case");
            }

            if(errors.Length > 0)
            {
                new AlertDialog.Builder(Activity).SetTitle("Error").SetMessage(errors.ToString()).Show();
                return false;
            }
            return true;
        }

        /// <summary>
        /// DateTime.MinValue marks that no start date has been picked yet. Validate checks for it
        /// on Snooze.
        /// </summary>
        DateTime _startDate = DateTime.MinValue;

        /// <summary>
        /// Sets the student directly on the field rather than passing it through fragment
        /// arguments.
        /// </summary>
        public static AssignedStudentDetailsFragment NewInstance(AssignedStudent stud)
        {
            var fragment = new AssignedStudentDetailsFragment();
            fragment._student = stud;
            return fragment;
        }
    }
}
