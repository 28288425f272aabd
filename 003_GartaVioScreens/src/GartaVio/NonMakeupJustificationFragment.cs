/*
 * Lets the user answer an invoice error record. The user can either say they intend to make up an
 * absence or pick a reason for not making it up, and the choice is saved through InvoiceManager.
 * OnCreateView fills the reason spinner from the manager's justification list and links the makeup
 * toggle to the spinner. The save menu handler checks that one of the two was given, shows a
 * progress HUD and calls the save; on success it sets the manager's refresh flags and pops the
 * fragment. _pwErr must be set through NewInstance before the view is created, because both
 * OnCreateView and the save handler read it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AndroidHUD;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using Android.OS;
using Android.Widget;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using Android.Content;
using Android.Views;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace GartaVio
{
    public class NonMakeupJustificationFragment : Fragment
    {
        private ToggleButton _mMakeupOption;
        private Spinner _mJustification;
        /// <summary>
        /// Error record supplied by NewInstance; its ErrorID decides whether the reason cell is
        /// shown and which error text appears, and its SRecNum identifies the record being saved.
        /// </summary>
        private InvoicePWErr _pwErr;
        /// <summary>
        /// Reason picked in the spinner, or null while the placeholder row is selected; null here
        /// with the toggle unchecked stops the save.
        /// </summary>
        private PickerOption _selectedReason;
        private TextView _mJustificationLabel;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_non_makeup_justify, container, false);

            var toolbar = view.FindViewById<Toolbar>(Resource.Id.justify_toolbar);
            toolbar.InflateMenu(Resource.Menu.save_menu);
            toolbar.MenuItemClick += Toolbar_MenuItemClick;

            _mMakeupOption = view.FindViewById<ToggleButton>(Resource.Id.justify_makeup);
            _mJustification = view.FindViewById<Spinner>(Resource.Id.reason_spinner);
            _mJustificationLabel = view.FindViewById<TextView>(Resource.Id.justification_label);
            // Waits on the async list through Result, then puts a placeholder with an empty
            // OptionID at index 0 so spinner positions match array indexes; with two reasons the
            // array has three entries and position 2 is the second reason.
            var justifications = InvoiceManager.Instance.GetNonMakeupJustifcations().Result.Prepend(new PickerOption { DisplayText = "Select reason", OptionID = "" }).ToArray();
            var items = justifications.Select(x => x.DisplayText).ToArray();
            _mJustification.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerDropDownItem, items);
            var justificationCell = view.FindViewById<LinearLayout>(Resource.Id.justificationCell);
            // The reason cell is shown only for NonMakeupJustificationRequired; for other error
            // codes only the makeup toggle is available.
            justificationCell.Visibility = _pwErr.ErrorID == InvoicePWErr.ErrorIDCode.NonMakeupJustificationRequired ? ViewStates.Visible : ViewStates.Gone;
            // Checking makeup resets the spinner to the placeholder row and hides the reason
            // controls; unchecking shows them again.
            _mMakeupOption.CheckedChange += (sender, e) =>
            {
                if (e.IsChecked)
                {
                    _mJustification.SetSelection(0);
                    _mJustificationLabel.Visibility = ViewStates.Gone;
                    _mJustification.Visibility = ViewStates.Gone;
                }
                else
                {
                    _mJustificationLabel.Visibility = ViewStates.Visible;
                    _mJustification.Visibility = ViewStates.Visible;
                }
            };
            // Picking a real reason unchecks makeup, so a reason and makeup are not both chosen
            // through the spinner; picking the placeholder (empty OptionID) clears the stored
            // reason.
            _mJustification.ItemSelected += (sender, e) =>
            {
                var selReason = justifications[e.Position];
                if (!string.IsNullOrEmpty(selReason.OptionID))
                {
                    _selectedReason = selReason;
                    _mMakeupOption.Checked = false;
                }
                else
                {
                    _selectedReason = null;
                }
            };
            return view;
        }

        private void Toolbar_MenuItemClick(object sender, Toolbar.MenuItemClickEventArgs e)
        {
            if (e.Item.ItemId == Resource.Id.menu_save)
            {
                // A save needs either the makeup toggle on or a chosen reason; otherwise an error
                // dialog is shown and nothing is sent, with wording that depends on whether the
                // code is SubOfferOrJustifyRequired.
                if (!_mMakeupOption.Checked && _selectedReason == null)
                {
                    string errMsg = _pwErr.ErrorID == InvoicePWErr.ErrorIDCode.SubOfferOrJustifyRequired ?
                        "You must indicate why you have not made up this absence or offered it for substitution" :
                        "Please indicate if you intend to makeup this absence or why you cannot makeup the absence." + "\r\n" +
                        "Note that you can also offer it for substitution.";

                    Activity.RunOnUiThread(() =>
                    {
                        new AlertDialog.Builder(Activity).SetTitle("Error")
                            .SetMessage(errMsg)
                            .SetPositiveButton("OK", (object s, DialogClickEventArgs args) => { })
                            .SetCancelable(true).Show();
                    });
                    return;
                }


                AndHUD.Shared.Show(Activity);
                try
                {
                    // Makeup with no reason sends an empty reason code.
                    string reasonCode = _selectedReason != null ? _selectedReason.OptionID : "";
                    // The last argument tells the save whether this record's error was
                    // NonMakeupJustificationRequired.
                    InvoiceManager.Instance.SaveNonMakeupJustification(_pwErr.SRecNum, 
                        reasonCode, makeupIntended: _mMakeupOption.Checked, 
                        _pwErr.ErrorID == InvoicePWErr.ErrorIDCode.NonMakeupJustificationRequired).ContinueWith(taskResult =>
                        {
                            // The continuation runs on the UI thread; a failed save shows the
                            // error toast.
                            AndHUD.Shared.Dismiss();
                            // Needs both a task that finished without fault and a true result; a
                            // faulted task or a false result falls to the toast.
                            if (taskResult.IsCompletedSuccessfully && taskResult.Result)
                            {
                                InvoiceManager.Instance.RefreshPWRow = true; // refresh the main invoice view
                                InvoiceManager.Instance.RefreshStudentRow = true; // refresh the invoice row for student on main view
                                InvoiceManager.Instance.Reprocess = true; // reprocess all student related to this worker in case this student has changed vacation or absences
                                ((MainActivity)Activity).PopFragment(null);
                            }
                            else
                            {
                                Toast.MakeText(Activity, "Sorry something went wrong", ToastLength.Short).Show();
                            }
                        }, TaskScheduler.FromCurrentSynchronizationContext());
                }
                catch (Exception ex)
                {
                    // Handles exceptions thrown while starting the save call; failures inside the
                    // task reach the continuation instead.
                    AndHUD.Shared.Dismiss();
                    Toast.MakeText(Activity, "Sorry something went wrong", ToastLength.Short).Show();
                }
            }
        }

        /// <summary>
        /// Sets _pwErr, which OnCreateView and the save handler both read.
        /// </summary>
        public static NonMakeupJustificationFragment NewInstance(InvoicePWErr pwErr)
        {
            return new NonMakeupJustificationFragment() { _pwErr = pwErr };
        }
    }
}
