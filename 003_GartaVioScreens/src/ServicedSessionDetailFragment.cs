/*
 * Edits one service session for one student, and saves, deletes, signs or requests a signature for
 * it. A static factory builds the fragment from the session passed in and an editable object
 * returned by its Copy(). The view's widget handlers write each change into tmpSession, and
 * SerializeSession fills in the rest from the chosen student and widgets just before validation,
 * saving or signing. The student, location, signee, absence and reason spinners are each backed by
 * an array built in the same order as the spinner's items, so a spinner position indexes its array
 * directly. After a successful save or delete, UpdateParentAbsence rewrites the MakeupDate of any
 * linked absence session.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Graphics;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using Android;
using GartaVio.Interfaces;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using Microsoft.AppCenter.Crashes;
using Android.Preferences;
using Android.Graphics.Drawables;
using Android.Util;
using System.Collections.Generic;
using Android.Runtime;
using Android.Text;
using AndroidHUD;
using GartaVio.Classes;
using GartaVio.Views;
using AndroidX.AppCompat.Content.Res;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using System.Threading.Tasks;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace GartaVio.Screens
{
    /// <summary>
    /// Implements ITextEdited, ISelectableGoals and IBackButtonWarning so the text editor, goal
    /// list and back navigation can hand their results back to this screen.
    /// </summary>
    public class ServicedSessionDetailFragment : AndroidX.Fragment.App.Fragment,
        ITextEdited, ISelectableGoals, IBackButtonWarning
    {
        /// <summary>
        /// Tag passed to the progress helper and text entry fragments this screen opens, marking it
        /// as their caller.
        /// </summary>
        public const string ServicedSessionFragmentTag = "servicedSessionTag";
        /// <summary>
        /// orgSession is the session handed to the factory; tmpSession is the object returned by
        /// its Copy() and receives every edit. orgSession is read for its StdID when building the
        /// student list and for its AbsenceID when relinking absences.
        /// </summary>
        private StdSession orgSession, tmpSession;
        private Student _student;
        /// <summary>
        /// Default location choices, used until UpdateLocations replaces the array with the list
        /// for the selected student; the location spinner's positions index this array.
        /// </summary>
        private string[] _locations = new string[] { "Center FENTAVIK", "Home", "Private Practice", "School", "Summer Location", "Remote", "Offsite Consultation" };
        /// <summary>
        /// True when the factory was given or found the student; it keeps the student spinner
        /// disabled.
        /// </summary>
        private bool _studLocked;
        /// <summary>
        /// Starts true for new sessions (ID 0). Saved sessions open read-only until the Save/Edit
        /// menu item is tapped once.
        /// </summary>
        private bool _editMode;

        #region Menu

        /// <summary>
        /// Looked up from the toolbar menu in OnCreateView, and again from OnCreateOptionsMenu if
        /// that runs; UpdateSignArea and UpdateMenuTitle change their titles, icons and visibility.
        /// </summary>
        private IMenu _menu;
        private IMenuItem _mMenuSaveButton;
        private IMenuItem _mMenuSignButton;
        private IMenuItem _mMenuSigRequestButton;
        private IMenuItem _mMenuDeleteButton;

        #endregion

        #region UI Elements
        private Spinner  _mStudSpinner, _mLocationSpinner, _mSpinnerSigneeTitle,
            _mMakeupReason,_mAbsenceDate;
        private Button _mProgressPicker , _signatureContacts;
        private TextView _mDOSTextView, _mStartTimeTextView, _mGoalsTextView,
        _mProgressTextView;
        private NumberStepper _mDurationStepper;
        private LinearLayout _sigArea, _mGoalsCell, _mMakeupOptionCell, _mAbsenceDateCell, _mMakeupReasonCell;
        private RadioGroup _mGroupSize;
        private ToggleButton _mMakeupOption;

        #endregion

        /// <summary>
        /// When true, the invoice SessionsManager is used, and a successful save or delete sets
        /// InvoiceManager.Instance.RefreshStudentRow.
        /// </summary>
        private bool invoiceMode;
        private SessionsManager _sessionsManager;
        /// <summary>
        /// Set once the user picks a time. After that, schedule lookups from the student spinner
        /// and SetDefaultValues no longer run.
        /// </summary>
        private bool startTimeChanged;
        /// <summary>
        /// FirstName of the placeholder signee at index 0; the signee handler compares against it
        /// to clear the signer.
        /// </summary>
        private const string DefaultSignerTitle = "Select Title of Signer";
        /// <summary>
        /// Request code for SignatureActivity; OnActivityResult acts only on results that carry
        /// this code.
        /// </summary>
        private const int SIGNATURE_REQUEST_CODE = 1;
        /// <summary>
        /// Kept in the same order as the student spinner's labels, so a spinner position indexes it
        /// directly.
        /// </summary>
        private Student[] _studentOptions;
        private string[] _makeupReasons;
        /// <summary>
        /// Index 0 is a placeholder whose DOS is DateTime.MinValue, matching the "Select absence"
        /// item.
        /// </summary>
        private StdSession[] _absenceSessions;
        /// <summary>
        /// Index 0 is the DefaultSignerTitle placeholder with an empty ContactID.
        /// </summary>
        private ContactStudent[] _signeeContacts;
        /// <summary>
        /// Lets the date picker callback apply the chosen date once per dialog; it is reset just
        /// before each Show.
        /// </summary>
        private bool _datePickerShown;
        /// <summary>
        /// False until OnResume; StudentSelected shows its toast only once this is true.
        /// </summary>
        private bool _finishedRendering;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // RetainInstance keeps this fragment instance, and with it tmpSession and the edit
            // state, when the Activity is recreated.
            this.RetainInstance = true;

            var view = inflater.Inflate(Resource.Layout.sessionDetailFragment, container, false);
            var toolbar = view.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            // The menu comes from the toolbar inside this layout; OnCreateOptionsMenu repeats the
            // same setup if the options menu is inflated.
            toolbar.InflateMenu(Resource.Menu.menu_saveSessionSettings);
            _menu = toolbar.Menu;
            _mMenuSaveButton = _menu.FindItem(Resource.Id.menu_save);
            _mMenuSignButton = _menu.FindItem(Resource.Id.rbtnSign);
            _mMenuSigRequestButton = _menu.FindItem(Resource.Id.rbtnRequestSignature);
            _mMenuDeleteButton = _menu.FindItem(Resource.Id.btnDelete);

            // The sign item has three states: no signature with a pending request shows the edit
            // icon, no signature and no request the create icon, and a stored signature the done
            // icon with the title "Signed".
            var signTitle = string.IsNullOrEmpty(tmpSession.Signature) ? "Sign" : "Signed";
            var signIcon = string.IsNullOrEmpty(tmpSession.Signature) ?
                                       (SignatureRequestManager.SignatureRequestForRecord(tmpSession) ? Resource.Drawable.ic_edit_white_48dp : Resource.Drawable.baseline_create_black_48) :
                                        Resource.Drawable.ic_done_white_48dp;
            _mMenuSignButton.SetIcon(signIcon).SetTitle(signTitle);
            _mMenuSignButton.SetVisible(tmpSession.RequiresSig);

            // Delete is offered only for stored sessions, whose ID is above 0.
            _mMenuDeleteButton.SetVisible(tmpSession.ID > 0);
            UpdateMenuTitle();

            // Toolbar clicks go to Toolbar_MenuItemClick, which carries out the same actions as
            // OnOptionsItemSelected.
            toolbar.MenuItemClick += Toolbar_MenuItemClick;

            _mDOSTextView = view.FindViewById<TextView>(Resource.Id.sessionDetailFragment_dosTextView);
            _mStartTimeTextView = view.FindViewById<TextView> (Resource.Id.sessionDetailFragment_startTimeTextView);
            _mProgressTextView = view.FindViewById<TextView>(Resource.Id.sessionDetailFragment_progresstextView);
            _mGoalsTextView = view.FindViewById<TextView>(Resource.Id.sessionDetailFragment_goalsTextView);
            _mAbsenceDate = view.FindViewById<Spinner>(Resource.Id.sessionDetailFragment_absenceDateSpinner);
            _mStudSpinner = view.FindViewById<Spinner>(Resource.Id.sessionDetailFragment_studentSpinner);
            _mSpinnerSigneeTitle = view.FindViewById<Spinner>(Resource.Id.sessionDetailFragment_titleOfSigner);
            _mLocationSpinner = view.FindViewById<Spinner>(Resource.Id.sessionDetailFragment_locationSpinner);
            _mMakeupReason = view.FindViewById<Spinner>(Resource.Id.sessionDetailFragment_MakeupReason);
            _mDurationStepper = view.FindViewById<NumberStepper>(Resource.Id.sessionDetailFragment_durationStepper);

            _sigArea = view.FindViewById<LinearLayout>(Resource.Id.sessionDetailFragment_signArea);
            _mGoalsCell = view.FindViewById<LinearLayout>(Resource.Id.sessionDetailFragment_goalCell);
            _mMakeupOptionCell = view.FindViewById<LinearLayout>(Resource.Id.viewMakeupOption);
            _mAbsenceDateCell = view.FindViewById<LinearLayout>(Resource.Id.viewAbsenceDate);
            _mMakeupReasonCell = view.FindViewById<LinearLayout>(Resource.Id.viewMakeupReason);
            _mMakeupOption = view.FindViewById<ToggleButton>(Resource.Id.sessionDetailFragment_makeupOption);

            _mProgressPicker = view.FindViewById<Button>(Resource.Id.sessionDetailFragment_addProgress);
            _mGroupSize = view.FindViewById<RadioGroup>(Resource.Id.sessionDetailFragment_radioGroup);
            _signatureContacts = view.FindViewById<Button>(Resource.Id.recordSign_signaturecontacts);

            // The plus-one icon matches Settings.DarkTheme: white on the dark theme, black
            // otherwise.
            var drw = AndroidX.Core.Content.ContextCompat.GetDrawable(Activity, Settings.DarkTheme ?
                    Resource.Drawable.ic_exposure_plus_1_white_48dp :
                    Resource.Drawable.ic_exposure_plus_1_black_48dp);

            _mProgressPicker.SetCompoundDrawablesWithIntrinsicBounds(drw, null, null, null);

            // Candidates exclude service types "RC" and "RCA" and keep only students whose
            // IepStatus is "2".
            _studentOptions = ItemStore.Instance.GetStudents().Where(x => x.ServiceType != "RC" && x.ServiceType != "RCA" && x.IepStatus == "2").ToArray();

            // When the candidates span more than one service type, each spinner label adds the
            // type after the name, for example "SName SE" instead of "SName".
            bool multipleServiceTypes = _studentOptions.Select(x => x.ServiceType).Distinct().Count() > 1;
            // A session with no StdID is new: the list is narrowed to current students whose EmpID
            // is the signed-in employee, and a "Select student" placeholder goes in position 0.
            // The placeholder sets only SName and ServiceEnd (tomorrow's date).
            if (string.IsNullOrEmpty(orgSession.StdID))
            {
                var studentsBelongToEmp = _studentOptions.Where(x => x.Current && x.EmpID == Settings.EmpID.ToString());
                _studentOptions = studentsBelongToEmp.Prepend(new Student[] { new Student() { SName = "Select student", ServiceEnd = DateTime.Today.AddDays(1).ToShortDateString() } }).ToArray();
            }
                
            // Labels are built in the same order as _studentOptions, so the selected position
            // indexes the array.
            var studentOptionsList = _studentOptions.Select(x => x.SName + (multipleServiceTypes ? " " + x.ServiceType : "")).ToArray();
            _mStudSpinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, studentOptionsList);
            // Copies the chosen student's IDs, service type, status and name into tmpSession, then
            // refreshes the makeup, signature and location areas, which all read _student. A
            // schedule is looked up only while the user has not picked a time and StartTime is
            // still DateTime.MinValue.
            _mStudSpinner.ItemSelected += (sender, args) =>
            {
                _student = _studentOptions[args.Position];
                tmpSession.StdID = _student.StdID;
                tmpSession.SiteID = _student.SiteID;
                tmpSession.NSiteID = _student.NSiteID;
                tmpSession.ServiceType = _student.ServiceType;
                tmpSession.StudStatus = _student.StudStatus;
                tmpSession.StudentName = _student.SName;
                UpdateMakeupArea();
                UpdateSignArea();
                UpdateLocations();
                if (!startTimeChanged && tmpSession.StartTime == DateTime.MinValue)
                {
                    CheckForSchedule(tmpSession.DOS);
                }
            };

            _mLocationSpinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, _locations);
            // UpdateSignArea and UpdateSignees run after Location is stored because the signee
            // list is built from tmpSession.
            _mLocationSpinner.ItemSelected += (sender, e) =>
            {
                tmpSession.Location = _mLocationSpinner.SelectedItem.ToString();
                UpdateSignArea();
                UpdateSignees();
            };
            // Three cases by position: the placeholder clears both the title and SignerID; a
            // contact with ContactID "0" sets only the title and leaves SignerID as it was; any
            // other contact sets both.
            _mSpinnerSigneeTitle.ItemSelected += async (sender, args) =>
            {
                var selectedSigneeContact = _signeeContacts[args.Position];
                if ((selectedSigneeContact?.FirstName?.Trim() ?? "") == DefaultSignerTitle)
                {
                    tmpSession.SigneeTitle = "";
                    tmpSession.SignerID = "";
                }
                else if (selectedSigneeContact.ContactID == "0")
                {
                    tmpSession.SigneeTitle = selectedSigneeContact.Title;
                }
                else
                {
                    tmpSession.SignerID = selectedSigneeContact.ContactID;
                    tmpSession.SigneeTitle = selectedSigneeContact.Title;
                }

            };
            // Does nothing while no student is chosen once rendering has finished.
            _mDOSTextView.Click += (sender, args) =>
            {
                if (!StudentSelected())
                    return;
                // The callback stores the date, rereads any schedule for the new weekday,
                // refreshes the absence list if it is showing, and warns when the date is outside
                // the mandate; the date is kept even when that check fails.
                var datePicker = new DatePickerDialog(Activity, (o, e) =>
                {
                    if (_datePickerShown)
                        return;
                    _datePickerShown = true;
                    tmpSession.DOS = e.Date;
                    tmpSession.strDOS = e.Date.ToShortDateString();
                    _mDOSTextView.Text = e.Date.ToShortDateString();
                    CheckForSchedule(e.Date);
                    if (_mAbsenceDate.Visibility == ViewStates.Visible)
                        UpdateAbsencesForMakeup();
                    ValidateAgainstMandate();
                }, tmpSession.DOS.Year, tmpSession.DOS.Month - 1, tmpSession.DOS.Day);

                datePicker.DatePicker.CalendarViewShown = true;
                // Reset just before Show so the callback accepts the first date set on this
                // dialog.
                _datePickerShown = false;
                datePicker.Show();
            };

            // The contacts screen is opened for tmpSession.StdID, so a student is required;
            // without one an error is shown and the signee spinner returns to its placeholder.
            _signatureContacts.Click += async (sender, args) =>
            {
                if (_student == null)
                {
                    var errMsg = new AlertDialog.Builder(Activity);
                    errMsg.SetTitle("Error").SetMessage("Please select a student first.").SetPositiveButton("OK", (o, eventArgs) => errMsg.Dispose()).SetCancelable(true).Show();
                    _mSpinnerSigneeTitle.SetSelection(0);
                    return;
                }
                // The HUD is dismissed by the finally block on every exit from the try, including
                // the offline return.
                AndHUD.Shared.Show(Activity, "", -1, AndroidHUD.MaskType.Black);

                try
                {

                    // Adding contacts needs a connection; offline, a toast is shown and the signee
                    // spinner goes back to its placeholder.
                    if (!GalbeliaService.Instance.IsConnected())
                    {
                        Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Unable to connect to the internet, to add new contacts you must be online.", ToastLength.Long).Show());
                            _mSpinnerSigneeTitle.SetSelection(0);
                        return;
                    }

                        SignatureContactsManager mngr = new SignatureContactsManager();
                        // DOS is handed to the manager only when set; a session still at
                        // DateTime.MinValue leaves the manager's DOS unchanged.
                        if (tmpSession.DOS != DateTime.MinValue)
                            mngr.DOS = tmpSession.DOS;
                        await mngr.LoadData();

                        // For a Home location the site argument is 0, otherwise the session's
                        // NSiteID.
                        var frag = await ContactsFragment.NewInstance(ItemStore.Instance, mngr, tmpSession.StdID,tmpSession.Location == "Home" ? 0: tmpSession.NSiteID, true, false, true);
                        AndHUD.Shared.ShowSuccess(Activity);
                        ((MainActivity)Activity).PushFragment(frag);
                        mngr = null;
                }
                catch (Exception e)
                {
                    Toast.MakeText(Activity, "Sorry an error has occurred.\r\n" + e.Message, ToastLength.Long).Show();
                    return;
                }
                finally
                {
                    AndHUD.Shared.Dismiss();
                }

            };

            _mStartTimeTextView.Click += (sender, args) =>
            {
                // API level 20 and below get IntervalTimePickerDialog, which steps minutes by
                // Settings.SessionsMinuteInterval; newer versions use the platform
                // TimePickerDialog. Both report to TimeSet.
                if ((int)Android.OS.Build.VERSION.SdkInt <= 20)
                {
                    IntervalTimePickerDialog.IntervalTimePickerDialogInstance(Activity, TimeSet, Settings.SessionsMinuteInterval, tmpSession.StartTime.Hour, tmpSession.StartTime.Minute, false).Show();
                }
                else
                {
                    var timePicker = new TimePickerDialog(Activity, TimeSet,
                    tmpSession.StartTime.Hour, tmpSession.StartTime.Minute, false);
                    timePicker.Show();
                }
            };

            // Stores the checked radio button's text. SetDefaultValues reads it back with
            // Convert.ToInt32 and checks child GroupSize minus 1, so the button texts must be the
            // numbers 1, 2, 3 and so on in child order for a reopened session to show the same
            // size.
            _mGroupSize.CheckedChange += (sender, args) =>
            {
                tmpSession.GroupSize = _mGroupSize.FindViewById<RadioButton>(_mGroupSize.CheckedRadioButtonId).Text;
            };

            // Opens the goal list with this fragment as the ISelectableGoals target; the selection
            // comes back through GoalsSelected.
            _mGoalsCell.Click += (sender, args) =>
            {
                if (_student != null && !string.IsNullOrEmpty(_student.StdID))
                {
                    var frg = GoalListFragment.GoalListFragmentInstance(this, tmpSession.StdID, tmpSession.ServiceType, tmpSession.GoalsWithAccuracy);
                    ((MainActivity)this.Activity).PushFragment(frg);
                }
                else
                {
                    Toast.MakeText(this.Activity, "Please select a student first", ToastLength.Short).Show();
                }
            };

            _mProgressPicker.Click += (sender, args) =>
            {
                DisplayProgress();
            };

            // Empty progress goes through DisplayProgress, which may open a template helper.
            // Existing text opens the plain text editor with that text, and the edit comes back
            // through TextEdited.
            _mProgressTextView.Click += (sender, args) =>
            {
                if (string.IsNullOrEmpty(tmpSession.Progress))
                {
                    DisplayProgress();
                }
                else
                {
                    var frag = TextEntryFragment.TextEntryFragmentInstance(tmpSession.Progress, this, ServicedSessionFragmentTag);
                    ((MainActivity)Activity).PushFragment(frag);
                }
            };

            // An empty stepper value is stored as 0 minutes.
            _mDurationStepper.NumberChanged += (s) =>
            {
                tmpSession.Duration = !string.IsNullOrEmpty(s) ? Convert.ToInt32(s) : 0;
            };

            // Turning the option on shows the absence list, and shows the reason list only when
            // the student's EmpID is the signed-in employee. Turning it off clears AbsenceID,
            // AbsenceReason and MakeupDate and resets both spinners to their placeholders.
            _mMakeupOption.CheckedChange += (sender, e) =>
            {
                if (e.IsChecked)
                {
                    _mAbsenceDateCell.Visibility = ViewStates.Visible;
                    _mMakeupReasonCell.Visibility = (_student != null && !string.IsNullOrEmpty(_student.StdID) && _student.EmpID == Settings.EmpID.ToString()) ? ViewStates.Visible : ViewStates.Gone;
                    UpdateAbsencesForMakeup();
                    UpdateMakeupReasons();
                }
                else
                {
                    tmpSession.AbsenceID = 0;
                    tmpSession.AbsenceReason = "";
                    tmpSession.MakeupDate = "";
                    _mAbsenceDate.SetSelection(0);
                    _mMakeupReason.SetSelection(0);
                    _mAbsenceDateCell.Visibility = ViewStates.Gone;
                    _mMakeupReasonCell.Visibility = ViewStates.Gone;
                }
            };

            // Position 0 is the placeholder whose DOS is DateTime.MinValue, so picking it unlinks
            // the absence by setting AbsenceID to 0; other positions link to that absence's
            // RecNum.
            _mAbsenceDate.ItemSelected += (sender, e) =>
            {
                var absenceSession = _absenceSessions[e.Position];
                if (absenceSession.DOS > DateTime.MinValue)
                {
                    tmpSession.AbsenceID = absenceSession.RecNum;
                }
                else
                {
                    tmpSession.AbsenceID = 0;
                }
            };

            _mMakeupReason.ItemSelected += (sender, e) =>
            {
                // Position 0 maps to the empty string that UpdateMakeupReasons puts first, meaning
                // no reason.
                tmpSession.AbsenceReason = _makeupReasons[e.Position];
            };

            // In invoice mode the session's errors are listed, showing the Item2 text of each
            // tuple.
            if (invoiceMode)
            {
                if (tmpSession?.Errors?.Length > 0)
                {
                    view.FindViewById<ListView>(Resource.Id.sessionInfoFragment_errorListView).Adapter = new ArrayAdapter<string>(Activity, Resource.Layout.monthlyInvoiceRow, tmpSession.Errors.Select(x => x.Item2).ToArray());
                }

            }

            // Fills the widgets from tmpSession once all handlers are attached; OnResume calls it
            // again.
            SetDefaultValues();

            return view;
        }

        /// <summary>
        /// Combines the date of DOS with the picked hour and minute, so 14:30 picked for a session
        /// becomes its DOS date at 14:30:00. Setting startTimeChanged stops later schedule lookups
        /// from replacing it.
        /// </summary>
        private void TimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            tmpSession.StartTime = new DateTime(tmpSession.DOS.Year, tmpSession.DOS.Month, tmpSession.DOS.Day, e.HourOfDay, e.Minute, 0);
            _mStartTimeTextView.Text = tmpSession.StartTime.ToShortTimeString();
            startTimeChanged = true;
        }

        /// <summary>
        /// Handles the toolbar inside this layout with the same steps as OnOptionsItemSelected.
        /// </summary>
        private void Toolbar_MenuItemClick(object sender, AndroidX.AppCompat.Widget.Toolbar.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                // In view mode the first tap only switches to edit mode. In edit mode saving then
                // runs SerializeSession, the mandate date check and the manager's ValidateSession,
                // where a non-empty Item2 is an error, and only then saves.
                case Resource.Id.menu_save:
                    if (!_editMode)
                    {
                        _editMode = true;
                        UpdateMenuTitle();
                        EnableControls(true);
                        return;
                    }
                    // Without a student there is nothing to serialize, so the tap is ignored.
                    if (_student == null)
                        return;
                    SerializeSession();
                    if (!ValidateAgainstMandate())
                        return;
                    var validationResult = _sessionsManager.ValidateSession(tmpSession);
                    if (!string.IsNullOrEmpty(validationResult.Item2))
                    {
                        AlertDialog.Builder err = new AlertDialog.Builder(Activity);
                        err.SetTitle("Error").SetMessage(validationResult.Item2).SetCancelable(true).Show();
                        return;
                    }
                    // The continuation runs on the UI thread, so on success it pops the fragment
                    // there.
                    SaveSession(true).ContinueWith((result) =>
                    {
                        if (result.Result)
                            ((MainActivity)Activity).PopFragment(null);
                        else Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Short).Show());
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                    return;
                // Sign, request and delete run whether or not edit mode is on.
                case Resource.Id.rbtnSign:
                    SignSession();
                    return;
                case Resource.Id.rbtnRequestSignature:
                    RequestSignature();
                    return;
                case Resource.Id.btnDelete:
                    DeleteSession();
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Sets up the same menu state as OnCreateView when the options menu is inflated, and
        /// points the menu fields at these items.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.menu_saveSessionSettings, menu);
            _menu = menu;
            _mMenuSaveButton = _menu.FindItem(Resource.Id.menu_save);
            _mMenuSignButton = menu.FindItem(Resource.Id.rbtnSign);
            _mMenuSigRequestButton = menu.FindItem(Resource.Id.rbtnRequestSignature);
            _mMenuDeleteButton = menu.FindItem(Resource.Id.btnDelete);

            var title = string.IsNullOrEmpty(tmpSession.Signature) ? "Sign" : "Signed";
            var icon = string.IsNullOrEmpty(tmpSession.Signature) ?
                                       (SignatureRequestManager.SignatureRequestForRecord(tmpSession) ? Resource.Drawable.ic_edit_white_48dp : Resource.Drawable.baseline_create_black_48) :
                                        Resource.Drawable.ic_done_white_48dp;
            _mMenuSignButton.SetIcon(icon).SetTitle(title);
            _mMenuSignButton.SetVisible(tmpSession.RequiresSig);

            _mMenuDeleteButton.SetVisible(tmpSession.ID > 0);
            UpdateMenuTitle();
        }

        /// <summary>
        /// Returns false when saving is blocked by a missing student or an out-of-mandate date, and
        /// true after showing a validation error; otherwise the item is passed on to the base
        /// class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_save:
                    if (!_editMode)
                    {
                        _editMode = true;
                        UpdateMenuTitle();
                        EnableControls(true);
                        return true;
                    }
                    if (_student == null)
                        return false;
                    SerializeSession();
                    if (!ValidateAgainstMandate())
                        return false;
                    var validationResult = _sessionsManager.ValidateSession(tmpSession);
                    if (!string.IsNullOrEmpty(validationResult.Item2))
                    {
                        AlertDialog.Builder err = new AlertDialog.Builder(Activity);
                        err.SetTitle("Error").SetMessage(validationResult.Item2).SetCancelable(true).Show();
                        return true;
                    }
                    SaveSession(true).ContinueWith((result) =>
                    {
                        if (result.Result)
                            ((MainActivity)Activity).PopFragment(null);
                        else Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Short).Show());
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                    break;
                case Resource.Id.rbtnSign:
                    SignSession();
                    break;

                case Resource.Id.rbtnRequestSignature:
                    RequestSignature();
                    break;
                case Resource.Id.btnDelete:
                    DeleteSession();
                    break;
                default:
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Edit mode shows Save with the save icon; view mode shows Edit with the edit icon.
        /// </summary>
        private void UpdateMenuTitle()
        {
            if (_editMode)
            {
                _mMenuSaveButton.SetTitle("Save");
                _mMenuSaveButton.SetIcon(Android.Resource.Drawable.IcMenuSave);
                return;
            }
            _mMenuSaveButton.SetTitle("Edit");
            _mMenuSaveButton.SetIcon(Android.Resource.Drawable.IcMenuEdit);

        }

        /// <summary>
        /// Applies a signature only for an OK result with SIGNATURE_REQUEST_CODE. The title
        /// replaces the stored one only when not empty, and SignerID only when it parses to a
        /// number above 0; the session is then saved and the screen closed on success.
        /// </summary>
        public async override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode != (int)Result.Ok)
                return;

            if (requestCode == SIGNATURE_REQUEST_CODE)
            {
                // Extras keyed by SignatureFragment's constants carry the drawn signature, the
                // signer's title and the signer ID back.
                var newSignature = data.GetStringExtra(SignatureFragment.ExtraSignature);
                var signatureTitle = data.GetStringExtra(SignatureFragment.ExtraTitleOfSigner);

                tmpSession.Signature = newSignature;
                if (!string.IsNullOrEmpty(signatureTitle))
                    tmpSession.SigneeTitle = signatureTitle;
                var sigID = data.GetStringExtra(SignatureFragment.ExtraSignerId);

                if (!string.IsNullOrEmpty(sigID) && Convert.ToInt32(sigID) > 0)
                    tmpSession.SignerID = sigID;
                if (await SaveSession(true))
                    ((MainActivity)Activity).PopFragment(null);
            }
        }

        /// <summary>
        /// Validates first, so a session that fails ValidateSession is not sent to the signature
        /// screen. The result comes back through OnActivityResult under SIGNATURE_REQUEST_CODE.
        /// </summary>
        private void SignSession()
        {
            SerializeSession();
            var validationResult = _sessionsManager.ValidateSession(tmpSession);
            if (!string.IsNullOrEmpty(validationResult.Item2))
            {
                AlertDialog.Builder err = new AlertDialog.Builder(Activity);
                err.SetTitle("Error").SetMessage(validationResult.Item2).SetCancelable(true).Show();
                return;
            }
            var intent = new Intent(Activity, typeof(SignatureActivity));
            // StartTime and EndTime were just set by SerializeSession, so the text reads like
            // "Session for name on date from 9:00 AM-9:45 AM".
            var displayText = $"Session for {tmpSession.StudentName} on {tmpSession.strDOS} from {tmpSession.StartTime.ToShortTimeString()}-{tmpSession.EndTime.ToShortTimeString()}";
            intent.PutExtra(SignatureFragment.ExtraDisplayText, displayText);
            intent.PutExtra(SignatureFragment.ExtraSignature, tmpSession.Signature);
            // Sends "Select title" when no signee title is stored, and an empty string when one
            // is.
            intent.PutExtra(SignatureFragment.ExtraTitleOfSigner, string.IsNullOrEmpty(tmpSession.SigneeTitle) ? "Select title" : "");
            intent.PutExtra(SignatureFragment.ExtraLocation, tmpSession.Location);
            intent.PutExtra(SignatureFragment.ExtraSignerId, tmpSession.SignerID);
            intent.PutExtra(SignatureFragment.ExtraDOS, tmpSession.DOS.ToShortDateString());
            intent.PutExtra(SignatureFragment.ExtraStdID, tmpSession.StdID);
            intent.PutExtra(SignatureFragment.ExtraSiteID, tmpSession.SiteID);
            intent.PutExtra(SignatureFragment.ExtraNSiteID, tmpSession.NSiteID);
            intent.PutExtra(SignatureFragment.ExtraSigType, "Session");
            intent.PutExtra(SignatureFragment.ExtraSignatureID, tmpSession.RecNum.ToString());
            StartActivityForResult(intent, SIGNATURE_REQUEST_CODE);
        }

        /// <summary>
        /// The outer try covers only building and showing the dialog; the Yes handler catches its
        /// own errors from the delete call.
        /// </summary>
        private void DeleteSession()
        {
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(Activity);
                alert.SetMessage("Are you sure you want to delete this session?").SetTitle("Delete?");
                alert.SetPositiveButton("Yes", async (o, eventArgs) =>
                 {
                     // The HUD covers the delete call and is dismissed on each outcome below.
                     AndHUD.Shared.Show(Activity, "Deleting session...", -1, MaskType.Clear);
                     Tuple<string, string> result;
                     try
                     {
                         result = await _sessionsManager.DeleteSession(tmpSession, true);
                     }
                     catch (Exception)
                     {
                         AndHUD.Shared.Dismiss();
                         Activity.RunOnUiThread(() => Toast.MakeText(Activity, $"Sorry an error has occurred.", ToastLength.Long).Show());
                         return;
                     }
                     // "Success" updates linked absences, flags the invoice row for refresh and
                     // closes the screen; any other Item1 shows Item2 in a toast.
                     if (result.Item1 == "Success")
                     {
                         UpdateParentAbsence();
                         if (invoiceMode)
                             InvoiceManager.Instance.RefreshStudentRow = true;
                         AndHUD.Shared.Dismiss();
                         ((MainActivity)Activity).PopFragment(null);
                     }
                     else
                     {
                         AndHUD.Shared.Dismiss();
                         Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Sorry an error has occurred.\r\n" + result.Item2, ToastLength.Long).Show());
                     }
                 });
                alert.SetNegativeButton("No", (o, eventArgs) => { });
                alert.SetCancelable(true);
                alert.Show();

            }
            catch (Exception e)
            {
                AndHUD.Shared.Dismiss();
                Activity.RunOnUiThread(() => Toast.MakeText(Activity, $"Sorry an error has occurred.", ToastLength.Long).Show());
                // The failure is reported to App Center Crashes with the employee ID, record
                // number and action.
                Dictionary<string, string> properties = new Dictionary<string, string>();
                properties.Add("UserID", Settings.EmpID.ToString());
                properties.Add("RecordID", tmpSession.RecNum.ToString());
                properties.Add("Action", "Deleting record");

                Crashes.TrackError(e, properties);
            }
        }

        /// <summary>
        /// Shows a HUD, saves tmpSession through the chosen SessionsManager and acts on Item1:
        /// "Success" returns true, "NonCritError" asks whether to save anyway, and anything else
        /// shows Item2. True means the caller may close the screen; every other path returns false,
        /// and exceptions are logged and also give false.
        /// </summary>
        private async Task<bool> SaveSession(bool confirm = false)
        {
            AndHUD.Shared.Show(Activity, "Saving...", -1, MaskType.Clear);
            try
            {
                var task = _sessionsManager.SaveSession(tmpSession, confirm, true);
                await task;
                if (task.IsCompleted)
                {
                    AndHUD.Shared.Dismiss();
                    switch (task.Result.Item1)
                    {
                        case "Success":
                            // Absence links are updated only once the session itself is stored.
                            UpdateParentAbsence();
                            if (invoiceMode)
                                InvoiceManager.Instance.RefreshStudentRow = true;
                            return true;
                        // Returns false right away so the caller stays put; if the user picks Yes,
                        // SaveSession runs again and this handler closes the screen itself on
                        // success.
                        case "NonCritError":
                            AlertDialog.Builder validationError = new AlertDialog.Builder(Activity);
                            validationError.SetTitle("Error").SetMessage($"There was an error while trying to save this session.\r\n {task.Result.Item2}.\r\nWould you like to save it anyways?").SetPositiveButton("Yes", async (o, eventArgs) =>
                             {
                                 var result = await SaveSession(true);
                                 if (result)
                                 {
                                     ((MainActivity)Activity).PopFragment(null);
                                 }
                             }).SetNegativeButton("No", (o, eventArgs) => { }).Show();
                            return false;
                        default:
                            new AlertDialog.Builder(Activity).SetCancelable(true).SetTitle("Error").SetMessage(task.Result.Item2).SetPositiveButton("OK", (sender, args) => { }).Show();
                            return false;
                    }
                }
                else
                {
                    AndHUD.Shared.Dismiss();
                    Activity.RunOnUiThread(() => Toast.MakeText(this.Activity, "Sorry an error has occurred", ToastLength.Short).Show());
                    return false;
                }
            }
            catch (Exception e)
            {
                AndHUD.Shared.Dismiss();
                Dictionary<string, string> properties = new Dictionary<string, string>();
                properties.Add("UserID", Settings.EmpID.ToString());
                properties.Add("RecordID", tmpSession.RecNum.ToString());
                properties.Add("Action", "Saving visit");
                properties.Add("OfflineMode", Settings.OfflineMode.ToString());

                Crashes.TrackError(e, properties);
                return false;
            }
        }

        /// <summary>
        /// Keeps the MakeupDate of absence sessions in step with the makeup link by comparing
        /// tmpSession.AbsenceID with orgSession.AbsenceID. Example: a link moved from 57 to 63
        /// gives 63 the session's date and clears 57; 0 to 63 only sets 63; 57 to 0 only clears 57.
        /// When both IDs are equal, neither lookup runs and nothing is saved.
        /// </summary>
        private void UpdateParentAbsence()
        {
            StdSession newParentSession = null;
            StdSession originalParentSession = null;
            // ErrorCodes "del" marks a deleted makeup: its absence's MakeupDate is cleared and
            // nothing else changes.
            if (tmpSession.AbsenceID > 0 && tmpSession.ErrorCodes == "del")
            {
                // Absences are looked up by RecNum in the manager's Models; one that is not found
                // is skipped.
                newParentSession = _sessionsManager.Models.FirstOrDefault(x => x.RecNum == tmpSession.AbsenceID);
                if (newParentSession != null)
                {
                    newParentSession.MakeupDate = "";
                    _sessionsManager.SaveModels(new StdSession[] { newParentSession });
                }
                return;
            }
            if (tmpSession.AbsenceID > 0)
            {
                if (tmpSession.AbsenceID != orgSession.AbsenceID)
                {
                    newParentSession = _sessionsManager.Models.FirstOrDefault(x => x.RecNum == tmpSession.AbsenceID);
                    if (orgSession.AbsenceID > 0)
                        originalParentSession = _sessionsManager.Models.FirstOrDefault(x => x.RecNum == orgSession.AbsenceID);
                }

                if (newParentSession != null)
                {
                    newParentSession.MakeupDate = tmpSession.DOS.ToShortDateString();
                    _sessionsManager.SaveModels(new StdSession[] { newParentSession });
                }
                if (originalParentSession != null)
                {
                    originalParentSession.MakeupDate = "";
                    _sessionsManager.SaveModels(new StdSession[] { originalParentSession });
                }
            }
            else if (orgSession.AbsenceID > 0)
            {
                originalParentSession = _sessionsManager.Models.FirstOrDefault(x => x.RecNum == orgSession.AbsenceID);
                if (originalParentSession != null)
                {
                    originalParentSession.MakeupDate = "";
                    _sessionsManager.SaveModels(new StdSession[] { originalParentSession });
                }
            }

        }

        /// <summary>
        /// Checks run in this order: manager validation, synced state, a chosen student, and a
        /// SignerID that parses above 0; each failure shows its message and returns false. The
        /// session is then saved, so the request refers to a stored record.
        /// </summary>
        private async Task<bool> RequestSignature()
        {
            SerializeSession();
            var validationResult = _sessionsManager.ValidateSession(tmpSession);
            if (!string.IsNullOrEmpty(validationResult.Item2))
            {
                AlertDialog.Builder err = new AlertDialog.Builder(Activity);
                err.SetTitle("Error").SetMessage(validationResult.Item2).SetCancelable(true).Show();
                return false;
            }
            if (!tmpSession.Synced)
            {
                var errMsg = new AlertDialog.Builder(Activity);
                errMsg.SetTitle("Error").SetMessage("To send a signature request for a session that session must be synced first.").SetPositiveButton("OK", (o, eventArgs) => errMsg.Dispose()).SetCancelable(true).Show();
                return false;
            }

            if (_student == null)
            {
                var errMsg = new AlertDialog.Builder(Activity);
                errMsg.SetTitle("Error").SetMessage("Please select a student first.").SetPositiveButton("OK", (o, eventArgs) => errMsg.Dispose()).SetCancelable(true).Show();
                return false;
            }
            if (string.IsNullOrEmpty(tmpSession.SignerID) || Convert.ToInt32(tmpSession.SignerID) <= 0)
            {
                var errMsg = new AlertDialog.Builder(Activity);
                errMsg.SetTitle("Error").SetMessage("To send a signature request, first select who the signer on this session is.").SetPositiveButton("OK", (o, eventArgs) => errMsg.Dispose()).SetCancelable(true).Show();
                return false;
            }

            AndHUD.Shared.Show(Activity, "", -1, MaskType.Black);
            try
            {
                // Offline, the method only shows a toast and still returns true, since no
                // exception was raised.
                if (GalbeliaService.Instance.IsConnected())
                {
                    var mngr = new SignatureRequestManager { RecType = "1", Student = _student, Session = tmpSession };
                    if (await SaveSession(true))
                    {
                        // The signer must be in the list built by UpdateSignees; if not, the user
                        // is asked to pick the signer, although the session has already been
                        // saved.
                        var signContact = _signeeContacts.FirstOrDefault(x => x.ContactID == tmpSession.SignerID);
                        if (signContact == null)
                        {
                            Toast.MakeText(Activity, "Please select the signer", ToastLength.Short).Show();
                            return false;
                        }

                        // Sends the request for the session's RecNum and StdID with type 1; on
                        // success the screen closes.
                        var result = await SignatureContactsManager.SendRequest(signContact, tmpSession.RecNum.ToString(), tmpSession.StdID, 1, ItemStore.Instance);
                        if (result.Item1)
                        {
                            Toast.MakeText(Activity, "Request Sent.", ToastLength.Long).Show();

                            ((INavigationController)Activity).PopFragment("");
                        }
                        else
                            Toast.MakeText(Activity, result.Item2, ToastLength.Long).Show();

                    }
                    else
                        Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Sorry something went wrong.", ToastLength.Long).Show());
                }
                else
                {
                    Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Unable to connect to the internet, to use this feature you must be online.", ToastLength.Long).Show());
                }

            }
            catch (Exception)
            {

                // The toast is shown and the exception rethrown; the finally block still dismisses
                // the HUD.
                Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Long).Show();
                throw;
            }
            finally
            {
                AndHUD.Shared.Dismiss();
            }
            return true;
        }

        /// <summary>
        /// Marks rendering as finished, so StudentSelected starts showing its toast, and reapplies
        /// tmpSession to the widgets.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            _finishedRendering = true;
            SetDefaultValues();
        }

        #region Private Properties

        /// <summary>
        /// The signature area and both signature menu items follow RequiresSig. The title has three
        /// states: "Signed" once a signature exists, "Signature Requested" when
        /// SignatureRequestManager reports a request, and "Sign" otherwise.
        /// </summary>
        private void UpdateSignArea()
        {
            if (tmpSession.RequiresSig)
            {
                var signTitle = string.IsNullOrEmpty(tmpSession.Signature) ? (SignatureRequestManager.SignatureRequestForRecord(tmpSession) ? "Signature Requested" : "Sign") : "Signed";
                var signIcon = string.IsNullOrEmpty(tmpSession.Signature) ? (SignatureRequestManager.SignatureRequestForRecord(tmpSession) ? Resource.Drawable.ic_edit_white_48dp : Resource.Drawable.baseline_create_black_48) : Resource.Drawable.ic_done_white_48dp;
                // The menu items are looked up separately from the views, so they are checked
                // before use.
                if (_mMenuSignButton != null)
                {
                    _mMenuSignButton.SetVisible(true);
                    _mMenuSigRequestButton.SetVisible(true);
                    _mMenuSignButton.SetIcon(signIcon).SetTitle(signTitle);
                }
                _sigArea.Visibility = ViewStates.Visible;
            }
            else
            {
                _sigArea.Visibility = ViewStates.Gone;
                if (_mMenuSignButton != null)
                {
                    _mMenuSignButton.SetVisible(false);
                    _mMenuSigRequestButton.SetVisible(false);
                }
            }
        }

        /// <summary>
        /// Picks the student's location list in this order: the ServiceLocations entry for
        /// ServiceLocationID, then a table by LocationCode (one for SE, one for other types), then
        /// a full list of ten. Example: an SE student with code "H" gets Home and School; a non-SE
        /// student with "C" gets three entries; an SE student with "C" matches no case and gets the
        /// full list.
        /// </summary>
        private void UpdateLocations()
        {
            if (_student != null && !string.IsNullOrEmpty(_student.StdID))
            {
                string[] locations = null;
                // ServiceLocations is read only when the map exists and holds the student's
                // ServiceLocationID.
                if (_student.ServiceLocationID > 0 && ItemStore.Instance.ServiceLocations != null && ItemStore.Instance.ServiceLocations.ContainsKey(_student.ServiceLocationID))
                    locations = ItemStore.Instance.ServiceLocations[_student.ServiceLocationID];
                if (locations == null && !string.IsNullOrEmpty(_student.LocationCode))
                {
                    if (_student.ServiceType == "SE")
                    {
                        switch (_student.LocationCode)
                        {
                            case "S":
                                locations = new string[] { "School" };
                                break;

                            case "H":
                                locations = new string[] { "Home", "School" };
                                break;

                            case "Z":
                                locations = new string[] { "Summer Location" };
                                break;
                            case "R":
                                locations = new string[] { "Remote", "Telephone" };
                                break;
                            case "A":
                                locations = new string[] { "Temp Childcare Arrangement" };
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (_student.LocationCode)
                        {
                            case "S":
                                locations = new string[] { "School", "Home" };
                                break;
                            case "H":
                                locations = new string[] { "Home", "School" };
                                break;
                            case "C":
                                locations = new string[] { "Center FENTAVIK", "Home", "School" };
                                break;
                            case "P":
                                locations = new string[] { "Private Practice", "Home", "School" };
                                break;
                            case "Z":
                                locations = new string[] { "Summer Location" };
                                break;
                            case "A":
                                locations = new string[] { "Temp Childcare Arrangement" };
                                break;
                            case "R":
                                // Code "R" for SA or P3 gives the two plain remote options; other
                                // service types also get the two consultation options.
                                locations = (_student.ServiceType == "SA" || _student.ServiceType == "P3") ? new string[] { "Remote", "Telephone" } : new string[] { "Remote", "Telephone", "Remote Consultation", "Telephone Consultation" };
                                break;
                            default:
                                break;
                        }
                    }

                }
                if (locations == null)
                {
                    locations = new string[] { "Center FENTAVIK", "Home", "Private Practice", "School", "Summer Location", "Remote", "Telephone", "Remote Consultation", "Telephone Consultation", "Temp Childcare Arrangement" };
                }
                // Replacing the array keeps spinner positions and array indexes in step, and the
                // session's location is selected again in the new list.
                _locations = locations;
                
                _mLocationSpinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, _locations);
                if(!string.IsNullOrEmpty(tmpSession.Location))
                {
                    // FindIndex gives -1 when the stored location is not in the new list.
                    var index = Array.FindIndex(_locations, x => x == tmpSession.Location);
                    _mLocationSpinner.SetSelection(index);
                }

            }

        }

        /// <summary>
        /// Rebuilds the signee list with the placeholder first. Labels join first name, last name,
        /// a dash for contacts whose ContactID parses above 0, and the title, e.g. "First Last -
        /// Title"; contacts with ContactID "0" and the placeholder get no dash.
        /// </summary>
        private void UpdateSignees()
        {

            _signeeContacts = ContactStudent.Signees(tmpSession).Prepend(new  ContactStudent { FirstName = DefaultSignerTitle, ContactID = "" }).ToArray();
            var sigTitles = _signeeContacts.Select(x => x.FirstName + " " + x.LastName + " " + (!string.IsNullOrEmpty(x.ContactID) && Convert.ToInt32(x.ContactID) > 0 ? "-" : "") + " " + x.Title).ToArray();

            _mSpinnerSigneeTitle.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, sigTitles);
            // With no SignerID, or when ClientID is "0" and the stored signer is missing from the
            // list, the last session's signer is reused if that contact is in the list.
            if (string.IsNullOrEmpty(tmpSession.SignerID) || (tmpSession.ClientID == "0" && !_signeeContacts.Any(x => x.ContactID == tmpSession.SignerID)))
            {
                var lastSession = ItemStore.Instance.SessionsManager.GetLastSession(tmpSession);
                if (lastSession != null && _signeeContacts.Any(x => x.ContactID == lastSession.SignerID))
                {
                    tmpSession.SignerID = lastSession.SignerID;
                }
            }

            // Matches by SignerID, or by title for a contact with ContactID "0", which carries
            // only a title.
            var index = Array.FindIndex(_signeeContacts, x => (!string.IsNullOrEmpty(tmpSession.SignerID) && x.ContactID == tmpSession.SignerID)
                                                                || (!string.IsNullOrEmpty(tmpSession.SigneeTitle) && tmpSession.SigneeTitle == x.Title && x.ContactID == "0"));
            _mSpinnerSigneeTitle.SetSelection(index);
        }

        /// <summary>
        /// Template choice: "BE" when the student has BE, the type is SE or SA and a BE template
        /// exists; otherwise "SA" for an SE student with ABA, else the student's own ServiceType.
        /// Example: SE with ABA and no BE gives "SA". When no template exists for the choice, the
        /// plain text editor opens instead.
        /// </summary>
        private void DisplayProgress()
        {
            if (_student != null && !string.IsNullOrEmpty(_student.StdID))
            {
                var templateType = "";
                if (_student.BE && (_student.ServiceType == "SE" || _student.ServiceType == "SA") && ItemStore.Instance.ProgressHelper.HasTemplate("BE"))
                {
                    templateType = "BE";
                }
                else
                {
                    templateType = _student.ServiceType == "SE" && _student.ABA ? "SA" : _student.ServiceType;
                }
                
                if (ItemStore.Instance.ProgressHelper.HasTemplate(templateType))
                {
                    var frag = ProgressHelperFragment.ProgressHelperFragmentInstance(templateType, _student.SName, ServicedSessionFragmentTag, this);
                    ((MainActivity)Activity).PushFragment(frag);
                }
                else
                {
                    var frag = TextEntryFragment.TextEntryFragmentInstance(tmpSession.Progress, this, ServicedSessionFragmentTag);
                    ((MainActivity)Activity).PushFragment(frag);
                }
            }
            else
            {
                Toast.MakeText(Activity, "Please select a student first", ToastLength.Short).Show();
            }

        }

        /// <summary>
        /// Pushes tmpSession's values into every widget. _student is set before UpdateMakeupArea
        /// and the signee list because both read it.
        /// </summary>
        private void SetDefaultValues()
        {
            UpdateSignArea();

            _mDOSTextView.Text = tmpSession.DOS.ToShortDateString();
            _mStartTimeTextView.Text = tmpSession.StartTime.ToShortTimeString();

            // A student matches by IEPSCounter with the current _student (an empty string when
            // there is none), or by StdID, ServiceType and SiteID with DOS between ServiceBegin
            // and ServiceEnd inclusive. With no match the index is -1, and _student falls back to
            // the first option.
            var index = Array.FindIndex(_studentOptions, x => (x.IEPSCounter == (_student?.IEPSCounter ?? "") || (x.StdID == tmpSession.StdID && x.ServiceType == tmpSession.ServiceType && x.SiteID == tmpSession.SiteID && Convert.ToDateTime(x.ServiceBegin) <= tmpSession.DOS && Convert.ToDateTime(x.ServiceEnd) >= tmpSession.DOS)));
            _mStudSpinner.SetSelection(index);
            if (_studentOptions.Length > 0)
            {
                if (index < 0) index = 0;
                _student = _studentOptions[index];
            }

            // The schedule fills in only sessions with no start time that the user has not set.
            if (!startTimeChanged && tmpSession.StartTime == DateTime.MinValue)
            {
                CheckForSchedule(tmpSession.DOS);
            }



            UpdateMakeupArea();
            // A session without a duration starts the stepper at 30 minutes.
            _mDurationStepper.NumberValue = tmpSession.Duration == 0 ? "30" : tmpSession.Duration.ToString();
            _mProgressTextView.Text = tmpSession.Progress;
            // Signees are built here only when none exist yet; location changes rebuild them.
            if ((_signeeContacts?.Length ?? 0) == 0)
                UpdateSignees();

            index = Array.FindIndex(_locations, x => x == tmpSession.Location);
            _mLocationSpinner.SetSelection(index);

            // GroupSize "2" checks the second radio button (child index 1).
            _mGroupSize.Check(_mGroupSize.GetChildAt(Convert.ToInt32(tmpSession.GroupSize) - 1).Id);
            _mGoalsTextView.Text = tmpSession.GoalsWithAccuracy != null && tmpSession.GoalsWithAccuracy.Length > 0 ? $"Goals Selected: {tmpSession.GoalsWithAccuracy.Length}" : "No Goals Selected";

            // A locked student stays fixed; EnableControls then applies edit mode and the
            // signature lock.
            _mStudSpinner.Enabled = !_studLocked;
            EnableControls(_editMode);
        }

        /// <summary>
        /// Makeup options are shown for SE students only. A linked session shows its absence and,
        /// when the student's EmpID is the signed-in employee, its reason. Without a link, the
        /// employee's own students start with the option off, while other students start with it on
        /// and the absence list at its placeholder.
        /// </summary>
        private void UpdateMakeupArea()
        {
            if (_student != null && !string.IsNullOrEmpty(_student.StdID) && _student.ServiceType == "SE")
            {
                _mMakeupOptionCell.Visibility = ViewStates.Visible;
                if (tmpSession.AbsenceID > 0)
                {
                    _mAbsenceDateCell.Visibility = ViewStates.Visible;
                    _mMakeupOption.Checked = true;
                    UpdateAbsencesForMakeup();
                    // The absence list is rebuilt before the lookup so abIndex refers to the new
                    // adapter.
                    var abIndex = Array.FindIndex(_absenceSessions, x => x.RecNum == tmpSession.AbsenceID);
                    _mAbsenceDate.SetSelection(abIndex);
                    if (_student.EmpID == Settings.EmpID.ToString())
                    {
                        UpdateMakeupReasons();
                        var reasonIndex = Array.FindIndex(_makeupReasons, x => x == tmpSession.AbsenceReason);
                        _mMakeupReason.SetSelection(reasonIndex);
                    }
                    else
                    {
                        _mMakeupReasonCell.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    if (_student.EmpID == Settings.EmpID.ToString())
                    {
                        _mMakeupOption.Checked = false;
                        _mAbsenceDateCell.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        _mMakeupOption.Checked = true;
                        _mAbsenceDateCell.Visibility = ViewStates.Visible;
                        UpdateAbsencesForMakeup();
                        _mAbsenceDate.SetSelection(0);
                    }
                    _mMakeupReasonCell.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                _mMakeupOptionCell.Visibility = ViewStates.Gone;
                _mAbsenceDateCell.Visibility = ViewStates.Gone;
                _mMakeupReasonCell.Visibility = ViewStates.Gone;
            }

        }

        /// <summary>
        /// Uses the student's first schedule row for the weekday: .NET counts Sunday as 0, so the
        /// +1 maps Sunday to 1 and Saturday to 7, and the row's StartDate..EndDate must include
        /// dos. Duration is the schedule's length, e.g. 9:00 to 9:45 gives 45; a length of zero or
        /// less falls back to the student's ServiceMinutes.
        /// </summary>
        private void CheckForSchedule(DateTime dos)
        {
            if (_student == null)
                return;
            if (!ItemStore.Instance.Schedules.Any())
                return;
            var sched = ItemStore.Instance.Schedules.FirstOrDefault(x => x.IEPSCounter == _student.IEPSCounter && x.DayOfWeek == ((int)dos.DayOfWeek) + 1 && dos >= x.StartDate && dos <= x.EndDate);
            if (sched == null)
                return;
            // The time is placed on tmpSession.DOS's date; the date picker stores the new DOS
            // before calling this method.
            tmpSession.StartTime = new DateTime(tmpSession.DOS.Year, tmpSession.DOS.Month, tmpSession.DOS.Day, sched.StartTime.Hour, sched.StartTime.Minute, 0);
            _mStartTimeTextView.Text = tmpSession.StartTime.ToShortTimeString();
            var duration = (int)sched.EndTime.Subtract(sched.StartTime).TotalMinutes;
            tmpSession.Duration = duration > 0 ? duration : _student.ServiceMinutes;
            _mDurationStepper.NumberValue = tmpSession.Duration.ToString();
        }

        /// <summary>
        /// Loads the absences that this session can make up; any failure is logged and leaves only
        /// the placeholder. Labels read "date (N minutes)" from DOS and MissedTime.
        /// </summary>
        private void UpdateAbsencesForMakeup()
        {
            IEnumerable<StdSession> absences = null;
            try
            {
                absences = ItemStore.Instance.SessionsManager.GetAbsencesForMakeup(tmpSession);
            }
            catch (Exception e)
            {
                Dictionary<string, string> properties = new Dictionary<string, string>();
                properties.Add("UserID", Settings.EmpID.ToString());
                properties.Add("RecordID", tmpSession.RecNum.ToString());
                properties.Add("Action", "Getting absences for Makeup");
                properties.Add("OfflineMode", Settings.OfflineMode.ToString());

                Crashes.TrackError(e, properties);
                absences = new StdSession[] { };
            }
            // The placeholder session and the "Select absence" label are both put first, so
            // _absenceSessions[i] matches spinner item i.
            _absenceSessions =  absences.Prepend(new StdSession { DOS = DateTime.MinValue }).ToArray();
            _mAbsenceDate.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem,
                                      absences.Select(x => x.DOS.ToShortDateString() + " (" + x.MissedTime + " minutes)").Prepend("Select absence").ToArray());
        }

        private void UpdateMakeupReasons()
        {
            // Reasons are loaded once, and given again to a recreated view's spinner. A leading
            // empty string stands for no reason.
            if (_makeupReasons == null || _mMakeupReason.Adapter == null)
            {
                _makeupReasons = ItemStore.Instance.SessionsManager.MakeupReasons.Prepend("").ToArray();
                _mMakeupReason.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem,
                                  _makeupReasons);
            }

        }

        /// <summary>
        /// A signed session keeps student, date, time, duration and location fixed even in edit
        /// mode; group size, progress, goals, signee and makeup fields follow edit mode only. The
        /// student spinner also stays off while _studLocked is true.
        /// </summary>
        private void EnableControls(bool enable)
        {
            var signed = !string.IsNullOrEmpty(tmpSession.Signature);
            _mStudSpinner.Enabled = enable && !signed && !_studLocked;
            _mDOSTextView.Enabled = enable && !signed;
            _mStartTimeTextView.Enabled = enable && !signed;
            _mDurationStepper.Enabled = enable && !signed;
            for (int i = 0; i < _mGroupSize.ChildCount; i++)
            {
                _mGroupSize.GetChildAt(i).Enabled = enable;
            }
            _mLocationSpinner.Enabled = enable && !signed;
            _mProgressTextView.Enabled = enable;
            _mGoalsTextView.Enabled = enable;
            _mSpinnerSigneeTitle.Enabled = enable;
            _mAbsenceDate.Enabled = enable;
            _mMakeupOption.Enabled = enable;
            _mMakeupReason.Enabled = enable;
        }

        /// <summary>
        /// Fills tmpSession from the current student and widgets before validation or saving; it
        /// reads _student, so a student must be chosen. StartTime is moved onto DOS's date and
        /// EndTime follows from Duration, e.g. a StartTime of 10:15 with 45 minutes gives an
        /// EndTime of 11:00.
        /// </summary>
        private void SerializeSession()
        {
            tmpSession.EmpID = Settings.EmpID.ToString();
            tmpSession.ServiceRendered = "Y";
            tmpSession.LastModified = DateTime.Now;
            tmpSession.SiteID = _student.SiteID;
            tmpSession.NSiteID = _student.NSiteID;
            tmpSession.StdID = _student.StdID;
            tmpSession.ServMinutues = _student.ServiceMinutes;
            tmpSession.Location = tmpSession.Location = _mLocationSpinner.SelectedItem.ToString();
            tmpSession.StudStatus = _student.StudStatus;
            tmpSession.StudentName = _student.SName;
            tmpSession.Duration = !string.IsNullOrEmpty(_mDurationStepper.NumberValue) ? Convert.ToInt32(_mDurationStepper.NumberValue) : 0;
            tmpSession.StartTime = new DateTime(tmpSession.DOS.Year, tmpSession.DOS.Month, tmpSession.DOS.Day, tmpSession.StartTime.Hour, tmpSession.StartTime.Minute, 0);
            tmpSession.EndTime = tmpSession.StartTime.AddMinutes(tmpSession.Duration);
            tmpSession.GroupSize = _mGroupSize.FindViewById<RadioButton>(_mGroupSize.CheckedRadioButtonId).Text;
        }

        /// <summary>
        /// Requires DOS within ServiceBegin..ServiceEnd inclusive, parsed from the student's
        /// strings with DateTime.Parse; a DOS one day past ServiceEnd shows the alert and returns
        /// false.
        /// </summary>
        private bool ValidateAgainstMandate()
        {
            if (!StudentSelected())
                return false;
            if (tmpSession.DOS < DateTime.Parse(_student.ServiceBegin) || tmpSession.DOS > DateTime.Parse(_student.ServiceEnd))
            {
                AlertDialog.Builder err = new AlertDialog.Builder(Activity);
                err.SetTitle("Invalid Mandate").SetMessage($"The date you have chosen is out of range for this mandate ({_student.ServiceBegin}-{_student.ServiceEnd})\r\nPlease select a valid mandate/date of service")
                    .SetCancelable(true).SetPositiveButton("OK", (s, e) => { }).Show();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Before OnResume this returns true even with no student, so setup code runs without
        /// toasts; afterwards a missing or empty StdID shows a toast and returns false.
        /// </summary>
        private bool StudentSelected()
        {
            if (string.IsNullOrEmpty(_student?.StdID) && _finishedRendering)
            {
                Toast.MakeText(this.Activity, "Please select a student first", ToastLength.Short).Show();
                return false;
            }
            return true;
        }
        #endregion

        #region Static Instances

        /// <summary>
        /// Builds the fragment for a session: a student passed in locks the student spinner, new
        /// sessions (ID 0) open in edit mode, and invoiceMode chooses the invoice SessionsManager
        /// over the store's.
        /// </summary>
        public static ServicedSessionDetailFragment ServicedSessionDetailFragmentInstance(StdSession session, Student student, bool invoiceMode = false)
        {
            var fragment = new ServicedSessionDetailFragment
            {
                orgSession = session,
                tmpSession = session.Copy(),
                _student = student,
                _studLocked = student != null,
                _editMode = session.ID == 0,
                invoiceMode = invoiceMode,
                _sessionsManager = (invoiceMode ? InvoiceManager.Instance.SessionsManager : ItemStore.Instance.SessionsManager)
            };
            // The lookup needs the same StdID and ServiceType, the same NSiteID or a session
            // NSiteID of 2936, and a mandate whose dates cover DOS; a student found this way also
            // locks the spinner.
            if (student == null && session.ID > 0)
            {
                //We are looking at a saved record and don't have the student item for geting the student's name.
                var foundStd = ItemStore.Instance.GetStudents().FirstOrDefault(x => x.StdID == session.StdID && x.ServiceType == session.ServiceType && ((x.NSiteID == session.NSiteID || session.NSiteID == 2936)) && Convert.ToDateTime(x.ServiceBegin) <= session.DOS && Convert.ToDateTime(x.ServiceEnd) >= session.DOS);
                if (foundStd != null)
                {
                    fragment._student = foundStd;
                    fragment._studLocked = true;
                }
            }

            return fragment;
        }


        #endregion

        #region Interface Implementations

        /// <summary>
        /// Receives text from the editors opened with this fragment as target; the progress label
        /// shows it the next time SetDefaultValues runs.
        /// </summary>
        public void TextEdited(string editedText)
        {
            tmpSession.Progress = editedText;
        }

        /// <summary>
        /// Receives the goal list's selection; the goals label shows its count the next time
        /// SetDefaultValues runs.
        /// </summary>
        public void GoalsSelected(GoalAccuracy[] selectedGoals)
        {
            tmpSession.GoalsWithAccuracy = selectedGoals;
        }

        /// <summary>
        /// In edit mode, leaving asks for confirmation first, since changes in tmpSession are kept
        /// only by saving; in view mode the screen closes at once.
        /// </summary>
        public void BackButtonPressed()
        {
            if (_editMode)
            {
                new AlertDialog.Builder(Activity).SetTitle("Unsaved Changes").SetMessage("Are you sure you want to leave this session?").SetPositiveButton("YES", (sender, args) => { ((MainActivity)Activity).PopFragment(null); })
                    .SetNegativeButton("Cancel", (sender, args) => { })
                    .Show();
                return;
            }
            ((MainActivity)Activity).PopFragment(null);
        }

        #endregion

    }
}
