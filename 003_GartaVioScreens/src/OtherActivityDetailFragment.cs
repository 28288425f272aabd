/*
 * Edits or creates one OtherActivity for a student. The factory keeps whatever
 * otherActivity.Copy() returns, so edits go to that object and not to the caller's instance, and
 * they reach storage only through the manager's save. OnCreateView wires spinners whose selection
 * handlers write straight into the record. OnResume fills the views from the record, and OnPause
 * reads the duration and comments back. The chosen activity decides, through ActivityChanged,
 * which contact-type, sub-activity and comments cells appear. Saving checks the date against the
 * student's service range, then the manager's validation, and only then runs the asynchronous save
 * that pops the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AndroidHUD;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using GartaVio.Views;

namespace GartaVio.Screens
{
	using AndroidX.AppCompat.Content.Res;
	using AndroidX.AppCompat.Widget;
	using AndroidX.Fragment.App;

	using Google.Android.Material.FloatingActionButton;

	using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

	public class OtherActivityDetailFragment : Fragment
    {
        Student _student;

	    /// <summary>
	    /// The record being edited. The date picker, the spinner handlers and SerlializeRecord all
	    /// write into it, and save and delete pass it to the manager.
	    /// </summary>
	    OtherActivity tmpOtherActivity;

		TextView _mStudentName;

		TextView _mDOSTextView;

		Spinner _mActivitySpinner;

		Spinner _mContactTypeSpinner;

		Spinner _mSubActivitySpinner;

		EditText _mCommentsEditText;

		NumberStepper _mDurationStepper;

		LinearLayout _mSubActivityCell;

		LinearLayout _mContactTypeCell;

		LinearLayout _mCommentsCell;

		/// <summary>
		/// Activity options in the same order as the activity spinner, so a spinner position
		/// indexes this array directly.
		/// </summary>
		OtherActivitiesBank[] otherActivitiesBank;

		/// <summary>
		/// Contact-type options of the current activity, in spinner order; null until
		/// ActivityChanged or UpdateFieldValues fills it.
		/// </summary>
		PickerOption[] contactTypes;
        
        /// <summary>
        /// Sub-activity options of the current activity, in spinner order; set only when the
        /// activity has more than one.
        /// </summary>
        PickerOption[] subActivities;

        /// <summary>
        /// Set by the factory. When true, a successful save or delete raises the InvoiceManager
        /// refresh flags.
        /// </summary>
        bool _invoiceMode;

        /// <summary>
        /// Used for save and delete. Validation on save goes through ItemStore's manager instead,
        /// which can be a different object in invoice mode.
        /// </summary>
        OtherActivitiesManager _otherActivitiesManager;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            RetainInstance = true;

            var view = inflater.Inflate(Resource.Layout.other_activity_detail, container, false);

            var toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.InflateMenu(Resource.Menu.other_activity_options);
            // Delete appears only when the record's ID is above zero, so a fresh OtherActivity
            // from the add button has no delete item.
            toolbar.Menu.FindItem(Resource.Id.other_activity_delete).SetVisible(tmpOtherActivity.ID>0);
            toolbar.MenuItemClick += Toolbar_MenuItemClick;

            _mDOSTextView = view.FindViewById<TextView>(Resource.Id.other_activity_dos);
            _mActivitySpinner = view.FindViewById<Spinner>(Resource.Id.other_activity_activity);
            _mContactTypeSpinner = view.FindViewById<Spinner>(Resource.Id.other_activity_contact_type);
            _mSubActivitySpinner = view.FindViewById<Spinner>(Resource.Id.other_activity_sub_activity);
            _mCommentsEditText = view.FindViewById<EditText>(Resource.Id.other_activity_comments);
            _mDurationStepper = view.FindViewById<NumberStepper>(Resource.Id.other_activity_duration);
            _mSubActivityCell = view.FindViewById<LinearLayout>(Resource.Id.other_activity_sub_activity_cell);
            _mContactTypeCell = view.FindViewById<LinearLayout>(Resource.Id.other_activity_contact_type_cell);
            _mCommentsCell = view.FindViewById<LinearLayout>(Resource.Id.other_activity_comments_cell);

            _mStudentName = view.FindViewById<TextView>(Resource.Id.other_activity_student_name);

            _mDOSTextView.Click += (sender, args) =>
            {
                // DatePickerDialog takes a zero-based month while DateTime.Month runs 1 to 12, so
                // March (3) is passed as 2. The callback writes the picked date to both the record
                // and the label.
                new DatePickerDialog(Activity, (o, e) =>
                {
                    tmpOtherActivity.DOS = e.Date;
                    _mDOSTextView.Text = e.Date.ToShortDateString();
                }
                , tmpOtherActivity.DOS.Year
                , tmpOtherActivity.DOS.Month - 1
                , tmpOtherActivity.DOS.Day) { DatePicker = { CalendarViewShown = true } }.Show();
            };

            // A snapshot of the bank's values. Its order sets the spinner positions, and
            // UpdateFieldValues maps an ActID back to a position through this same array.
            this.otherActivitiesBank = ItemStore.Instance.OtherActivityBank.Values.ToArray();

            var optionsArray = this.otherActivitiesBank.Select(x => x.Name).ToArray();

            _mActivitySpinner.Adapter = new ArrayAdapter<string>(this.Activity, Android.Resource.Layout.SimpleDropDownItem1Line, optionsArray);

            // Spinner selections made from code also reach this handler, so setting the selection
            // can overwrite the record's activity and rerun ActivityChanged.
            _mActivitySpinner.ItemSelected += (sender, args) =>
            {
                this.tmpOtherActivity.ActivityID = this.otherActivitiesBank[args.Position].ActID;
                this.tmpOtherActivity.Activity = this.otherActivitiesBank[args.Position].Name;
                this.ActivityChanged();
            };

            _mContactTypeSpinner.ItemSelected += (sender, args) =>
            {
                // Positions index contactTypes, which ActivityChanged sets together with this
                // spinner's adapter.
                tmpOtherActivity.ContactTypeID = this.contactTypes[args.Position].OptionID;
                tmpOtherActivity.ContactType = this.contactTypes[args.Position].DisplayText;
            };

            _mSubActivitySpinner.ItemSelected += (sender, args) =>
            {
                var selectedOption = this.subActivities[args.Position];

                this.tmpOtherActivity.SubActID = selectedOption.OptionID;
                this.tmpOtherActivity.SubActivity = selectedOption.DisplayText;

                // Comments show only for sub-activities that take them; SerlializeRecord keeps the
                // typed text only while this cell is visible.
                _mCommentsCell.Visibility = selectedOption.HasComment ? ViewStates.Visible : ViewStates.Gone;
            };
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Runs on every resume, so returning to this screen refills the views from the record.
            UpdateFieldValues();
        }

        // Keeps the typed duration and comments in the record, so the refill on resume shows them.
        public override void OnPause()
        {
            base.OnPause();
            SerlializeRecord();
        }

        void Toolbar_MenuItemClick(object sender, global::AndroidX.AppCompat.Widget.Toolbar.MenuItemClickEventArgs e)
        {
            // Save order: first SerlializeRecord, so both checks and the save see the current
            // duration and comments. Then the date-range check against the mandate, then the
            // manager's validation, where a non-empty Item2 is the error message shown.
            if (e.Item.ItemId == Resource.Id.other_activity_save)
            {
                this.SerlializeRecord();
                if (!ValidateAgainstMandate())
                {
                    return;
                }

                var validationResult = ItemStore.Instance.OtherActivitiesManager.ValidateOtherActivity(this.tmpOtherActivity);

                if (!string.IsNullOrEmpty(validationResult.Item2))
                {
                    new AlertDialog.Builder(this.Activity)
                        .SetTitle("Error")
                        .SetMessage(validationResult.Item2)
                        .SetCancelable(true)
                        .SetPositiveButton("OK", (s, args) => {/*Nothing to do*/ }).Show();

                    return;
                }

                // The HUD stays up until the continuation dismisses it, so the user can't press
                // save again while the save is running.
                AndHUD.Shared.Show(this.Activity, "Saving...", -1, MaskType.Clear);
                
                // Uses _otherActivitiesManager, which in invoice mode is the instance the factory
                // built, not ItemStore's.
                _otherActivitiesManager.SaveOtherActivity(this.tmpOtherActivity)
                    .ContinueWith(x =>
                    {
                        // The continuation is scheduled on the UI thread's context, as it dismisses
                        // the HUD, pops the fragment and shows the error dialog.
                        AndHUD.Shared.Dismiss();

                        // Only an Item1 of "Success" counts as success; any other value shows
                        // Item2 in a dialog.
                        if (x.Result.Item1 == "Success")
                        {
                            if (this._invoiceMode)
                            {
                                // These flags tell the invoice screen to refresh and reprocess.
                                // UnitsDone is the duration string converted to int: "30" gives
                                // 30, a null string gives 0, and text that is not a whole number
                                // makes Convert.ToInt32 throw.
                                InvoiceManager.Instance.RefreshPWRow = true;
                                InvoiceManager.Instance.RefreshStudentRow = true;
                                InvoiceManager.Instance.Reprocess = true;
                                InvoiceManager.Instance.UnitsDone = Convert.ToInt32(this.tmpOtherActivity.Duration);
                            }

                            ((MainActivity)Activity).PopFragment();
                        }
                        else
                        {
                            this.Activity.RunOnUiThread(() =>
                            {
                                new AlertDialog.Builder(this.Activity)
                                    .SetCancelable(true)
                                    .SetTitle("Error")
                                    .SetMessage(x.Result.Item2)
                                    .SetPositiveButton("OK", (s, args) => {/*Nothing to do*/}).Show();
                            });

                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else if (e.Item.ItemId == Resource.Id.other_activity_delete)
            {
                this.DeleteRecord();
            }
        }

        /// <summary>
        /// Sets up the contact-type, sub-activity and comments controls for the record's
        /// ActivityID. If the bank has no entry for that ID, nothing changes.
        /// </summary>
        void ActivityChanged()
        {
            if (ItemStore.Instance.OtherActivityBank.ContainsKey(tmpOtherActivity.ActivityID))
            {
                var currentActivity = ItemStore.Instance.OtherActivityBank[tmpOtherActivity.ActivityID];

                // The contact-type cell shows only when the activity has at least one contact
                // type.
                if (currentActivity.ContactType.Length > 0)
                {

                    this._mContactTypeCell.Visibility = ViewStates.Visible;

                    // The first option is assigned only when the record has no contact type yet,
                    // so a stored choice is kept.
                    if (string.IsNullOrEmpty(this.tmpOtherActivity.ContactTypeID))
                    {
                        this.tmpOtherActivity.ContactType = currentActivity.ContactType.First().DisplayText;
                        this.tmpOtherActivity.ContactTypeID = currentActivity.ContactType.First().OptionID;
                    }

                    this.contactTypes = currentActivity.ContactType;

                    var options = this.contactTypes.Select(x => x.DisplayText).ToArray();

                    this._mContactTypeSpinner.Adapter = new ArrayAdapter<string>(this.Activity, Android.Resource.Layout.SimpleDropDownItem1Line, options);
                    // Moves the spinner to the position of the record's ContactTypeID within the
                    // new options.
                    this._mContactTypeSpinner.SetSelection(Array.IndexOf(this.contactTypes.Select(x => x.OptionID).ToArray(), this.tmpOtherActivity.ContactTypeID));
                }
                else
                {
                    this._mContactTypeCell.Visibility = ViewStates.Gone;
                }

                PickerOption currentSubAct;
                
                // Keeps the record's sub-activity if it belongs to this activity and otherwise
                // takes the first key. For example, switching to an activity whose keys are "7"
                // and "8" while SubActID is "5" sets it to "7". Keys.First throws when the
                // activity has no sub-activities.
                if (!string.IsNullOrEmpty(this.tmpOtherActivity.SubActID) && currentActivity.SubActivities.ContainsKey(this.tmpOtherActivity.SubActID))
                {
                    currentSubAct = currentActivity.SubActivities[this.tmpOtherActivity.SubActID];
                }
                else
                {
                    currentSubAct = currentActivity.SubActivities[currentActivity.SubActivities.Keys.First()];
                }
                this.tmpOtherActivity.SubActID = currentSubAct.OptionID;
                this.tmpOtherActivity.SubActivity = currentSubAct.DisplayText;

                // With a single sub-activity, that one is assigned without asking and the picker
                // stays hidden; the picker appears only when there are two or more.
                if (currentActivity.SubActivities.Count > 1)
                {
                    this.subActivities = currentActivity.SubActivities.Values.ToArray();

                    var options = this.subActivities.Select(x => x.DisplayText).ToArray();

                    this._mSubActivitySpinner.Adapter = new ArrayAdapter<string>(this.Activity, Android.Resource.Layout.SimpleDropDownItem1Line, options);
                    
                    this._mSubActivityCell.Visibility = ViewStates.Visible;

                    if (!string.IsNullOrEmpty(this.tmpOtherActivity.SubActID))
                    {

                        var index = Array.IndexOf(this.subActivities.Select(x => x.OptionID).ToArray()
                                                          , this.tmpOtherActivity.SubActID);

                        this._mSubActivitySpinner.SetSelection(index);
                    }
                }
                else
                {
                    this._mSubActivityCell.Visibility = ViewStates.Gone;
                }

                // Comment visibility follows the sub-activity resolved above, whether or not its
                // picker is shown.
                this._mCommentsCell.Visibility = currentSubAct.HasComment ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Asks for confirmation, then awaits the manager's delete inside the Yes handler. The
        /// catch covers building and showing the dialog; the Yes handler runs later, when the
        /// button is pressed.
        /// </summary>
        private void DeleteRecord()
		{
			try
			{
				new AlertDialog.Builder(this.Activity).SetMessage("Are you sure you want to delete this record?")
														.SetTitle("Delete?")
														.SetPositiveButton("Yes", async (o, eventArgs) =>
														{

															AndHUD.Shared.Show(this.Activity, "Deleting Other Activity...", -1, MaskType.Clear);
                                                           
                                                            var deleteResult = await this._otherActivitiesManager.DeleteOtherActivity(this.tmpOtherActivity);

															// On success the invoice flags are raised as in
															// save, but UnitsDone is left alone, and then the
															// screen is popped.
															if (deleteResult.Item1 == "Success")
															{
                                                                if (this._invoiceMode)
                                                                {
                                                                    InvoiceManager.Instance.RefreshPWRow = true;
                                                                    InvoiceManager.Instance.RefreshStudentRow = true;
                                                                    InvoiceManager.Instance.Reprocess = true;
                                                                }

																AndHUD.Shared.Dismiss();

																((MainActivity)Activity).PopFragment();

															}
															else
															{

																AndHUD.Shared.Dismiss();
																this.Activity.RunOnUiThread(() =>
																{
																	Toast.MakeText(this.Activity, "Sorry an error has occurred.\r\n" + deleteResult.Item2, ToastLength.Long).Show();
																});
															}
														}).SetNegativeButton("No", (o, eventArgs) =>
														{
															// Not goint to do anything
														})
				                                                            .SetCancelable(true)
				                                                            .Show();
			}
			catch (Exception ex)
			{
				AndHUD.Shared.Dismiss();
				this.Activity.RunOnUiThread(() =>
				{
					Toast.MakeText(this.Activity, "Sorry an error has occurred.", ToastLength.Long).Show();
				});

                // The crash report is tagged with the employee ID, the record number and the
                // action, so it can be matched to the record.
                Crashes.TrackError(ex, new Dictionary<string, string>
                                                {
                                                    { "UserID", Settings.EmpID.ToString() }, { "RecordID", this.tmpOtherActivity.RecNum.ToString() }, { "Action", "Deleting record" } 
                                                });
			}

		}

		/// <summary>
		/// Copies the stepper's value into Duration. Comments are taken only when the comments cell
		/// is visible and are otherwise cleared, so text typed for a sub-activity that takes no
		/// comment is dropped.
		/// </summary>
		private void SerlializeRecord()
		{
			this.tmpOtherActivity.Duration = _mDurationStepper.NumberValue;
			
            this.tmpOtherActivity.Comments = _mCommentsCell.Visibility == ViewStates.Visible ? this._mCommentsEditText.Text : "";
		}

		private bool ValidateAgainstMandate()
		{
			// Both ends of the range count as valid: a DOS equal to ServiceEnd passes.
			// DateTime.Parse reads the stored strings with the current culture and throws if they
			// can't be parsed.
			if (tmpOtherActivity.DOS < (DateTime.Parse(_student.ServiceBegin))
				 ||   tmpOtherActivity.DOS > (DateTime.Parse(_student.ServiceEnd)))
			{
				var alertDialog = new AlertDialog.Builder(this.Activity);
				alertDialog.SetTitle("Invalid Mandate")
							.SetMessage("The date you have chosen is out of range for this mandate (" + _student.ServiceBegin + "-" + _student.ServiceEnd + ")\r\nPlease select a valid mandate/date of service")
							.SetCancelable(true)
							.SetPositiveButton("OK", (s, e) => { /*Dont do anything. This is just the closing of the dialog*/ })
							.Show();

				return false;
			}
			return true;
		}

		/// <summary>
		/// Fills the views from the record on each resume. With a student, it sets the name and
		/// StdID. Only service type "SE" can pick an activity. For any other type the spinner is
		/// locked, and a record whose ID is zero or less gets bank entry "2" as its activity, if
		/// that entry exists.
		/// </summary>
		private void UpdateFieldValues()
		{
			if (_student != null)
			{
				this._mStudentName.Text =  _student.SName;
				this.tmpOtherActivity.StdID = _student.StdID;

                if (_student.ServiceType == "SE")
				{
					this._mActivitySpinner.Enabled = true;
				}
				else
				{
                    if (tmpOtherActivity.ID <= 0 && ItemStore.Instance.OtherActivityBank.ContainsKey("2"))
					{
                        var defaultActivity = ItemStore.Instance.OtherActivityBank["2"];
                        tmpOtherActivity.ActivityID = defaultActivity.ActID;
						tmpOtherActivity.Activity = defaultActivity.Name;
						ActivityChanged();
					}
					this._mActivitySpinner.Enabled = false;
				}
			}
			
            _mDOSTextView.Text = tmpOtherActivity.DOS.ToShortDateString();
			
            // A null or empty duration shows as "0" in the stepper.
            _mDurationStepper.NumberValue = string.IsNullOrEmpty(tmpOtherActivity.Duration) ? "0"
												: tmpOtherActivity.Duration;
			// IndexOf gives -1 when the record's ActivityID is not in the bank. The spinner call
			// below still runs, but the contact-type and sub-activity restore is skipped.
			var index = Array.IndexOf(otherActivitiesBank.Select(x => x.ActID).ToArray()
												, tmpOtherActivity.ActivityID);

            this._mActivitySpinner.SetSelection(index);

            if (index >= 0)
            {
                var currentActivity = otherActivitiesBank[index];

                if (!string.IsNullOrEmpty(tmpOtherActivity.ContactTypeID))
                {
                    // Filled here only if ActivityChanged has not already set it for this
                    // activity.
                    if (contactTypes == null)
                    {
                        this.contactTypes = currentActivity.ContactType;
                    }

                    index = Array.IndexOf(this.contactTypes.Select(x => x.OptionID).ToArray()
                                              , this.tmpOtherActivity.ContactTypeID);

                    this._mContactTypeSpinner.SetSelection(index);
                }

                if (!string.IsNullOrEmpty(tmpOtherActivity.SubActID))
                {
                    // The dictionary indexer throws KeyNotFoundException if SubActID is not one of
                    // this activity's sub-activities.
                    var currentSubAct = currentActivity.SubActivities[this.tmpOtherActivity.SubActID];

                    if (currentActivity.SubActivities.Count > 1)
                    {
                        if (this.subActivities == null)
                        {
                            this.subActivities = currentActivity.SubActivities.Values.ToArray();
                        }

                        index = Array.IndexOf(this.subActivities.Select(x => x.OptionID).ToArray()
                                                  , this.tmpOtherActivity.SubActID);

                        this._mSubActivitySpinner.SetSelection(index);
                    }

                    // Restores the comment text only for sub-activities that take comments;
                    // otherwise the cell is hidden.
                    if (currentSubAct.HasComment)
                    {
                        this._mCommentsCell.Visibility = ViewStates.Visible;
                        this._mCommentsEditText.Text = this.tmpOtherActivity.Comments;
                    }
                    else
                    {
                        this._mCommentsCell.Visibility = ViewStates.Gone;
                    }
                }
            }
		}

		/// <summary>
		/// Sets the student, the record, the manager and the mode. Invoice mode builds a separate
		/// OtherActivitiesManager(false, true) instead of using ItemStore's shared one.
		/// </summary>
		public static OtherActivityDetailFragment OtherActivityDetailFragmentInstance(BelneLin.BL.Models.Student student,
		                                                                              BelneLin.BL.Models.OtherActivity otherActivity,
		                                                                              bool invoiceMode = false)
		{
			return new OtherActivityDetailFragment
			                    {
				                    _student = student,
				                    tmpOtherActivity = otherActivity.Copy(),
				                    _otherActivitiesManager = invoiceMode ? new OtherActivitiesManager(false, true) : ItemStore.Instance.OtherActivitiesManager,
				                    _invoiceMode = invoiceMode
			                    };
		}
    }
}
