/*
 * Edits an absence record for a student's service session on Android. A static factory sets up the
 * fragment with a working copy of the session, the student it is recorded against and the manager
 * to save through; OnCreateView then wires the toolbar menu, the student, absentee and reason
 * spinners, a date picker and a missed-time stepper. Selection handlers write straight into the
 * working copy, and SerializeSession copies student fields and the stepper value into it before
 * any validation, save or signature. Saving checks the date against the student's service range,
 * then the manager's validation, and pops the screen on success; a signature result is saved the
 * same way. In invoice mode, a successful save or delete tells the invoice manager to refresh its
 * student row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidHUD;
using Microsoft.AppCenter.Crashes;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using GartaVio.Interfaces;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using Android.Content;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace GartaVio.Screens
{
    /// <summary>
    /// Implements IBackButtonWarning so the host activity can route back presses here. The spinners
    /// are wired through their ItemSelected events, not through the listener interface members
    /// below.
    /// </summary>
    public class SessionAbsentDetailFragment : Fragment, AdapterView.IOnItemSelectedListener, IBackButtonWarning
    {
        /// <summary>
        /// The session instance given to the factory. It is only read, for its ID and StdID.
        /// </summary>
        private BelneLin.BL.Models.StdSession orgSession;
        /// <summary>
        /// Working copy made by session.Copy(). Every handler, validation and save reads or writes
        /// this object.
        /// </summary>
        private BelneLin.BL.Models.StdSession tmpSession;
        private string _backStackTag;
        /// <summary>
        /// The student the session is recorded against. SerializeSession copies its site, IDs,
        /// location, status and name into tmpSession, so it must be set before a save or signature.
        /// </summary>
        private Student _student;
        /// <summary>
        /// True when the factory received a student or matched one for a stored session. While it
        /// is true, the student spinner stays disabled.
        /// </summary>
        private bool _studLocked;
        /// <summary>
        /// Selects the invoice manager's SessionsManager in the factory, shows the session's errors
        /// list, and sets the refresh flag after a save or delete.
        /// </summary>
        private bool invoiceMode;
        private bool editChanges;
        private Spinner _mStudSpinner;
        private Spinner _mAbsenteeSpinner;
        private Spinner _mAbsentReasonSpinner;
        private Spinner _mSpinnerSigneeTitle;
        private TextView _mDOSTextView;
        private Views.NumberStepper _mMissedTimeStepper;
        private LinearLayout _sigArea;
        private LinearLayout _madeupOnCell;
        private TextView _mMadeupOn;
        private IMenuItem _mMenuSignButton;
        private IMenuItem _mMenuSigRequestButton;
        private IMenuItem _mMenuDeleteButton;
        private List<string> _absenceReasons;
        /// <summary>
        /// The selected text is also the key into ItemStore's absence-reason lookup, so these
        /// strings have to match its keys.
        /// </summary>
        private readonly string[] _absentees = new string[] { "No School", "Provider", "Student" };
        private const string DefaultSignerTitle = "Select Title of Signer";
        private const int DOS_DIALOG_ID = 0;
        /// <summary>
        /// Ties StartActivityForResult in SignSession to OnActivityResult and to FinishActivity in
        /// SignatureSaved.
        /// </summary>
        private const int SIGNATURE_REQUEST_CODE = 1;
        private SessionsManager _sessionsManager;
        /// <summary>
        /// Spinner position N is index N here, so this array must stay in step with the student
        /// spinner's adapter.
        /// </summary>
        private Student[] _studentOptions;
        /// <summary>
        /// Set in OnResume. StudentSelected shows no warning before then, so selection events
        /// raised while the screen first lays out stay silent.
        /// </summary>
        private bool _finishedRendering;
        /// <summary>
        /// Makes OnDOSSet handle only one DateSet callback for each time the picker is shown.
        /// </summary>
        private bool _datePickerShown;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                base.OnCreateView(inflater, container, savedInstanceState);
                // Keeps this instance and its fields across configuration changes. The factory
                // sets those fields directly rather than through arguments.
                RetainInstance = true;

                View view = inflater.Inflate(Resource.Layout.fragment_absent_session_display, container, false);
                Toolbar toolbar = view.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                toolbar.InflateMenu(Resource.Menu.session_detail_menu);
                toolbar.MenuItemClick += Toolbar_MenuItemClick;

                _mMenuSignButton = toolbar.Menu.FindItem(Resource.Id.menu_sign);
                _mMenuSigRequestButton = toolbar.Menu.FindItem(Resource.Id.menu_sign_request);
                _mMenuDeleteButton = toolbar.Menu.FindItem(Resource.Id.menu_delete);
                string title;
                int icon;

                // The sign menu item shows "Signed" and a check icon once the working copy holds
                // any signature text.
                if (string.IsNullOrEmpty(tmpSession.Signature))
                {
                    title = "Sign";
                    icon = Resource.Drawable.ic_signature;
                }
                else
                {
                    title = "Signed";
                    icon = Resource.Drawable.sign_check;
                }
                _mMenuSignButton.SetIcon(icon).SetTitle(title);

                // Sign appears only when the session requires a signature. Delete appears only for
                // stored sessions (ID above zero).
                _mMenuSignButton.SetVisible(tmpSession.RequiresSig);
                _mMenuDeleteButton.SetVisible(tmpSession.ID > 0);

                // Only students whose ServiceType is not "RC" and whose IepStatus is "2" can be
                // chosen.
                _studentOptions = ItemStore.Instance.GetStudents()
                    .Where(x => x.ServiceType != "RC" && x.IepStatus == "2")
                    .ToArray();

                // A session with no student yet gets only the current employee's current students,
                // with a placeholder ahead of them. The placeholder has no StdID, so
                // StudentSelected and RequestSignature treat it as no choice.
                if (string.IsNullOrEmpty(orgSession.StdID))
                {
                    //emp's list
                    var studentsBelongToEmp = _studentOptions.Where(x => x.Current && x.EmpID == Settings.EmpID.ToString());
                    _studentOptions = studentsBelongToEmp.Prepend(new[] { new Student { SName = "Select student", ServiceEnd = DateTime.Today.AddDays(1).ToShortDateString() } }).ToArray();
                }

                // Each entry shows the name followed by the service type, so a student with
                // several mandates appears once per mandate.
                var studentNames = _studentOptions.Select(x => x.SName + " " + x.ServiceType).ToArray();
                _mStudSpinner = view.FindViewById<Spinner>(Resource.Id.studspinner);
                _mAbsenteeSpinner = view.FindViewById<Spinner>(Resource.Id.spinnerAbsentee);
                _mAbsentReasonSpinner = view.FindViewById<Spinner>(Resource.Id.spinnerAbsentReason);
                _mSpinnerSigneeTitle = view.FindViewById<Spinner>(Resource.Id.spinnerSigneeTitle);
                _mMissedTimeStepper = view.FindViewById<Views.NumberStepper>(Resource.Id.numberStepperMissedTime);
                _sigArea = view.FindViewById<LinearLayout>(Resource.Id.layoutSigArea);
                _madeupOnCell = view.FindViewById<LinearLayout>(Resource.Id.layoutMadeupOn);
                _mMadeupOn = view.FindViewById<TextView>(Resource.Id.txtMadeupOn);

                var studAdapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, studentNames);
                _mStudSpinner.Adapter = studAdapter;
                // The handlers are attached before SetDefaultValues, so the selections it makes
                // reach them and fill tmpSession and the dependent views.
                _mStudSpinner.ItemSelected += mStudSpinner_ItemSelected;

                _mAbsenteeSpinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, _absentees);
                _mAbsenteeSpinner.ItemSelected += mAbsenteeSpinner_ItemSelected;

                // Starts as a single empty entry. The absentee handler clears and refills this
                // same list and rebinds the adapter once an absentee is chosen.
                _absenceReasons = new List<string> { "" };
                _mAbsentReasonSpinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, _absenceReasons);
                _mAbsentReasonSpinner.ItemSelected += mAbsentReasonSpinner_ItemSelected;

                _mDOSTextView = view.FindViewById<TextView>(Resource.Id.txtDOS);
                _mDOSTextView.Click += (sender, args) =>
                {
                    if (!StudentSelected())
                        return;

                    // DatePickerDialog months are zero-based, hence Month - 1. The picker always
                    // opens on today's date, not on the session's date.
                    Android.App.DatePickerDialog datePicker = new Android.App.DatePickerDialog(Activity, OnDOSSet, DateTime.Today.Year, DateTime.Today.Month - 1, DateTime.Today.Day);
                    // Cleared before each Show so that OnDOSSet accepts the first DateSet callback
                    // and ignores any repeats.
                    _datePickerShown = false;
                    datePicker.Show();
                };

                //display errors if in invoice mode
                if (invoiceMode && tmpSession.Errors.Length > 0)
                {
                    // Each error is a tuple, and the list shows only its Item2 text.
                    var errorsList = view.FindViewById<ListView>(Resource.Id.list_errors);
                    errorsList.Adapter = new ArrayAdapter<string>(Activity, Resource.Layout.item_session_error, tmpSession.Errors.Select(x => x.Item2).ToArray());
                }

                SetDefaultValues();

                return view;
            }
            catch (Exception e)
            {
                // Any failure while building the view lands here. The dialog's OK pops this
                // fragment, and the error is sent to App Center with the user, record and
                // offline-mode context.
                var errMsg = new AlertDialog.Builder(Activity);
                errMsg.SetTitle("Error").SetMessage("Sorry something went wrong").SetPositiveButton("OK", (o, eventArgs) =>
                {
                    errMsg.Dispose();
                    ((MainActivity)Activity).PopFragment();
                }).SetCancelable(true).Show();

                var properties = new Dictionary<string, string>()
            {
                {"UserID", Settings.EmpID.ToString()},
                {"RecordID",  tmpSession.RecNum.ToString()},
                {"Action", "Loading Absence session screen"},
                {"OfflineMode", Settings.OfflineMode.ToString()}
            };
                Crashes.TrackError(e, properties);
                // Returns a freshly inflated layout with no toolbar, menu or spinner wiring, so it
                // only fills the screen behind the error dialog.
                return inflater.Inflate(Resource.Layout.fragment_absent_session_display, container, false);
            }
        }

        void Toolbar_MenuItemClick(object sender, Toolbar.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                // Order matters. SerializeSession must run first, because both checks read the
                // student and missed-time values it copies into tmpSession.
                case Resource.Id.menu_save:
                    {
                        SerializeSession();
                        if (!ValidateAgainstMandate())
                            break;
                        // A non-empty Item2 is the manager's error message and stops the save.
                        var validationResult = _sessionsManager.ValidateSession(tmpSession);
                        if (!string.IsNullOrEmpty(validationResult.Item2))
                        {
                            AlertDialog.Builder errMsg = new AlertDialog.Builder(Activity);
                            errMsg.SetTitle("Error").SetMessage(validationResult.Item2).SetCancelable(true).Show();
                            break;
                        }
                        // The continuation runs on the UI context so that PopFragment touches the
                        // activity on the main thread. It pops only when SaveSession returns true.
                        SaveSession(true).ContinueWith(result => { if (result.Result) ((MainActivity)Activity).PopFragment(); }, TaskScheduler.FromCurrentSynchronizationContext());
                        break;
                    }
                case Resource.Id.menu_sign:
                    SignSession();
                    break;

                case Resource.Id.menu_sign_request:
                    RequestSignature();
                    break;
                case Resource.Id.menu_delete:
                    DeleteSession();
                    break;
                case Resource.Id.action_settings:
                    break;
            }
        }

        /// <summary>
        /// Validates the serialized working copy, then launches SignatureActivity with a caption
        /// plus the current signature and signer title. The result returns through
        /// OnActivityResult.
        /// </summary>
        private void SignSession()
        {
            // Unlike saving, signing skips the mandate date check and runs only the manager's
            // validation.
            this.SerializeSession();

            var validationResult = _sessionsManager.ValidateSession(tmpSession);
            if (!string.IsNullOrEmpty(validationResult.Item2))
            {
                AlertDialog.Builder errMsg = new AlertDialog.Builder(Activity);
                errMsg.SetTitle("Error").SetMessage(validationResult.Item2).SetPositiveButton("OK", (o, eventArgs) =>
                {
                    errMsg.Dispose();
                }).SetCancelable(true).Show();
                return;
                
            }
           
            var mIntent = new Intent(Activity, typeof(SignatureActivity));
            string displayText = $"Absent session for {tmpSession.StudentName} on {tmpSession.strDOS}";
            mIntent.PutExtra(SignatureFragment.ExtraDisplayText, displayText);
            mIntent.PutExtra(SignatureFragment.ExtraSignature, tmpSession.Signature);
            mIntent.PutExtra(SignatureFragment.ExtraTitleOfSigner, tmpSession.SigneeTitle);
            StartActivityForResult(mIntent, SIGNATURE_REQUEST_CODE);
        }

        /// <summary>
        /// Deletes only after the user confirms. The outer try covers building the dialog; failures
        /// inside the async Yes handler are caught within it.
        /// </summary>
        private void DeleteSession()
        {
            try
            {
                new AlertDialog.Builder(Activity).SetMessage("Are you sure you want to delete this session?").SetTitle("Delete?").SetPositiveButton("Yes",
                    async(o, eventArgs) =>
                    {
                        AndHUD.Shared.Show(Activity, "Deleting session...");
                        Tuple<string, string> deleteResult;
                        try
                        {
                            // A thrown exception and a non-"Success" Item1 both end in a toast.
                            // Only the second one includes the manager's message (Item2).
                            deleteResult = await _sessionsManager.DeleteSession(tmpSession);
                        }
                        catch (Exception)
                        {
                            AndHUD.Shared.Dismiss();
                            Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Long).Show());
                            return;
                        }
                        if (deleteResult.Item1 == "Success")
                        {
                            if(invoiceMode)
                            {
                                // Tells the invoice screen to refresh the student row once this
                                // fragment is popped.
                                InvoiceManager.Instance.RefreshStudentRow = true;
                            }
                            AndHUD.Shared.Dismiss();
                            ((MainActivity)Activity).PopFragment();
                        }
                        else
                        {
                            AndHUD.Shared.Dismiss();
                            Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Sorry an error has occurred.\r\n" + deleteResult.Item2, ToastLength.Long).Show());
                        }
                    }).SetNegativeButton("No", (o, eventArgs) =>
                    {
                    }).SetCancelable(true).Show();
            }
            catch (Exception e)
            {
                AndHUD.Shared.Dismiss();
                Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Long).Show());
                var properties = new Dictionary<string, string>()
                {
                    {"UserID", Settings.EmpID.ToString()},
                    {"RecordID",  tmpSession.RecNum.ToString()},
                    {"Action", "Deleting Absence"},
                    {"OfflineMode", Settings.OfflineMode.ToString()}
                };
                Crashes.TrackError(e, properties);

            }
        }

        /// <summary>
        /// Rejects the request unless the session is synced, a real student is chosen and no
        /// signature exists yet; each case shows a dialog and returns false. Online, it loads
        /// signature contacts and pushes a contacts screen for the session's StdID and NSiteID.
        /// </summary>
        private async Task<bool> RequestSignature()
        {
            if (!tmpSession.Synced)
            {
                AlertDialog.Builder errMsg = new AlertDialog.Builder(Activity);
                errMsg.SetTitle("Error").SetMessage("To send a signature request for a session that session must be synced first.").SetPositiveButton("OK", (o, eventArgs) =>
                {
                    errMsg.Dispose();
                }).SetCancelable(true).Show();
                return false;
            }

            if (_student == null || string.IsNullOrEmpty(_student.StdID))
            {
                AlertDialog.Builder errMsg = new AlertDialog.Builder(Activity);
                errMsg.SetTitle("Error").SetMessage("Please select a student first.").SetPositiveButton("OK", (o, eventArgs) =>
                {
                    errMsg.Dispose();
                }).SetCancelable(true).Show();
                return false;
            }

            if (!string.IsNullOrEmpty(tmpSession.Signature))
            {
                AlertDialog.Builder errMsg = new AlertDialog.Builder(Activity);
                errMsg.SetTitle("Error").SetMessage("Session is already signed.").SetPositiveButton("OK", (o, eventArgs) =>
                {
                    errMsg.Dispose();
                }).SetCancelable(true).Show();
                return false;
            }

            AndHUD.Shared.Show(Activity, "");
            try
            {
                if (GalbeliaService.Instance.IsConnected())
                {
                    SignatureContactsManager contactsHelper = new SignatureContactsManager();
                    await contactsHelper.LoadData();
                    // The contacts screen is built for tmpSession.StdID and NSiteID, which
                    // SerializeSession or the student spinner last wrote.
                    var contactsFragment = await ContactsFragment.NewInstance(ItemStore.Instance, contactsHelper, tmpSession.StdID, tmpSession.NSiteID);
                    AndHUD.Shared.ShowSuccess(Activity);

                    ((MainActivity)Activity).PushFragment(contactsFragment);
                }
                else
                {
                    Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Unable to connect to the internet, to use this feature you must be online.", ToastLength.Long).Show());
                }
            }
            catch (Exception)
            {
                AndHUD.Shared.Dismiss();
                Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Long).Show());
            }
            // Returns true once the three checks pass, whether or not the contacts screen opened.
            // The menu handlers ignore the returned task.
            return true;
        }

        /// <summary>
        /// Ignores any result other than Ok. A signature result is stored in tmpSession and saved
        /// at once, and the screen closes if the save succeeds.
        /// </summary>
        public override async void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode != (int)Android.App.Result.Ok)
                return;

            if (requestCode == SIGNATURE_REQUEST_CODE)
            {
                var signature = data.GetStringExtra(SignatureFragment.ExtraSignature);
                var titleOfSigner = data.GetStringExtra(SignatureFragment.ExtraTitleOfSigner);
                tmpSession.Signature = signature;
                // An empty or missing title from the signature screen keeps the title the session
                // already had.
                if(!string.IsNullOrEmpty(titleOfSigner))
                {
                    tmpSession.SigneeTitle = titleOfSigner;
                }
                
                // No SerializeSession here. The values serialized in SignSession, before the
                // signature screen opened, are the ones saved.
                if (await SaveSession(true))
                {
                    ((MainActivity)Activity).PopFragment();
                }
            }
        }


        /// <summary>
        /// Pushes tmpSession into the widgets, selects the matching student, and enables or locks
        /// the inputs depending on whether the session is signed.
        /// </summary>
        private void SetDefaultValues()
        {
            int index = 0;
            if (orgSession.ID > 0)
            {
                //Absence
                index = Array.IndexOf(_absentees, tmpSession.WhoWasAbsent);
                _mAbsenteeSpinner.SetSelection(index);

                if (!string.IsNullOrEmpty(tmpSession.WhoWasAbsent))
                {
                    _absenceReasons = ItemStore.Instance.GetAbsenceReasons()[tmpSession.WhoWasAbsent].ToList();
                    index = _absenceReasons.IndexOf(tmpSession.AbsenceReason);
                }
                _mDOSTextView.Text = tmpSession.strDOS;

            }
            // The date field ends up showing DOS in short date form for both new and stored
            // sessions.
            _mDOSTextView.Text = tmpSession.DOS.ToShortDateString();
            _mMissedTimeStepper.NumberValue = tmpSession.MissedTime;

            // Matches either the same IEPSCounter as _student, or the same StdID, ServiceType and
            // SiteID with a service range that contains DOS. With no _student, an option whose
            // IEPSCounter is "" also matches; with no match the index is -1.
            index = Array.FindIndex(_studentOptions, x => x.IEPSCounter == (_student?.IEPSCounter ?? "")
            || (x.StdID == tmpSession.StdID
            && x.ServiceType == tmpSession.ServiceType
            && x.SiteID == tmpSession.SiteID
            && Convert.ToDateTime(x.ServiceBegin) <= tmpSession.DOS && Convert.ToDateTime(x.ServiceEnd) >= tmpSession.DOS));

            _mStudSpinner.SetSelection(index);
            _mStudSpinner.Enabled = !_studLocked;
            _sigArea.Visibility = tmpSession.RequiresSig ? ViewStates.Visible : ViewStates.Invisible;

            // A signed session has every input disabled. An unsigned one has them enabled, except
            // that the student spinner stays disabled while _studLocked is true.
            if (string.IsNullOrEmpty(tmpSession.Signature))
            {
                _mStudSpinner.Enabled = !_studLocked;
                _mDOSTextView.Enabled = true;
                _mAbsenteeSpinner.Enabled = true;
                _mAbsentReasonSpinner.Enabled = true;

                _mMissedTimeStepper.Enabled = true;
            }
            else
            {
                _mStudSpinner.Enabled = false;
                _mDOSTextView.Enabled = false;
                _mAbsenteeSpinner.Enabled = false;
                _mAbsentReasonSpinner.Enabled = false;
                _mMissedTimeStepper.Enabled = false;
            }

            //if delete button is display
            if(_mMenuDeleteButton != null)
            {
                // Reapplies the rule from OnCreateView: delete is available only for stored
                // sessions.
                _mMenuDeleteButton.SetVisible(tmpSession.ID > 0);
            }
        }

        /// <summary>
        /// Copies the chosen student and the stepper value into tmpSession. ServiceRendered "N" and
        /// a fresh LastModified are written on every call, and _student must not be null.
        /// </summary>
        private void SerializeSession()
        {
            tmpSession.EmpID = Settings.EmpID.ToString();
            tmpSession.ServiceRendered = "N";
            tmpSession.LastModified = DateTime.Now;
            tmpSession.SiteID = _student.SiteID;
            tmpSession.NSiteID = _student.NSiteID;
            tmpSession.StdID = _student.StdID;
            tmpSession.Location = _student.ServiceLocation;
            tmpSession.StudStatus = _student.StudStatus;
            tmpSession.StudentName = _student.SName;
            tmpSession.MissedTime = _mMissedTimeStepper.NumberValue;
            // A missing title spinner or no selection keeps the session's title, or an empty
            // string, never null.
            tmpSession.SigneeTitle = _mSpinnerSigneeTitle?.SelectedItem?.ToString() ?? tmpSession.SigneeTitle ?? "";
        }

        /// <summary>
        /// Same flow as Toolbar_MenuItemClick for the options menu. It returns false after a failed
        /// mandate check and true after a validation error; otherwise it falls through to the base
        /// handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_save:
                    {
                        SerializeSession();
                        if (!ValidateAgainstMandate())
                            return false;

                        var validationResult = _sessionsManager.ValidateSession(tmpSession);
                        if (!string.IsNullOrEmpty(validationResult.Item2))
                        {
                            AlertDialog.Builder errMsg = new AlertDialog.Builder(Activity);
                            errMsg.SetTitle("Error").SetMessage(validationResult.Item2).SetCancelable(true).Show();
                            return true;
                        }
                        SaveSession(true).ContinueWith(result => { if (result.Result) ((MainActivity)Activity).PopFragment(); }, TaskScheduler.FromCurrentSynchronizationContext());
                        break;
                    }
                case Resource.Id.menu_sign:
                    SignSession();
                    break;

                case Resource.Id.menu_sign_request:
                    RequestSignature();
                    break;
                case Resource.Id.menu_delete:
                    DeleteSession();
                    break;
                case Resource.Id.action_settings:
                    break;
            }
            
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Shows a progress HUD and awaits the manager's save. Only "Success" returns true, so the
        /// callers pop the screen only in that case.
        /// </summary>
        private async Task<bool> SaveSession(bool confirm = false)
        {
            AndHUD.Shared.Show(Activity, "Saving...");

            var task = _sessionsManager.SaveSession(tmpSession, confirm);
            await task;
            if (task.IsCompleted)
            {
                AndHUD.Shared.Dismiss();
                switch (task.Result.Item1)
                {
                    case "Success":
                        if (invoiceMode)
                        {
                            InvoiceManager.Instance.RefreshStudentRow = true;
                        }
                        return true;
                    // A non-critical error returns false at once and asks the user. Yes runs the
                    // same save again and pops the screen itself on success.
                    case "NonCritError":
                        AndHUD.Shared.Dismiss();
                        var dilog = new AlertDialog.Builder(Activity);
                        dilog.SetTitle("Error").SetMessage($"There was an error while trying to save this session.\r\n {task.Result.Item2}.\r\nWould you like to save it anyways?")
                            .SetPositiveButton("Yes", async (o, eventArgs) =>
                            {
                                if (await SaveSession(true))
                                    ((MainActivity)Activity).PopFragment();
                            }).SetNegativeButton("No", (o, eventArgs) =>
                            {
                            }).Show();
                        break;
                    default:
                        // Any other result shows the manager's message, and the screen stays open.
                        new AlertDialog.Builder(Activity).SetCancelable(true).SetTitle("Error").SetMessage(task.Result.Item2).SetPositiveButton("OK", (sender, args) =>
                        {
                        }).Show();
                        return false;

                }
            }
            else
            {
                AndHUD.Shared.Dismiss();
                Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Sorry an error has occurred", ToastLength.Short).Show());
                return false;
            }
            return false;
        }

        /// <summary>
        /// Stores the reason at the chosen position. _absenceReasons must hold the same items as
        /// the adapter for the position to match.
        /// </summary>
        private void mAbsentReasonSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var item = _absenceReasons[e.Position];
            tmpSession.AbsenceReason = item;
            _mAbsentReasonSpinner.SetSelection(e.Position);
        }

        /// <summary>
        /// Stores the absentee, then refills the reason list in place from the absence-reason
        /// lookup, keyed by the absentee text. It then rebinds the reason spinner to that list.
        /// </summary>
        private void mAbsenteeSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            string item = e.Parent.GetItemAtPosition(e.Position).ToString();
            tmpSession.WhoWasAbsent = item;
            //load absence reasons for selected absentee
            _absenceReasons.Clear();
            _absenceReasons.AddRange(ItemStore.Instance.GetAbsenceReasons()[item]);

            _mAbsentReasonSpinner.Adapter = new ArrayAdapter<string>(Activity,
                Android.Resource.Layout.SimpleSpinnerItem, _absenceReasons);

            // Keeps the previously chosen reason when the new list contains it. Otherwise IndexOf
            // gives -1.
            var index = _absenceReasons.IndexOf(tmpSession.AbsenceReason);
            _mAbsentReasonSpinner.SetSelection(index);
            
            _sigArea.Visibility = tmpSession.RequiresSig ? ViewStates.Visible : ViewStates.Invisible;
            // Hides the sign and request items after the visibility above is set, so they stay
            // hidden after any absentee change.
            updateSignAreaDisplay();
        }

        /// <summary>
        /// Sets the date of service, then resets missed time to the scheduled minutes for that
        /// date. It then warns through ValidateAgainstMandate, but the date is kept even when it is
        /// out of range.
        /// </summary>
        private void OnDOSSet(object sender, Android.App.DatePickerDialog.DateSetEventArgs e)
        {
            if (_datePickerShown)
                return;
            _datePickerShown = true;
            tmpSession.DOS = e.Date;
            tmpSession.strDOS = e.Date.ToShortDateString();

            _mDOSTextView.Text = e.Date.ToShortDateString();

            if (_student == null || string.IsNullOrEmpty(_student.StdID))
                return;

            // Defaults to the student's mandated minutes and is replaced below when a schedule
            // entry matches.
            var serviceMinutes = _student.ServiceMinutes;

            //Calculate meeting time from schedule
            if (ItemStore.Instance.Schedules.Any())
            {
                // DayOfWeek counts Sunday as 0, so +1 matches schedules numbered Sunday 1 to
                // Saturday 7. For example, a Wednesday DOS gives 3 + 1 = 4. The entry must also
                // belong to the same IEPSCounter and have a date range that covers DOS.
                var schedItem = ItemStore.Instance.Schedules.FirstOrDefault(x => x.IEPSCounter == _student.IEPSCounter
                                                                                 && x.DayOfWeek == ((int)tmpSession.DOS.DayOfWeek) + 1
                                                                                 && tmpSession.DOS >= x.StartDate
                                                                                 && tmpSession.DOS <= x.EndDate);
                if (schedItem != null)
                {
                    // The missed time is the entry's length in whole minutes. For example, a 9:00
                    // start and a 9:45 end give 45.
                    serviceMinutes = (int)schedItem.EndTime.Subtract(schedItem.StartTime).TotalMinutes;
                }
            }

            // This overwrites any missed time already entered, each time a date is picked.
            _mMissedTimeStepper.NumberValue = serviceMinutes.ToString();
            ValidateAgainstMandate();
        }

        /// <summary>
        /// Makes the chosen option the session's student. It fills missed time only when the
        /// stepper is empty or "0", so a value already entered is kept.
        /// </summary>
        private void mStudSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var student = _studentOptions[e.Position];
            _student = student;
            tmpSession.StdID = student.StdID;
            tmpSession.ServiceType = student.ServiceType;

            if (string.IsNullOrEmpty(_mMissedTimeStepper.NumberValue) || _mMissedTimeStepper.NumberValue == "0")
            {
                tmpSession.MissedTime = student.ServiceMinutes.ToString();
                _mMissedTimeStepper.NumberValue = tmpSession.MissedTime;
            }

            _mStudSpinner.SetSelection(e.Position);

            // The signature area is hidden on every student change, whatever RequiresSig is.
            _sigArea.Visibility = ViewStates.Invisible;

            // Only "SE" mandates show the makeup cell. Its text depends on whether the session was
            // offered for substitution and whether a makeup date exists.
            if (_student != null && _student.ServiceType == "SE")
            {
                _madeupOnCell.Visibility = ViewStates.Visible;
                if (tmpSession.OfferedForSub)
                    _mMadeupOn.Text = string.IsNullOrEmpty(tmpSession.MakeupDate) ? "Session has been offered for substitution" : $"Substitution was done on {tmpSession.MakeupDate}";
                else
                    _mMadeupOn.Text = string.IsNullOrEmpty(tmpSession.MakeupDate) ? "Note that the duration of makeups must be <= to the missed time" : $"Made up on {tmpSession.MakeupDate}";

            }
            else
            {
                _madeupOnCell.Visibility = ViewStates.Gone;
            }
            updateSignAreaDisplay();
        }

        /// <summary>
        /// Hides both sign items whenever it is called. The null check covers calls made before the
        /// toolbar menu items are looked up.
        /// </summary>
        private void updateSignAreaDisplay()
        {
            if (_mMenuSignButton != null)
            {
                _mMenuSignButton.SetVisible(false);
                _mMenuSigRequestButton.SetVisible(false);
            }
        }

        /// <summary>
        /// Fails when no student is chosen, or when DOS is outside the student's ServiceBegin to
        /// ServiceEnd range. For example, with a range of 9/1 to 6/30, a DOS of 7/5 shows the
        /// dialog and returns false.
        /// </summary>
        private bool ValidateAgainstMandate()
        {
            if (!StudentSelected())
                return false;

            // ServiceBegin and ServiceEnd are strings, parsed with DateTime.Parse under the
            // current culture.
            if (tmpSession.DOS < DateTime.Parse(_student.ServiceBegin) || tmpSession.DOS > DateTime.Parse(_student.ServiceEnd))
            {
                var msgBuilder = new AlertDialog.Builder(Activity);

                msgBuilder.SetTitle("Invalid Mandate").SetMessage("The date you have chosen is out of range for this mandate (" + _student.ServiceBegin + "-" + _student.ServiceEnd + ")\r\nPlease select a valid mandate/date of service")
                    .SetCancelable(true).SetPositiveButton("OK", (s, e) => { }).Show();
                return false;
            }

            return true;
        }

        private bool StudentSelected()
        {
            // Before OnResume this always returns true, even with no student chosen. After
            // OnResume, a missing StdID (the placeholder included) shows a toast and returns
            // false.
            if (string.IsNullOrEmpty(_student?.StdID) && _finishedRendering)
            {
                Toast.MakeText(Activity, "Please select a student first", ToastLength.Short).Show();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Required by IOnItemSelectedListener. The spinners use their ItemSelected event handlers
        /// instead, so this and OnNothingSelected do nothing.
        /// </summary>
        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {

        }

        public void OnNothingSelected(AdapterView parent)
        {

        }

        /// <summary>
        /// Builds the fragment. Edits go to session.Copy(), while orgSession keeps the given
        /// instance. In invoice mode it saves through the invoice manager; otherwise through
        /// ItemStore's manager.
        /// </summary>
        public static SessionAbsentDetailFragment GetSessionAbsentDetailFragment(StdSession session, Student student, string backStackTag = null, bool invoiceMode = false)
        {
            var fragment = new SessionAbsentDetailFragment()
            {
                tmpSession = session.Copy(),
                orgSession = session,
                _student = student,
                _studLocked = student != null,
                _backStackTag = backStackTag,
                invoiceMode = invoiceMode,
                _sessionsManager = invoiceMode ? InvoiceManager.Instance.SessionsManager : ItemStore.Instance.SessionsManager
            };

            // For a stored session with no student given, finds a student with the same StdID,
            // ServiceType and SiteID whose service range covers DOS. When one is found, the
            // student is locked in.
            if (student == null && session.ID > 0)
            {
                var foundStd = ItemStore.Instance.GetStudents().FirstOrDefault(x => x.StdID == session.StdID
                                                                             && x.ServiceType == session.ServiceType
                                                                             && x.SiteID == session.SiteID
                                                                             && Convert.ToDateTime(x.ServiceBegin) <= session.DOS && Convert.ToDateTime(x.ServiceEnd) >= session.DOS);
                if (foundStd != null)
                {
                    fragment._student = foundStd;
                    fragment._studLocked = true;
                }
            }
            return fragment;
        }

        /// <summary>
        /// Closes the signature activity started with SIGNATURE_REQUEST_CODE, then leaves this
        /// screen without saving here.
        /// </summary>
        public void SignatureSaved(string signature)
        {
            Activity.FinishActivity(SIGNATURE_REQUEST_CODE);
            ((MainActivity)Activity).PopFragment();
        }

        /// <summary>
        /// Marks the first render as finished, so that StudentSelected starts warning about a
        /// missing student.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            _finishedRendering = true;
        }

        /// <summary>
        /// Leaves the screen without serializing or saving the working copy.
        /// </summary>
        public void BackButtonPressed()
        {
            ((MainActivity)Activity).PopFragment();
            
        }
    }
}
