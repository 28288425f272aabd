/*
 * Edits one log record in a working copy, never in the caller's object. The fields are a date of
 * service, chosen from a dialog, and free-text description. The static factory sets the copy, the
 * LogsManager and invoice mode before the fragment is shown, and OnCreateView reads the copy
 * straight away. SerializeRecord moves view text into the copy and SetFieldValues moves it back;
 * OnPause and OnResume call them so typed text survives a pause. Save validates and then saves
 * through the manager, Delete asks for confirmation first, and both pop the fragment on success.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using AndroidX.AppCompat.App;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using BelneLin;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using static BelneLin.BL.Models.CallLog;
using AndroidHUD;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;
using BelneLin.Helpers;
using BelneLin.Data;
using Microsoft.AppCenter.Crashes;
using GartaVio.Interfaces;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace GartaVio.Screens
{
    public class LogRecordDetailsFragment : AndroidX.Fragment.App.Fragment, IBackButtonWarning
    {

        /// <summary>
        /// Set from logRecord.Copy() by the factory; every edit, save and delete goes through it.
        /// It must be set before OnCreateView, which reads its ID and DOS at once.
        /// </summary>
        private BelneLin.BL.Models.LogRecord _tmpLogRecord;
        /// <summary>
        /// Chosen by the factory: a new call-log manager in invoice mode, otherwise the shared
        /// store manager that matches the record's LogType.
        /// </summary>
        private LogsManager _logsManager;
        /// <summary>
        /// Set only when the date picker is opened; typing in the description does not set it, so
        /// text edits alone let Back leave without the warning.
        /// </summary>
        private bool _unsavedChanges = false;
        private TextView _mDOSTextView;
        private EditText _mContactEditText;
        private Spinner _mContactSpinner;

        private EditText _mDescriptionEditText;
        private LinearLayout _mContactTextViewLayout;
        private LinearLayout _mContactSpinnerLayout;

        /// <summary>
        /// When true, a successful save or delete sets the InvoiceManager refresh flags so invoice
        /// screens rebuild.
        /// </summary>
        private bool _invoiceMode = false;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Keeps this object and its factory-set fields across activity re-creation; an
            // instance built by the default constructor alone would have a null working copy.
            this.RetainInstance = true;
            View view = inflater.Inflate(Resource.Layout.LogRecordDetails, container, false);

            Toolbar toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.InflateMenu(Resource.Menu.logrecord);
            // Delete is shown only when ID is above zero, so a record that has not been saved yet
            // cannot be deleted from here.
            toolbar.Menu.FindItem(Resource.Id.delete_item).SetVisible(_tmpLogRecord.ID > 0);
            toolbar.MenuItemClick += Toolbar_MenuItemClick;
                        


            _mDOSTextView = view.FindViewById<TextView>(Resource.Id.detail_ddlDateOfService);

            _mContactEditText = view.FindViewById<EditText>(Resource.Id.detail_txtContact);
            _mContactSpinner = view.FindViewById<Spinner>(Resource.Id.detail_spnContact);

            _mDescriptionEditText = view.FindViewById<EditText>(Resource.Id.detailDescription);
            _mContactTextViewLayout = view.FindViewById<LinearLayout>(Resource.Id.contactTextViewLayout);
            _mContactSpinnerLayout = view.FindViewById<LinearLayout>(Resource.Id.contactSpinnerLayout);

            // Android date pickers count months from zero, hence Month - 1: a DOS in March opens
            // the picker at month index 2.
            _mDOSTextView.Click += (object sender, EventArgs args) =>
            {

                DatePickerDialog DOSdatePicker = new DatePickerDialog(this.Activity, (o, e) =>
                {
                    // The handler writes the picked day as short-date text into strDate only; DOS
                    // is not assigned here.
                    _tmpLogRecord.strDate = e.Date.ToShortDateString();
                    _mDOSTextView.Text = e.Date.ToShortDateString();
                }, _tmpLogRecord.DOS.Year, _tmpLogRecord.DOS.Month - 1, _tmpLogRecord.DOS.Day);

                // Counts as a change as soon as the picker opens, even if the user then cancels
                // it.
                _unsavedChanges = true;
                DOSdatePicker.Show();
            };

            // Both contact layouts start hidden, and nothing here shows them again;
            // SerializeRecord sets ContactType itself.
            _mContactTextViewLayout.Visibility = ViewStates.Gone;
            _mContactSpinnerLayout.Visibility = ViewStates.Gone;


            SetFieldValues();
            // Cleared after the views are filled so a freshly opened record has no pending
            // changes.
            _unsavedChanges = false;
            return view;
        }

        /// <summary>
        /// Handles Save and Delete from the toolbar. Save first copies the views into the working
        /// copy so validation sees the current text.
        /// </summary>
        private void Toolbar_MenuItemClick(object sender, Toolbar.MenuItemClickEventArgs e)
        {
            if(e.Item.ItemId == Resource.Id.save_item)
            {
                SerializeRecord();

                // Only a non-empty message in Item2 blocks the save; the HashSet in Item1 is not
                // used here.
                Tuple<HashSet<String>, String> validationResult = _logsManager.ValidateLogRecord(_tmpLogRecord);
                if (!string.IsNullOrEmpty(validationResult.Item2))
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this.Activity);
                    alert.SetTitle("Error");
                    alert.SetMessage(validationResult.Item2);
                    alert.Show();
                    return;
                }

                // A timeout of -1 keeps the HUD up until the continuation dismisses it on either
                // result.
                AndHUD.Shared.Show(this.Activity, "Saving...", -1, MaskType.Clear, null, null, true, null);
                // The continuation is scheduled on the UI thread's context, since the dialogs and
                // the fragment pop below are Android view work done from this callback.
                _logsManager.SaveLogRecord(_tmpLogRecord).ContinueWith((x) =>
                {
                    AndHUD.Shared.Dismiss();
                    // Success is the exact string "Success" in Item1; any other value shows Item2
                    // in an error dialog and the screen stays open.
                    if (x.Result.Item1 == "Success")
                    {
                        if (_invoiceMode)
                        {
                            // The invoice screens are told to refresh and reprocess, and UnitsDone
                            // rises by one for each successful save.
                            InvoiceManager.Instance.RefreshPWRow = true;
                            InvoiceManager.Instance.RefreshStudentRow = true;
                            InvoiceManager.Instance.Reprocess = true;
                            InvoiceManager.Instance.UnitsDone += 1;
                        }
                        ((MainActivity)Activity).PopFragment(null);
                    }
                    else
                    {
                        AlertDialog.Builder errorAlert = new AlertDialog.Builder(this.Activity);
                        errorAlert.SetCancelable(true);
                        errorAlert.SetTitle("Error");
                        errorAlert.SetMessage(x.Result.Item2);
                        errorAlert.SetPositiveButton("OK", (s, args) =>
                        {
                        });
                        errorAlert.Show();
                        return;
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());

            }else if(e.Item.ItemId == Resource.Id.delete_item)
            {
                DeleteRecord();
            }
        }

        /// <summary>
        /// The views are refilled from the working copy each time the screen resumes. Text typed
        /// before a pause was copied into it by OnPause, so it is shown again.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            SetFieldValues();
        }

        /// <summary>
        /// Copies typed description text into the working copy before the pause, so OnResume can
        /// show it again.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            SerializeRecord();
        }



        /// <summary>
        /// Shows a Yes/No dialog; the delete itself runs in the Yes handler, later, when that
        /// button is pressed. The try/catch wraps building and showing the dialog.
        /// </summary>
        private void DeleteRecord()
        {
            try
            {
                var builder = new AlertDialog.Builder(this.Activity);
                builder.SetMessage("Are you sure you want to delete this record?");
                builder.SetTitle("Delete?");
                builder.SetPositiveButton("Yes", async (o, eventArgs) =>
                {
                    AndHUD.Shared.Show(this.Activity, "Deleting record...", -1, MaskType.Clear, null, null, true, null);
                    var result = await _logsManager.DeleteLogRecord(_tmpLogRecord);
                    // Unlike save, a successful delete leaves UnitsDone alone and only sets the
                    // refresh flags.
                    if (result.Item1 == "Success")
                    {
                        if (_invoiceMode)
                        {
                            InvoiceManager.Instance.RefreshPWRow = true;
                            InvoiceManager.Instance.RefreshStudentRow = true;
                            InvoiceManager.Instance.Reprocess = true;
                        }
                        AndHUD.Shared.Dismiss();
                        ((MainActivity)Activity).PopFragment(null);
                    }
                    else
                    {
                        AndHUD.Shared.Dismiss();
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(Activity, "Sorry an error has occurred.\r\n" + result.Item2, ToastLength.Long).Show();
                        });
                    }
                });
                builder.SetNegativeButton("No", (o, eventArgs) =>
                {
                });
                builder.SetCancelable(true);
                builder.Show();

            }
            catch (Exception e)
            {
                AndHUD.Shared.Dismiss();

                Activity.RunOnUiThread(() =>
                {
                    Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Long).Show();
                });

                // The error report to App Center Crashes carries the employee ID, the record's
                // RecNum and the action name.
                Dictionary<string, string> diag = new Dictionary<string, string>();
                diag.Add("UserID", Settings.EmpID.ToString());
                diag.Add("RecordID", _tmpLogRecord.RecNum.ToString());
                diag.Add("Action", "Deleting record");
                Crashes.TrackError(e, diag);
            }
        }


        /// <summary>
        /// Moves the editable views into the working copy. ContactType is overwritten with
        /// "Anecdote" whatever the record held. The date is not read here because the picker writes
        /// strDate directly.
        /// </summary>
        private void SerializeRecord()
        {

            _tmpLogRecord.ContactType = "Anecdote";

            _tmpLogRecord.Description = _mDescriptionEditText.Text;

        }

        /// <summary>
        /// Reverse of SerializeRecord: shows strDate and Description from the working copy in their
        /// views.
        /// </summary>
        private void SetFieldValues()
        {
            _mDOSTextView.Text = _tmpLogRecord.strDate;

            _mDescriptionEditText.Text = _tmpLogRecord.Description;
        }

        /// <summary>
        /// Edits go to a copy of logRecord, so the original stays unchanged until the save path
        /// stores the copy. Invoice mode always builds new LogsManager(false, 'C', true); otherwise
        /// LogType 'C' picks the call-log manager and any other value the Seit manager.
        /// </summary>
        public static LogRecordDetailsFragment LogRecordDetailsFragmentInstance(BelneLin.BL.Models.LogRecord logRecord, bool invoiceMode = false)
        {
            LogsManager manager;
            if (invoiceMode)
            {
                manager = new LogsManager(false, 'C', true);
            }
            else
            {
                manager = logRecord.LogType == 'C' ? ItemStore.Instance.CallLogsManager : ItemStore.Instance.SeitLogsManager;
            }


            return new LogRecordDetailsFragment() { _tmpLogRecord = logRecord.Copy(), _logsManager = manager, _invoiceMode = invoiceMode };
        }

        /// <summary>
        /// Called by the host on Back. With unsaved changes a dialog asks first: YES pops the
        /// fragment, Cancel only closes the dialog.
        /// </summary>
        public void BackButtonPressed()
        {
            if (_unsavedChanges)
            {
                AlertDialog.Builder leaveAlert = new AlertDialog.Builder(this.Activity);
                leaveAlert.SetTitle("Unsaved Changes");
                leaveAlert.SetMessage("Are you sure you want to leave this record?");
                leaveAlert.SetPositiveButton("YES", (sender, args) =>
                {
                    ((MainActivity)Activity).PopFragment(null);
                });
                leaveAlert.SetNegativeButton("Cancel", (sender, args) =>
                {
                    return;
                });
                leaveAlert.Show();
            }
            else
            {
                ((MainActivity)Activity).PopFragment(null);
            }


        }
    }
}
