/*
 * Edits a student's indirect service record, or creates one, through a copy made by the factory.
 * Edits go only to tmpIndirectService until a save or delete goes through the manager the factory
 * chose: the invoice one or the regular one. OnCreateView wires the date and time pickers, the
 * service-type spinner and the duration stepper to write straight into the copy. UpdateFieldValues
 * then fills those controls from it. Saving runs Serialize, the mandate date check and the
 * manager's validation in that order, and stops at the first failure. A successful save or delete
 * marks InvoiceManager for refresh in invoice mode and pops the fragment.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using BelneLin;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using GartaVio.Classes;
using Microsoft.AppCenter.Crashes;
using AndroidX.Fragment.App;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace GartaVio.Screens
{
    public class IndirectServicesDetailFragment : AndroidX.Fragment.App.Fragment
    {
        private Student _student;
        private IndirectService _orgIndirectService;
        /// <summary>
        /// The working copy that every control and dialog edits; only the factory sets it.
        /// </summary>
        private IndirectService tmpIndirectService;

        private TextView _mStudentName;
        private Spinner _mServiceTypeSpinner;
        private TextView _mDOSTextView;
        private TextView _mStartTimeTextView;
        private Views.NumberStepper _mDurationStepper;
        
        private LinearLayout _startTimeCell;
        private LinearLayout _durationCell;

        /// <summary>
        /// The service list with a placeholder at index 0, so each spinner position is also an
        /// index here.
        /// </summary>
        private PickerOption[] _serviceOptions;
        private IndirectServicesManager _indirectServicesManager;
        
        /// <summary>
        /// Selects the invoice manager and turns on the InvoiceManager refresh flags after a save
        /// or delete.
        /// </summary>
        private bool _invoiceMode;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // In support library r8, calling initLoader for a fragment in a 
            // FragmentPagerAdapter in the fragment's onCreate may cause the same LoaderManager to be dealt
            // to multiple fragments because their mIndex is -1 (haven't been added to the activity yet). 
            // Thus, when the first fragment adds it's children with this fragment's LoaderManager, 
            // a second request for the same LoaderManager made by the sencond fragment's children 
            // will cause it to return the original fragment (which now has the exact same LoaderManager).
            //
            // To get around this, call this in onCreate to retain the fragment.
            //
            // http://stackoverflow.com/questions/14695452/loader-mloaderid-already-exists-java-lang-illegalargumentexception-error-de
            RetainInstance = true;

            var view = inflater.Inflate(Resource.Layout.fragment_indirectservicesdetail, container, false);

            //Toolbar
            var toolBar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
            toolBar.InflateMenu(Resource.Menu.menu_editindirectservice);
            // Delete is shown only when ID > 0, so a new unsaved record can only be saved.
            toolBar.Menu.FindItem(Resource.Id.action_delete).SetVisible(tmpIndirectService.ID > 0);
            toolBar.MenuItemClick += Toolbar_MenuItemClick;

            _mDOSTextView = view.FindViewById<TextView>(Resource.Id.textViewDOS);
            _mStartTimeTextView = view.FindViewById<TextView>(Resource.Id.textViewStartTime);
            _mDurationStepper = view.FindViewById<Views.NumberStepper>(Resource.Id.viewNumberStepper);
            _mServiceTypeSpinner = view.FindViewById<Spinner>(Resource.Id.spinnerServiceType);
            _mStudentName = view.FindViewById<TextView>(Resource.Id.textStudentName);
            _startTimeCell = view.FindViewById<LinearLayout>(Resource.Id.startTimeCell);
            _durationCell = view.FindViewById<LinearLayout>(Resource.Id.durationCell);

            _mDOSTextView.Click += (sender, args) =>
            {
                // DatePickerDialog takes a zero-based month, hence DOS.Month - 1. Changing DOS
                // does not change the date already stored in StartTime until a time is picked
                // again.
                var dateDialog = new DatePickerDialog(this.Activity, (o, e) =>
                {
                    tmpIndirectService.DOS = e.Date;
                    _mDOSTextView.Text = e.Date.ToShortDateString();
                },
                tmpIndirectService.DOS.Year,
                tmpIndirectService.DOS.Month - 1,
                tmpIndirectService.DOS.Day) { DatePicker = { CalendarViewShown = true } };
                dateDialog.Show();
            };

            _mStartTimeTextView.Click += (sender, args) =>
            {
                // API level 20 and below uses the custom IntervalTimePickerDialog; newer versions
                // use the platform TimePickerDialog. In both, the final false requests a 12-hour
                // clock.
                if ((int)global::Android.OS.Build.VERSION.SdkInt <= 20)
                {
                    var dialog = IntervalTimePickerDialog.IntervalTimePickerDialogInstance(this.Activity, (o, eventArgs) =>
                    {
                        // The start time takes its date from the current DOS and its hour and
                        // minute from the picker, with seconds set to zero.
                        tmpIndirectService.StartTime = new DateTime(tmpIndirectService.DOS.Year, tmpIndirectService.DOS.Month, tmpIndirectService.DOS.Day, eventArgs.HourOfDay, eventArgs.Minute, 0);
                        _mStartTimeTextView.Text = tmpIndirectService.StartTime.ToShortTimeString();
                    }, 15, tmpIndirectService.StartTime.Hour, tmpIndirectService.StartTime.Minute, false);
                    dialog.Show();
                }
                else
                {
                    var dialog = new TimePickerDialog(this.Activity, (o, eventArgs) =>
                    {
                        tmpIndirectService.StartTime = new DateTime(tmpIndirectService.DOS.Year, tmpIndirectService.DOS.Month, tmpIndirectService.DOS.Day, eventArgs.HourOfDay, eventArgs.Minute, 0);
                        _mStartTimeTextView.Text = tmpIndirectService.StartTime.ToShortTimeString();
                    }, tmpIndirectService.StartTime.Hour, tmpIndirectService.StartTime.Minute, false);
                    dialog.Show();
                }
            };

            // Prepending a placeholder with an empty OptionID lets position 0 mean that no service
            // is chosen.
            _serviceOptions = ItemStore.Instance.IndirectServicesManager.ServiceOptions.Prepend(new PickerOption { OptionID = "", DisplayText = "Select an Options" }).ToArray();

            var serviceOptionsText = _serviceOptions.Select(x => x.DisplayText).ToArray();
            _mServiceTypeSpinner.Adapter = new ArrayAdapter<string>(this.Activity, global::Android.Resource.Layout.SimpleDropDownItem1Line, serviceOptionsText);
            _mServiceTypeSpinner.ItemSelected += (sender, args) =>
            {
                // Choosing the placeholder sets ServiceCode to an empty string, which the
                // manager's validation then judges.
                var selectedService = _serviceOptions[args.Position];
                tmpIndirectService.ServiceCode = selectedService.OptionID;
        
                // For code "443" the start-time and duration rows are hidden. Their values stay in
                // tmpIndirectService and are still saved.
                if(selectedService.OptionID == "443")
                {
                    _startTimeCell.Visibility = ViewStates.Gone;
                    _durationCell.Visibility = ViewStates.Gone;
                }
                else
                {
                    _startTimeCell.Visibility = ViewStates.Visible;
                    _durationCell.Visibility = ViewStates.Visible;
                }
            };

            _mDurationStepper.StepIncrement = 30;
            _mDurationStepper.NumberChanged += s =>
            {
                // Empty stepper text counts as 0; non-numeric text makes Convert.ToInt32 throw.
                tmpIndirectService.Duration = !string.IsNullOrEmpty(s) ? Convert.ToInt32(s) : 0;
            };

            // Runs after the spinner adapter and its ItemSelected handler are set, so the restored
            // selection can be found and the handler sees it.
            UpdateFieldValues();

            return view;
        }

        private void Toolbar_MenuItemClick(object sender, Toolbar.MenuItemClickEventArgs e)
        {
            if(e.Item.ItemId == Resource.Id.action_save)
            {
                // Rereads the stepper so the saved duration matches the displayed value, including
                // the default "30" that UpdateFieldValues sets for a zero duration.
                Serialize();

                var validateAgainstMandate = ValidateAgainstMandate();
                if (!validateAgainstMandate)
                    return;

                var msg = ItemStore.Instance.IndirectServicesManager.ValidateIndirectService(tmpIndirectService);

                // Item2 of the validation tuple carries the error text; any non-empty text blocks
                // the save and is shown.
                if(!String.IsNullOrEmpty(msg.Item2))
                {
                 var errDialog = new AlertDialog.Builder(Activity);
                    errDialog.SetTitle("Error").SetMessage(msg.Item2)
                        .SetCancelable(true)
                        .SetPositiveButton("OK", (s,args) => { })
                        .Show();
                    return;
                }
                
                SaveService();
            }
            else if (e.Item.ItemId == Resource.Id.action_delete)
            {
                DeleteRecord();
            }
        }

        /// <summary>
        /// Shows a black-masked progress HUD, waits 500 ms, then saves through the manager chosen
        /// by the factory. Item1 equal to "Success" means the save succeeded; otherwise Item2 is
        /// shown as the error.
        /// </summary>
        private async void SaveService()
        {
            AndHUD.Shared.Show(Activity, "", -1, MaskType.Black);
            await Task.Delay(500);
            var result = await _indirectServicesManager.SaveIndirectService(tmpIndirectService);
            // The HUD is dismissed only if it is showing, and any exception from Dismiss is
            // swallowed so the result is still handled.
            if (AndHUD.Shared.CurrentDialog.IsShowing)
            {
                try
                {
                    AndHUD.Shared.Dismiss(Activity);
                }
                catch (Exception exception)
                {
                    var tmp = exception.Message;
                }
            }
            if (result.Item1 == "Success")
            {
                // Raises InvoiceManager's RefreshPWRow, RefreshStudentRow and Reprocess flags,
                // only when the fragment was opened in invoice mode.
                if(_invoiceMode)
                {
                    InvoiceManager.Instance.RefreshPWRow = true;
                    InvoiceManager.Instance.RefreshStudentRow = true;
                    InvoiceManager.Instance.Reprocess = true;
                }
                ((MainActivity)Activity).PopFragment(null);
            }
            else
            {
                // The error dialog is posted to the UI thread because this code runs after an
                // await.
                Activity.RunOnUiThread(() =>
                {
                    var error = new AlertDialog.Builder(Activity);
                    error.SetCancelable(true).SetTitle("Error").SetMessage(result.Item2).SetPositiveButton("OK", (s,args) => { }).Show();
                });
            }
        }

        /// <summary>
        /// Asks for confirmation and deletes only on Yes. The catch covers building and showing the
        /// dialog; the Yes handler runs later, outside this try block.
        /// </summary>
        private void DeleteRecord()
      {
            try
            {
                var deleteDialog = new AlertDialog.Builder(this.Activity);
                deleteDialog.SetMessage("Are you sure you want to delete this record?").SetTitle("Delete?")
                    .SetPositiveButton("Yes", async (o, eventArgs) =>
                    {
                        AndHUD.Shared.Show(Activity, "Deleting Indirect Service...", -1, MaskType.Clear);
                        var result = await _indirectServicesManager.DeleteIndirectService(tmpIndirectService);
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
                            Activity.RunOnUiThread(() => {
                                Toast.MakeText(this.Activity, "Sorry an error has occurred.\r\n" + result.Item2, ToastLength.Long).Show();
                            });
                        }
                    })
                    .SetNegativeButton("No", (o, eventArgs) => { })
                    .SetCancelable(true)
                    .Show();
            }
            catch (Exception ex)
            {
                AndHUD.Shared.Dismiss();
                Activity.RunOnUiThread(() => {
                    Toast.MakeText(this.Activity, "Sorry an error has occurred.", ToastLength.Long).Show();
                });
                // Reports the exception to App Center Crashes with the employee ID and the record
                // number attached.
                Crashes.TrackError(ex, properties: new System.Collections.Generic.Dictionary<string, string>() {
                                    { "UserID", Settings.EmpID.ToString() },
                                    { "RecordID", tmpIndirectService.RecNum.ToString() }, });
            }
        }

        /// <summary>
        /// Copies the stepper's text into Duration, with empty text counted as 0.
        /// </summary>
        private void Serialize() {
            tmpIndirectService.Duration = !string.IsNullOrEmpty(_mDurationStepper.NumberValue) ? Convert.ToInt32(_mDurationStepper.NumberValue) : 0;
        }
        private bool ValidateAgainstMandate()
        {
            // Both bounds are inclusive: a DOS equal to ServiceEnd passes, and one a day later
            // fails. DateTime.Parse throws if either string cannot be parsed.
            if (tmpIndirectService.DOS < DateTime.Parse(_student.ServiceBegin) ||
              tmpIndirectService.DOS > DateTime.Parse(_student.ServiceEnd))
            {
                var invalidMandateDialog = new AlertDialog.Builder(Activity);
                invalidMandateDialog.SetTitle("Invalid Mandate").SetMessage(
                    "The date you have chosen is out of range for this mandate (" + _student.ServiceBegin + "-" +
                    _student.ServiceEnd + ")\r\nPlease select a valid mandate/date of service").SetCancelable(true)
                    .SetPositiveButton("OK", (s, e) => { })
                    .Show();

                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills the controls from tmpIndirectService and copies the student's IEPSCounter into it
        /// when a student is set.
        /// </summary>
        private void UpdateFieldValues()
      {
            //get the text fields for the existing values currently and update them accordingly
            if (_student != null)
            {
                _mStudentName.Text = _student.SName;
                tmpIndirectService.IEPSCounter = _student.IEPSCounter;
            }
            _mDOSTextView.Text = tmpIndirectService.DOS.ToShortDateString();
            // DateTime.MinValue means no start time has been set yet, so the label prompts "Select
            // Time" instead.
            _mStartTimeTextView.Text = tmpIndirectService.StartTime != DateTime.MinValue ? tmpIndirectService.StartTime.ToShortTimeString() : "Select Time";
            // A zero duration is shown as the default "30", which Serialize then saves unless the
            // user changes it.
            _mDurationStepper.NumberValue = tmpIndirectService.Duration == 0 ? "30" : tmpIndirectService.Duration.ToString();

            //Get the index of the appropriate service item
            var tmpIndex = Array.IndexOf(_serviceOptions.Select(x => x.OptionID).ToArray(), tmpIndirectService.ServiceCode);
      _mServiceTypeSpinner.SetSelection(tmpIndex);
    }      

    /// <summary>
    /// Edits go to the object returned by Copy() rather than the passed record. invoiceMode selects
    /// both the manager used for save and delete and whether the refresh flags are set.
    /// </summary>
    public static IndirectServicesDetailFragment IndirectServicesDetailFragmentInstance(IndirectService indirectService, Student student, bool invoiceMode = false)
    {
      return new IndirectServicesDetailFragment
      {
            _student = student,
            tmpIndirectService = indirectService.Copy(),
            _indirectServicesManager = invoiceMode ? InvoiceManager.Instance.IndirectSessionsManager : ItemStore.Instance.IndirectServicesManager,
            _invoiceMode = invoiceMode
      };
    }
  }
}
