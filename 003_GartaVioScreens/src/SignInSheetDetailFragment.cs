/*
 * Edits one sign-in sheet on an Android screen. A factory copies the given sheet into
 * tmpSignInSheet, and every picker, spinner and signature result writes into that copy rather than
 * the original. OnCreateView wires the site, date, time and signer controls and the toolbar menu,
 * then UpdateFieldValues pushes the copy's values into the views; OnResume and OnActivityResult
 * call it again so the screen picks up changes made elsewhere. Save, sign, signature request and
 * delete are reachable from both the toolbar menu and the options menu, and saves started from a
 * menu must first pass ValidateSignSheet. Signatures come back from SignatureActivity through
 * OnActivityResult, which saves and closes the screen once both signatures are present, and a
 * successful save or delete in invoice mode flags InvoiceManager to reprocess.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Microsoft.AppCenter.Crashes;
using AndroidX.Fragment.App;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using Fragment = AndroidX.Fragment.App.Fragment;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using System.Collections.Generic;
using GartaVio.Interfaces;

namespace GartaVio.Screens
{
    /// <summary>
    /// Create instances through SignInSheetDetailFragmentInstance: OnCreateView reads
    /// tmpSignInSheet straight away, so a fragment built with the plain constructor fails at the
    /// first access to it. BackButtonPressed is the IBackButtonWarning hook that asks before
    /// leaving with unsaved changes.
    /// </summary>
    public class SignInSheetDetailFragment : Fragment, IBackButtonWarning
    {
        /// <summary>
        /// Currently chosen site. It is null when the "Select site" placeholder is picked or no
        /// site was resolved. The signature contacts button refuses to open while it is null, and
        /// RequestSignature hands it to SignatureRequestManager.
        /// </summary>
        private Site site;
        /// <summary>
        /// The sheet handed to the factory; all edits go to its copy in tmpSignInSheet instead.
        /// </summary>
        private SignInSheet orgSignInSheet;
        /// <summary>
        /// Working copy of the sheet. Every control and signature result writes here, and this
        /// object is what gets validated, saved and deleted.
        /// </summary>
        private SignInSheet tmpSignInSheet;
        /// <summary>
        /// Set when the date or a time picker is opened and when a signature is started, even if
        /// the dialog is then cancelled. Only BackButtonPressed reads it.
        /// </summary>
        private bool _unsavedChanges;
        /// <summary>
        /// True when the factory had or found a site; UpdateFieldValues then disables the site
        /// spinner so the site cannot be changed.
        /// </summary>
        private bool _siteLocked;
        private Spinner _mSiteSpinner;
        private Spinner _mSpinnerSigneeTitle;
        private TextView _mDOSTextView;
        private TextView _mtTimeInTextView;
        private TextView _mtTimeOutTextView;

        private TextView _mEarliestStartTime;
        private TextView _mLatestEndTime;
        private Button _signatureContacts;

        /// <summary>
        /// These menu items are looked up twice, from the toolbar menu in OnCreateView and from the
        /// options menu in OnCreateOptionsMenu, so whichever ran last owns the fields.
        /// UpdateSignButtons does nothing while either sign item is null.
        /// </summary>
        private IMenuItem _mEmpSignButton;
        private IMenuItem _mRepSignButton;
        private IMenuItem _mSigRequestButton;
        private IMenuItem _mDeleteButton;

        /// <summary>
        /// Request codes passed to StartActivityForResult; OnActivityResult uses them to tell an
        /// employee signature (0) from a representative signature (1).
        /// </summary>
        private const int EmpSig_RequestCode = 0;
        private const int RepSig_RequestCode = 1;

        /// <summary>
        /// FirstName of the placeholder contact that UpdateSignees puts at index 0 of the signer
        /// list; the signer spinner handler compares against it to clear SignerID.
        /// </summary>
        private const string DefaultSignerTitle = "Select Title of Signer";

        /// <summary>
        /// When true, saves and deletes go through a separate SignInSheetManager and a success sets
        /// the InvoiceManager refresh flags.
        /// </summary>
        private bool _invoiceMode;

        private SignInSheetManager _signInSheetManager;

        /// <summary>
        /// Backing array of the site spinner, in the same order as siteNames, so a spinner position
        /// indexes both. It may start with a placeholder site that has only a SiteName.
        /// </summary>
        Site[] sites;
        string[] siteNames;

        /// <summary>
        /// Backing array of the signer spinner, rebuilt by UpdateSignees on each site change; index
        /// 0 is always the placeholder whose ContactID is "".
        /// </summary>
        RSigSite[] _signeeContacts;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The fields set by the factory are not stored in a Bundle, so keeping the instance
            // across configuration changes is what keeps tmpSignInSheet and the other fields
            // alive.
            RetainInstance = true;

            // Use this to return your custom view for this Fragment
            var view = inflater.Inflate (Resource.Layout.FragmentSignInSheetDetail, container, false);
	        var toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
	        toolbar.InflateMenu(Resource.Menu.SignInSheetDetailMenu);

            _mEmpSignButton = toolbar.Menu.FindItem(Resource.Id.emp_sign);
            _mRepSignButton = toolbar.Menu.FindItem(Resource.Id.rep_sign);
            _mSigRequestButton = toolbar.Menu.FindItem(Resource.Id.sig_request);
            _mDeleteButton = toolbar.Menu.FindItem(Resource.Id.delete);
            // Delete is shown only for a sheet whose ID is positive; the factory uses the same ID
            // > 0 test to look up the site.
            _mDeleteButton.SetVisible(tmpSignInSheet.ID > 0);
            
            UpdateSignButtons();

            toolbar.MenuItemClick += Toolbar_MenuItemClick;

            _mSiteSpinner = view.FindViewById<Spinner>(Resource.Id.site);
            _mDOSTextView = view.FindViewById<TextView> (Resource.Id.dos);
            _mtTimeInTextView = view.FindViewById<TextView>(Resource.Id.time_in);
            _mtTimeOutTextView = view.FindViewById<TextView>(Resource.Id.time_out);

            _mEarliestStartTime = view.FindViewById<TextView>(Resource.Id.earliest_start_time);
            _mLatestEndTime = view.FindViewById<TextView>(Resource.Id.latest_end_time);

            _mSpinnerSigneeTitle = view.FindViewById<Spinner>(Resource.Id.signee_title);
            _signatureContacts = view.FindViewById<Button>(Resource.Id.signature_contacts);

            // The placeholder is prepended only when ClientID is "0" and the sheet has no SiteID.
            // Example: a new sheet with ClientID "0" and SiteID "" gets [Select site, site A, site
            // B], so nothing real is chosen until the user picks; any other sheet gets the plain
            // site list.
            sites = tmpSignInSheet.ClientID == "0" && string.IsNullOrEmpty(tmpSignInSheet.SiteID) ? ItemStore.Instance.Sites.Prepend(new Site { SiteName = "Select site" }).ToArray() : ItemStore.Instance.Sites;
            siteNames = sites.Select(x => x.SiteName).ToArray();

            _mSiteSpinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleDropDownItem1Line, siteNames);
            
            _mSiteSpinner.ItemSelected += (sender, args) =>
            {
                // This handler also runs for the selection made in UpdateFieldValues, not only for
                // user picks. It copies the site's IDs and name into the sheet and then reloads
                // the session times and the signer list for that site. The "Select site"
                // placeholder is no site, so site is null for it.
                site = sites[args.Position];
                tmpSignInSheet.SiteID = site.SiteID;
                tmpSignInSheet.SiteName = site.SiteName;
                tmpSignInSheet.NSiteID = site.NSiteID;
                if (string.IsNullOrEmpty(site.SiteID)) site = null;

                UpdateEarliestTimeInAndOut();

                UpdateSignees();
            };

            // Android's DatePickerDialog takes a zero-based month, hence Month - 1: a DOS in March
            // opens the picker at month 2. A new date does not change the date part of SignIn or
            // SignOut; they keep their old date until a time is picked again.
            _mDOSTextView.Click += (sender, args) =>
            {
                new DatePickerDialog(Activity, (o, e) =>
                {
                    tmpSignInSheet.DOS = e.Date;
                    tmpSignInSheet.StrDOS= e.Date.ToShortDateString();

                    _mDOSTextView.Text = e.Date.ToShortDateString();

                    UpdateEarliestTimeInAndOut();

                }, tmpSignInSheet.DOS.Year, tmpSignInSheet.DOS.Month - 1, tmpSignInSheet.DOS.Day).Show();

                _unsavedChanges = true;
            };

            _mtTimeInTextView.Click += (sender, args) =>
            {
                // On API level 20 or lower a custom picker is used that steps minutes by
                // Settings.SignSheetsMinuteInterval; newer versions use the platform
                // TimePickerDialog, where the false argument selects 12-hour display and any
                // minute can be picked.
                if ((int)Build.VERSION.SdkInt <= 20)
                {
                    Classes.IntervalTimePickerDialog.IntervalTimePickerDialogInstance(Activity, (o, eventArgs) =>
                    {
                        // The time is rebuilt on the sheet's DOS with seconds zeroed: a DOS on the
                        // 5th and a pick of 14:30 store the 5th at 14:30:00.
                        tmpSignInSheet.SignIn = new DateTime(tmpSignInSheet.DOS.Year, tmpSignInSheet.DOS.Month, tmpSignInSheet.DOS.Day, eventArgs.HourOfDay, eventArgs.Minute, 0);
                        _mtTimeInTextView.Text = tmpSignInSheet.SignIn.ToShortTimeString();

                    }, Settings.SignSheetsMinuteInterval, tmpSignInSheet.SignIn.Hour, tmpSignInSheet.SignIn.Minute, false).Show();
                }
                else
                {
                    new TimePickerDialog(Activity, (o, eventArgs) =>
                    {
                        tmpSignInSheet.SignIn = new DateTime(tmpSignInSheet.DOS.Year, tmpSignInSheet.DOS.Month, tmpSignInSheet.DOS.Day, eventArgs.HourOfDay, eventArgs.Minute, 0);
                        _mtTimeInTextView.Text = tmpSignInSheet.SignIn.ToShortTimeString();

                    }, tmpSignInSheet.SignIn.Hour, tmpSignInSheet.SignIn.Minute, false).Show();
                }

                _unsavedChanges = true;
            };

            // Same construction as the time-in picker, but writes SignOut and the time-out view.
            _mtTimeOutTextView.Click += (sender, args) =>
            {
                if ((int)Build.VERSION.SdkInt <= 20)
                {
                    Classes.IntervalTimePickerDialog.IntervalTimePickerDialogInstance(Activity, (o, eventArgs) =>
                    {
                        tmpSignInSheet.SignOut = new DateTime(tmpSignInSheet.DOS.Year, tmpSignInSheet.DOS.Month, tmpSignInSheet.DOS.Day, eventArgs.HourOfDay, eventArgs.Minute, 0);
                        _mtTimeOutTextView.Text = tmpSignInSheet.SignOut.ToShortTimeString();

                    }, Settings.SignSheetsMinuteInterval, tmpSignInSheet.SignOut.Hour, tmpSignInSheet.SignOut.Minute, false).Show();
                }
                else
                {
                    new TimePickerDialog(Activity, (o, eventArgs) =>
                    {
                        tmpSignInSheet.SignOut = new DateTime(tmpSignInSheet.DOS.Year, tmpSignInSheet.DOS.Month, tmpSignInSheet.DOS.Day, eventArgs.HourOfDay, eventArgs.Minute, 0);
                        _mtTimeOutTextView.Text = tmpSignInSheet.SignOut.ToShortTimeString();

                    }, tmpSignInSheet.SignOut.Hour, tmpSignInSheet.SignOut.Minute, false).Show();
                }

                _unsavedChanges = true;
            };

            // Also fires for the SetSelection calls in UpdateSignees and the contacts button, so
            // programmatic resets change SignerID too. The position indexes _signeeContacts, which
            // shares its order with the adapter built in UpdateSignees.
            _mSpinnerSigneeTitle.ItemSelected += (async (sender, args) =>
            {
                var signee = _signeeContacts[args.Position];

                // Choosing the placeholder clears SignerID to "". The null-conditional chain sends
                // a contact with a null FirstName to the else branch, which stores its ContactID.
                if (signee?.FirstName?.Trim() == DefaultSignerTitle)
                    tmpSignInSheet.SignerID = "";
                else
                    tmpSignInSheet.SignerID = signee.ContactID;
            });
            
            // Opens the contact list for the sheet's site, filtered by DOS, so a signer can be
            // picked or added. It needs a chosen site and a connection; in both failure cases the
            // signer spinner is put back on the placeholder.
            _signatureContacts.Click += (async (s, e) =>
            {
                if (site == null)
                {
                    var errMsg = new AlertDialog.Builder(Activity);
                        errMsg.SetTitle("Error").SetMessage("Please select a site first.").SetPositiveButton("OK", (o, eventArgs) =>
                            {
                                errMsg.Dispose();
                            }).SetCancelable(true).Show();


                    // Selecting position 0 runs the signer handler, which clears SignerID.
                    _mSpinnerSigneeTitle.SetSelection(0);
                    return;
                }

                // The finally block dismisses this HUD on every path, including after ShowSuccess
                // and after an exception.
                AndHUD.Shared.Show(Activity, "", -1, MaskType.Black);

                try
                {
                    if ((GalbeliaService.Instance.IsConnected()))
                    {
                        SignatureContactsManager contactsHelper = new SignatureContactsManager();

                        // A DOS still at DateTime.MinValue is not passed on, so contactsHelper
                        // keeps its own DOS.
                        if (tmpSignInSheet.DOS != DateTime.MinValue)
                        {
                            contactsHelper.DOS = tmpSignInSheet.DOS;
                        }

                        await contactsHelper.LoadData();

                        ContactsFragment contactsFragment = await ContactsFragment.NewInstance(
                            ItemStore.Instance,
                            contactsHelper, "", tmpSignInSheet.NSiteID, true,
                            true, true);

                        AndHUD.Shared.ShowSuccess(Activity);

                        ((MainActivity)Activity).PushFragment(contactsFragment);
                    }
                    else
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(Activity, "Unable to connect to the internet, to add new contacts you must be online.", ToastLength.Long).Show();
                        });
                        _mSpinnerSigneeTitle.SetSelection(0);
                    }
                }
                catch (Exception ex)
                {
                    Toast.MakeText(Activity, "Sorry an error has occurred.\r\n" + ex.Message, ToastLength.Long).Show();
                }
                finally
                {
                    AndHUD.Shared.Dismiss();
                }
            });

            // Runs after every handler is attached, so the site selection it makes reaches the
            // site spinner's ItemSelected handler and fills the sheet and signer list.
            UpdateFieldValues();
            
            return view;
        }

        /// <summary>
        /// Handles the menu inflated into this fragment's own toolbar. It runs the same actions as
        /// OnOptionsItemSelected for save, the two signatures, the signature request and delete.
        /// </summary>
        private void Toolbar_MenuItemClick(object sender, Toolbar.MenuItemClickEventArgs e)
        {
            var id = e.Item.ItemId;

            switch (id)
            {
                case Resource.Id.save:
                    // ValidateSignSheet returns a tuple whose Item2 holds the error text; an empty
                    // or null Item2 means the sheet is valid.
                    var validationResult = ItemStore.Instance.SignInSheetManager.ValidateSignSheet(tmpSignInSheet);

                    if (!String.IsNullOrEmpty(validationResult.Item2))
                    {
                        new AlertDialog.Builder(Activity).SetTitle("Error")
                            .SetMessage(validationResult.Item2)
                            .SetCancelable(true)
                            .SetPositiveButton("OK", (s, args) =>
                            {
                            })
                            .Show();
                    }
                    else
                    {
                        // The screen is left only if the save reported success. On failure
                        // SaveSignInSheet has already shown the error; a save that threw has not.
                        SaveSignInSheet().ContinueWith(result =>
                            {
                                // An exception inside SaveSignInSheet skips its own HUD dismissal,
                                // so it is dismissed here. The continuation runs on the UI context
                                // captured by FromCurrentSynchronizationContext, which is why it
                                // can show a Toast and pop the fragment directly.
                                if (result.IsFaulted)
                                {
                                    AndHUD.Shared.Dismiss();
                                    Toast.MakeText(Activity, "Sorry an error has occurred", ToastLength.Short).Show();
                                }
                                else if (result.Result)
                                    ((MainActivity)Activity).PopFragment();
                            }, TaskScheduler.FromCurrentSynchronizationContext()
                        );
                    }

                    break;
                case Resource.Id.emp_sign:
                    SignRecord(tmpSignInSheet.EmpSig, EmpSig_RequestCode);
                    break;
                case Resource.Id.rep_sign:
                    SignRecord(tmpSignInSheet.RepSig, RepSig_RequestCode);
                    break;
                case Resource.Id.sig_request:
                    RequestSignature();
                    break;
                case Resource.Id.delete:
                    DeleteRecord();
                    break;
            }
        }

        /// <summary>
        /// Refreshes every view from tmpSignInSheet and re-reads the signer list from ItemStore,
        /// for example after the contacts screen pushed by the signature contacts button is closed.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            UpdateFieldValues();
        }

        /// <summary>
        /// Used when the host activity builds an options menu for this fragment; it re-points the
        /// four menu item fields at that menu and applies the current signature state to them.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.SignInSheetDetailMenu, menu);

            _mEmpSignButton = menu.FindItem(Resource.Id.emp_sign);
            _mRepSignButton = menu.FindItem(Resource.Id.rep_sign);
            _mSigRequestButton = menu.FindItem(Resource.Id.sig_request);
            _mDeleteButton = menu.FindItem(Resource.Id.delete);
            _mDeleteButton.SetVisible(tmpSignInSheet.ID > 0);

            UpdateSignButtons();
        }

        /// <summary>
        /// Returns true only when validation fails. Every other case, including contacts and
        /// logout, falls through to the base implementation, so the activity can still handle those
        /// items.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var id = item.ItemId;

            switch (id)
            {
                case Resource.Id.save:
                    var validationResult = ItemStore.Instance.SignInSheetManager.ValidateSignSheet(tmpSignInSheet);

                    if (!string.IsNullOrEmpty(validationResult.Item2))
                    {
                        new AlertDialog.Builder(Activity).SetTitle("Error")
                            .SetMessage(validationResult.Item2)
                            .SetCancelable(true)
                            .SetPositiveButton("OK", ((sender, args) =>
                            {
                            }))
                            .Show();

                        return true;
                    }

                    SaveSignInSheet().ContinueWith(result =>
                        {
                            if (result.IsFaulted)
                            {
                                AndHUD.Shared.Dismiss();
                                Toast.MakeText(Activity, "Sorry an error has occurred", ToastLength.Short).Show();
                            }
                            else if (result.Result)
                                ((MainActivity)Activity).PopFragment();
                        }, TaskScheduler.FromCurrentSynchronizationContext()
                    );

                    break;
                case Resource.Id.emp_sign:
                    SignRecord(tmpSignInSheet.EmpSig, EmpSig_RequestCode);
                    break;
                case Resource.Id.rep_sign:
                    SignRecord(tmpSignInSheet.RepSig, RepSig_RequestCode);
                    break;
                case Resource.Id.sig_request:
                    RequestSignature();
                    break;
                case Resource.Id.delete:
                    DeleteRecord();
                    break;
                case Resource.Id.contacts:
                case Resource.Id.logout:
                    //handled by activity
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Validation runs first, so an invalid sheet cannot be signed. SignatureActivity gets a
        /// summary line, the existing signature and RecNum as the signature ID. A representative
        /// signature also gets the signer, site IDs and type "RepSite", while an employee signature
        /// is sent only as "EmpSite". The result comes back through OnActivityResult under the same
        /// requestCode.
        /// </summary>
        void SignRecord(string signature, int requestCode)
        {
            var validationResult = ItemStore.Instance.SignInSheetManager.ValidateSignSheet(tmpSignInSheet);

            if (!String.IsNullOrEmpty(validationResult.Item2))
            {
                new AlertDialog.Builder(Activity).SetTitle("Error")
                    .SetMessage(validationResult.Item2)
                    .SetCancelable(true)
                    .SetPositiveButton("OK", ((sender, e) =>
                    {
                    }))
                    .Show();

                return;
            }

            // Marked unsaved before the activity starts, because a returned signature is written
            // only into tmpSignInSheet.
            _unsavedChanges = true;

            Intent intent = new Intent(Activity, typeof(SignatureActivity));
            // Produces text like "Sign Sheet for <SiteName> <StrDOS> TimeIn: 9:00 AM TimeOut: 3:00
            // PM"; the time format follows the device culture.
            intent.PutExtra(SignatureFragment.ExtraDisplayText, $"Sign Sheet for {tmpSignInSheet.SiteName} {tmpSignInSheet.StrDOS} TimeIn: {tmpSignInSheet.SignIn.ToShortTimeString()} TimeOut: {tmpSignInSheet.SignOut.ToShortTimeString()}");
            intent.PutExtra(SignatureFragment.ExtraSignature, signature);
            intent.PutExtra(SignatureFragment.ExtraSignatureID, tmpSignInSheet.RecNum.ToString());

            if (requestCode == RepSig_RequestCode)
            {
                intent.PutExtra(SignatureFragment.ExtraTitleOfSigner, "Select title");
                intent.PutExtra(SignatureFragment.ExtraSignerId, tmpSignInSheet.SignerID);
                intent.PutExtra(SignatureFragment.ExtraSiteID, tmpSignInSheet.SiteID);
                intent.PutExtra(SignatureFragment.ExtraNSiteID, tmpSignInSheet.NSiteID);
                intent.PutExtra(SignatureFragment.ExtraLocation, "");
                intent.PutExtra(SignatureFragment.ExtraDOS, "");
                intent.PutExtra(SignatureFragment.ExtraSigType, "RepSite");
            }
            else
            {
                intent.PutExtra(SignatureFragment.ExtraSigType, "EmpSite");
            }

            StartActivityForResult(intent, requestCode);
        }

        /// <summary>
        /// Asks for confirmation, then deletes through _signInSheetManager. The outer try covers
        /// only building and showing the dialog; failures inside the Yes handler are handled by its
        /// own try. The outer catch reports to App Center Crashes with the user, record, action and
        /// offline flag, then rethrows.
        /// </summary>
        void DeleteRecord()
        {
            try
            {
                new AlertDialog.Builder(Activity).SetMessage("Are you sure you want to delete this sign in sheet?").SetTitle("Delete?").SetPositiveButton("Yes", async (object o, DialogClickEventArgs eventArgs) =>
                {
                    AndHUD.Shared.Show(Activity, "Deleting sign in sheet...", -1, MaskType.Clear);

                    Tuple<string, string> result;
                    try
                    {
                        // An exception from the delete dismisses the HUD, shows a generic Toast
                        // and leaves the screen open. A result whose Item1 is not "Success" shows
                        // Item2 to the user instead.
                        result = await _signInSheetManager.DeleteSignSheet(tmpSignInSheet);
                    }
                    catch (Exception)
                    {
                        AndHUD.Shared.Dismiss();
                        Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Long).Show();
                        return;
                    }

                    if (result.Item1 == "Success")
                    {
                        // The same invoice refresh flags SaveSignInSheet sets, so invoice views
                        // reload after the sheet is removed.
                        if (_invoiceMode)
                        {
                            InvoiceManager.Instance.Reprocess = true;
                            InvoiceManager.Instance.RefreshSignSheetRows = true;
                        }

                        AndHUD.Shared.Dismiss();

                        ((MainActivity)Activity).PopFragment();
                    }
                    else
                    {
                        AndHUD.Shared.Dismiss();

                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(Activity, "Sorry an error has occurred.\r\n" + result.Item2, ToastLength.Long).Show();
                        });
                    }
                }).SetNegativeButton("No", (object o, DialogClickEventArgs eventArgs) =>
                {

                }).SetCancelable(true).Show();
            }
            catch (Exception e)
            {
                AndHUD.Shared.Dismiss();

                Activity.RunOnUiThread(() =>
                {
                    Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Long).Show();
                });


                var properties = new Dictionary<string, string>
                        {
                            {"UserID", Settings.EmpID.ToString()},
                            { "RecordID", tmpSignInSheet.RecNum.ToString()},
                            { "Action", "Deleting sign sheet" },
                            { "OfflineMode", Settings.OfflineMode.ToString() }
                        };
                Crashes.TrackError(e, properties);
                throw;
            }
        }

        /// <summary>
        /// A cancelled or failed signature activity returns early and changes nothing. The
        /// representative result may carry a signer ID, which replaces SignerID only when it is
        /// non-empty. Once both signatures are present the sheet saves itself and the screen closes
        /// on success; the async void means exceptions from that save are not returned to any
        /// caller.
        /// </summary>
        public override async void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode != (int)Result.Ok)
                return;

            UpdateFieldValues();

            if (requestCode == EmpSig_RequestCode)
            {
                var signature = data.GetStringExtra(SignatureFragment.ExtraSignature);
                tmpSignInSheet.EmpSig = signature;
            }
            else if (requestCode == RepSig_RequestCode)
            {
                var signature = data.GetStringExtra(SignatureFragment.ExtraSignature);
                var signerId = data.GetStringExtra(SignatureFragment.ExtraSignerId);
                tmpSignInSheet.RepSig = signature;

                if (!string.IsNullOrEmpty(signerId))
                    tmpSignInSheet.SignerID = signerId;
            }

            // Example: the employee signed earlier and the representative has just signed, so both
            // strings are set and the sheet is saved without pressing save. Note that this save
            // skips ValidateSignSheet.
            if (!string.IsNullOrEmpty(tmpSignInSheet.EmpSig) && !string.IsNullOrEmpty(tmpSignInSheet.RepSig))
            {
                var saved = await this.SaveSignInSheet();

                if(saved)
                    ((MainActivity)Activity).PopFragment();
            }
        }

        /// <summary>
        /// Needs a synced sheet, a site array and a positive numeric SignerID, each checked in turn
        /// with its own dialog. A non-numeric SignerID makes Convert.ToInt32 throw before any HUD
        /// is shown. When online it saves the sheet first, then sends a request for the chosen
        /// signer and closes the screen if the request succeeds.
        /// </summary>
        private async Task<bool> RequestSignature()
        {

            if (!tmpSignInSheet.Synced)
            {
                var errMsg = new AlertDialog.Builder(Activity);
                errMsg.SetTitle("Error").SetMessage("To send a signature request for a sign in sheet that sign in sheet must be synced first.").SetPositiveButton("OK", (o, eventArgs) =>
                {
                    errMsg.Dispose();
                }).SetCancelable(true).Show();

                return false;
            }

            if (sites == null)
            {
                var errMsg = new AlertDialog.Builder(Activity);
                errMsg.SetTitle("Error").SetMessage("Please select a site first.").SetPositiveButton("OK", (o, eventArgs) =>
                {
                    errMsg.Dispose();
                }).SetCancelable(true).Show();

                return false;
            }

            if (string.IsNullOrEmpty(tmpSignInSheet.SignerID) || Convert.ToInt32(tmpSignInSheet.SignerID) <= 0)
            {
                var errMsg = new AlertDialog.Builder(Activity);
                errMsg.SetTitle("Error").SetMessage("To send a signature request, first select who the signer on this sign in sheet is.").SetPositiveButton("OK", (o, eventArgs) =>
                {
                    errMsg.Dispose();
                }).SetCancelable(true).Show();

                return false;
            }

            AndHUD.Shared.Show(Activity, "Loading...", -1, MaskType.Clear);

            try
            {
                if (GalbeliaService.Instance.IsConnected())
                {

                    var manager = new SignatureRequestManager();
                    manager.RecType = "2";
                    manager.SignInSheet = tmpSignInSheet;
                    manager.Site = site;

                    // SaveSignInSheet shows and dismisses its own "Saving..." HUD, so this HUD is
                    // dismissed here and a new one is shown for sending.
                    var saved = await this.SaveSignInSheet();

                    AndHUD.Shared.Dismiss();

                    if (saved)
                    {
                        AndHUD.Shared.Show(Activity, "Sending request...", -1, MaskType.Clear);

                        // The signer is matched by ContactID in the current signer list; no match
                        // stops here with a Toast and a false result.
                        var signee = _signeeContacts.FirstOrDefault(x => x.ContactID == tmpSignInSheet.SignerID);

                        if (signee == null)
                        {
                            AndHUD.Shared.Dismiss();
                            Toast.MakeText(Activity, "Please select the signer", ToastLength.Short).Show();
                            return false;
                        }

                        // The contact's fields are copied into a ContactStudent and sent with
                        // RecNum as the record ID. The returned tuple's Item1 reports success and
                        // Item2 carries the message shown on failure.
                        var request =
                            await SignatureContactsManager.SendRequest(
                                new ContactStudent
                                {
                                    FirstName = signee.FirstName,
                                    LastName = signee.LastName,
                                    ContactID = signee.ContactID,
                                    TitleID = signee.TitleID,
                                    Title = signee.Title,
                                    Email = signee.Email,
                                    Phone = signee.Phone
                                },
                                tmpSignInSheet.RecNum.ToString(), "",
                                2, ItemStore.Instance);

                        if (request.Item1)
                        {
                            Toast.MakeText(Activity, "Request Sent.", ToastLength.Long).Show();
                            ((INavigationController)Activity).PopFragment("");
                        }
                        else
                        {
                            Toast.MakeText(Activity, request.Item2, ToastLength.Long).Show();
                        }

                        AndHUD.Shared.Dismiss();
                    }
                    else
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(Activity, "Sorry something went wrong.",
                                ToastLength.Long).Show();
                        });
                    }
                }
                else
                {
                    Toast.MakeText(Activity, "Unable to connect to the internet, to use this feature you must be online.", ToastLength.Long).Show();
                }
            }
            catch (Exception)
            {
                // Dismisses the HUD and shows a Toast, then rethrows, so the exception ends up in
                // the returned Task.
                AndHUD.Shared.Dismiss();

                Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Long).Show();

                throw;
            }

            return true;
        }

        /// <summary>
        /// Shows a HUD, awaits the manager's save and returns true only when Item1 is "Success";
        /// any other result shows Item2 in a dialog and returns false. An exception from
        /// SaveSignSheet leaves this method at the await with the HUD still shown, which is why the
        /// menu save paths dismiss it themselves.
        /// </summary>
        private async Task<bool> SaveSignInSheet()
        {
            AndHUD.Shared.Show(Activity, "Saving...", -1, MaskType.Clear);

            var task = _signInSheetManager.SaveSignSheet(tmpSignInSheet);

            await task;

            if (task.IsCompleted)
            {
                AndHUD.Shared.Dismiss();

                if (task.Result.Item1 == "Success")
                {
                    if (_invoiceMode)
                    {
                        InvoiceManager.Instance.Reprocess = true;
                        InvoiceManager.Instance.RefreshSignSheetRows = true;
                    }

                    return true;
                }
                
                new AlertDialog.Builder(Activity).SetCancelable(true).SetTitle("Error").SetMessage(task.Result.Item2).SetPositiveButton("OK", (sender, args) => { }).Show();

                return false;
            }
            else
            {
                AndHUD.Shared.Dismiss();

                Toast.MakeText(Activity, "Sorry an error has occurred", ToastLength.Short).Show();

                return false;
            }
        }

        /// <summary>
        /// Copies tmpSignInSheet into the views in a fixed order. The site spinner goes to the row
        /// whose SiteID equals the sheet's, and its ItemSelected handler copies that site back into
        /// the sheet. The signer list and session times are then rebuilt for that site.
        /// </summary>
        private void UpdateFieldValues()
        {
            _mDOSTextView.Text = tmpSignInSheet.DOS.ToShortDateString();
            _mtTimeInTextView.Text = tmpSignInSheet.SignIn.ToShortTimeString();
            _mtTimeOutTextView.Text = tmpSignInSheet.SignOut.ToShortTimeString();

            // Array.IndexOf compares with string equality, so the match is on the exact SiteID
            // text.
            var siteIds = sites.Select(x => x.SiteID).ToArray();

            int index = Array.IndexOf(siteIds, tmpSignInSheet.SiteID);
            _mSiteSpinner.SetSelection(index);

            UpdateSignButtons();

            UpdateSignees();

            _mSiteSpinner.Enabled = !_siteLocked;

            UpdateEarliestTimeInAndOut();
        }

        /// <summary>
        /// The employee item shows "Sign" with a black icon or "Signed" with a blue one. The
        /// representative item shows "Signed" in green, "Signature Requested" in yellow when
        /// SignatureRequestManager finds a request for this record, or "Sign" in grey.
        /// </summary>
        private void UpdateSignButtons()
        {
            if (_mEmpSignButton != null && _mRepSignButton != null)
            {
                string repSign;
                string empSign;

                int repSignIcon;
                int empSignIcon;

                if (String.IsNullOrEmpty(tmpSignInSheet.EmpSig))
                {
                    empSign = "Sign";
                    empSignIcon = Resource.Drawable.ic_assignment_ind_black_24dp;
                }
                else
                {
                    empSign = "Signed";
                    empSignIcon = Resource.Drawable.ic_assignment_ind_blue_24dp;
                }

                if (String.IsNullOrEmpty(tmpSignInSheet.RepSig))
                {
                    if (SignatureRequestManager.SignatureRequestForRecord(tmpSignInSheet))
                    {
                        repSign = "Signature Requested";
                        repSignIcon = Resource.Drawable.ic_assignment_ind_yellow;
                    }
                    else
                    {
                        repSign = "Sign";
                        repSignIcon = Resource.Drawable.ic_assignment_ind_grey_24dp;
                    }

                }
                else
                {
                    repSign = "Signed";
                    repSignIcon = Resource.Drawable.ic_assignment_ind_green_24dp;
                }

                _mEmpSignButton.SetIcon(empSignIcon).SetTitle(empSign);
                _mRepSignButton.SetIcon(repSignIcon).SetTitle(repSign);
            }
        }

        /// <summary>
        /// Looks up the earliest and latest session times for the sheet's DOS and SiteID. Both
        /// labels show "N/A" when Item1 is DateTime.MinValue; otherwise each shows its time in the
        /// short time format.
        /// </summary>
        private void UpdateEarliestTimeInAndOut()
        {
            var earliestAndLatestSessions = ItemStore.Instance.SessionsManager.EarliestAndLatestTimesForDate(tmpSignInSheet.DOS, tmpSignInSheet.SiteID);

            var earliestStartText = $"Earliest session time: {(earliestAndLatestSessions.Item1 != DateTime.MinValue ? earliestAndLatestSessions.Item1.ToShortTimeString() : "N/A")}";
            var latestEndText = $"Latest session time: {(earliestAndLatestSessions.Item1 != DateTime.MinValue ? earliestAndLatestSessions.Item2.ToShortTimeString() : "N/A")}";

            _mEarliestStartTime.Text = earliestStartText;
            _mLatestEndTime.Text = latestEndText;
        }

        /// <summary>
        /// Picks the site ID from the chosen site, then from the sheet, and falls back to "". The
        /// signer list is that site's contacts from ItemStore after Distinct, with the placeholder
        /// prepended at index 0.
        /// </summary>
        private void UpdateSignees()
        {
            var siteId = site?.SiteID ?? tmpSignInSheet?.SiteID ?? "";

            _signeeContacts = ItemStore.Instance.GetSiteSignerContacts().Where(x => x.SiteID == siteId).Distinct().Prepend(new RSigSite
            {
                FirstName = DefaultSignerTitle,
                ContactID = ""
            }).ToArray();

            // Labels read "FirstName LastName - Title"; the dash appears only when ContactID
            // converts to a positive integer, so the placeholder shows just its text. A
            // non-numeric, non-empty ContactID makes Convert.ToInt32 throw here.
            var names = _signeeContacts.Select(x => $"{x.FirstName} {x.LastName} {(!string.IsNullOrEmpty(x.ContactID) && Convert.ToInt32(x.ContactID) > 0 ? "-" : "") } {x.Title}").ToArray();

            _mSpinnerSigneeTitle.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleListItem1, names);

            // The signer defaults to the previous sign sheet's signer when the sheet has no
            // SignerID, or when ClientID is "0" and the current SignerID is not in this site's
            // list. The previous signer is taken only if it appears in the current list.
            if (string.IsNullOrEmpty(tmpSignInSheet.SignerID) || (tmpSignInSheet.ClientID == "0" && _signeeContacts.FirstOrDefault(x => x.ContactID == tmpSignInSheet.SignerID) == null))
            {
                var lastSignSheet = ItemStore.Instance.SignInSheetManager.GetLastSignSheet(tmpSignInSheet);

                if (lastSignSheet != null && _signeeContacts.FirstOrDefault(x => x.ContactID == lastSignSheet.SignerID) != null)
                    tmpSignInSheet.SignerID = lastSignSheet.SignerID;
            }

            // With SignerID "", the placeholder at index 0 matches and becomes the selection.
            int index = Array.FindIndex(_signeeContacts, x => x.ContactID == tmpSignInSheet.SignerID);
            _mSpinnerSigneeTitle.SetSelection(index);
        }

        /// <summary>
        /// For a sheet with a positive ID and no site given, the site is found by the sheet's
        /// SiteID. A known site locks the site spinner. The sheet is copied so edits stay off the
        /// caller's object until saved. Invoice mode gets its own SignInSheetManager instead of the
        /// shared one from ItemStore.
        /// </summary>
        public static SignInSheetDetailFragment SignInSheetDetailFragmentInstance(Site site, SignInSheet signInSheet, bool invoiceMode = false)
        {
            if (site == null && signInSheet.ID > 0)
                site = ItemStore.Instance.Sites.FirstOrDefault(x => x.SiteID == signInSheet.SiteID);

            return new SignInSheetDetailFragment
            {
                site = site,
                _siteLocked = site != null,
                orgSignInSheet = signInSheet,
                tmpSignInSheet = signInSheet.Copy(),
                _signInSheetManager = invoiceMode ? new SignInSheetManager(false, true) : ItemStore.Instance.SignInSheetManager,
                _invoiceMode = invoiceMode
            };
        }

        /// <summary>
        /// With unsaved changes the user must confirm before the fragment is popped; Cancel keeps
        /// the screen open with its edits. Without changes the fragment is popped at once.
        /// </summary>
        public void BackButtonPressed()
        {
            if (_unsavedChanges)
            {
                new AlertDialog.Builder(Activity).SetTitle("Unsaved Changes")
                    .SetMessage("Are you sure you want to leave this sign sheet?")
                    .SetPositiveButton("YES", ((sender, args) =>
                    {
                        ((MainActivity)Activity).PopFragment();
                    }))
                    .SetNegativeButton("Cancel", ((sender, args) =>
                    {
                        //do nothing
                    }))
                    .Show();
            }
            else
            {
                ((MainActivity)Activity).PopFragment();
            }
        }
    }
}
