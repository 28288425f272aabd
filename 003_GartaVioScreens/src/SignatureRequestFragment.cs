/*
 * Lets the user pick or enter the person who will sign a record, then either sends that contact a
 * signature request or, for record types "3" and "4", only links or saves the contact and closes.
 * All server work and shared state go through the SignatureRequestManager handed to the factory
 * method; the chosen signer's ID is written back into its Session and SignInSheet, and returned
 * contacts are stored with YMDatabase. When saving a new contact returns similar existing
 * contacts, the form is swapped for a potential-matches panel whose buttons use a match, save the
 * entry as new anyway, or go back to the form. Each finished path closes the screen through the
 * host activity, which is cast to INavigationController.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.DL;
using GartaVio.Interfaces;

namespace GartaVio.Screens
{
    /// <summary>
    /// Must be created through SignatureRequestFragmentInstance, because every handler reads the
    /// manager field that only the factory sets.
    /// </summary>
    public class SignatureRequestFragment : Fragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// The manager is kept in a plain field rather than in the arguments bundle, so it lives
        /// only as long as this fragment instance does.
        /// </summary>
        public static SignatureRequestFragment SignatureRequestFragmentInstance(SignatureRequestManager sigRequestManager)
        {
            var signatureFragment = new SignatureRequestFragment();
            signatureFragment._mSignatureRequestManager = sigRequestManager;
            return signatureFragment;
        }
        private LinearLayout _mExistingContactArea;
        private LinearLayout _mPotentialMatchesArea;
        private TableLayout _mNewContactArea;
        private EditText _mFirstName;
        private EditText _mLastName;
        private EditText _mEmail;
        private Spinner _mTitle;
        private Spinner _mSiteSpinner;
        private Spinner _mExistingContact;
        private Spinner _mPotentialMatches;
        private Button _mSendRequest;
        private Button _cancelPC;
        private Button _saveAsNewPC;
        private Button _useMatchPC;
        /// <summary>
        /// Filled by SaveNewContact with the returned contacts whose ContactID is not "-1", in the
        /// same order as the PotentialMatches spinner, so a spinner position indexes this array
        /// directly.
        /// </summary>
        private RSigContact[] _potentialMatches;
        private SignatureRequestManager _mSignatureRequestManager;

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Keeps this instance across configuration changes, which is what keeps the
            // factory-set manager field from being lost.
            RetainInstance = true;

            View view = inflater.Inflate(Resource.Layout.signature_request_layout, container, false);

            _mExistingContactArea = view.FindViewById<LinearLayout>(Resource.Id.ExistingContactArea);
            _mNewContactArea = view.FindViewById<TableLayout>(Resource.Id.NewContactArea);
            _mPotentialMatchesArea = view.FindViewById<LinearLayout>(Resource.Id.PotentialMatchesArea);
            _mFirstName = view.FindViewById<EditText>(Resource.Id.FirstName);
            _mLastName = view.FindViewById<EditText>(Resource.Id.LastName);
            _mEmail = view.FindViewById<EditText>(Resource.Id.Email);
            _mTitle = view.FindViewById<Spinner>(Resource.Id.Title);
            _mSiteSpinner = view.FindViewById<Spinner>(Resource.Id.SiteSpinner);
            _mExistingContact = view.FindViewById<Spinner>(Resource.Id.ExistingContact);
            _mSendRequest = view.FindViewById<Button>(Resource.Id.SendRequest);
            _mPotentialMatches = view.FindViewById<Spinner>(Resource.Id.PotentialMatches);
            _cancelPC = view.FindViewById<Button>(Resource.Id.cancelPC);
            _saveAsNewPC = view.FindViewById<Button>(Resource.Id.saveNewPC);
            _useMatchPC = view.FindViewById<Button>(Resource.Id.useMatchPC);

            // The same TitleOfContacts list is checked later when a potential match is chosen, so
            // only titles offered here are accepted for a match.
            _mTitle.Adapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleDropDownItem1Line,
                _mSignatureRequestManager.TitleOfContacts);

            // With contacts available, the user picks from them; an entry whose ContactID is "-1"
            // acts as the choice that opens the new-contact form.
            if (_mSignatureRequestManager.Contacts.Length > 0)
            {
                _mExistingContact.Adapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleDropDownItem1Line, (from x in _mSignatureRequestManager.Contacts select x.FirstName + " " + x.LastName).ToArray<string>());

                _mExistingContact.ItemSelected += (sender, args) =>
                {
                    // Selecting an entry with ContactID "-1" shows the new-contact fields under
                    // the spinner; any other entry hides them.
                    _mNewContactArea.Visibility = _mSignatureRequestManager.Contacts[args.Position].ContactID == "-1" ? ViewStates.Visible : ViewStates.Gone;
                };
            }
            else
            {
                // No contacts means the form alone; hiding the existing area also steers
                // SaveContact, which checks this visibility before indexing Contacts.
                _mNewContactArea.Visibility = ViewStates.Visible;
                _mExistingContactArea.Visibility = ViewStates.Gone;
            }

            // A null RSigSites makes the comparison false, so it hides the site row just like an
            // empty array.
            if (_mSignatureRequestManager.RSigSites?.Length > 0)
            {
                _mSiteSpinner.Adapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleDropDownItem1Line,
                    (from x in _mSignatureRequestManager.RSigSites select x.SiteName).ToArray<string>());

                // With exactly one site, the spinner still shows its name but cannot be changed.
                if (_mSignatureRequestManager.RSigSites.Length == 1) _mSiteSpinner.Enabled = false;
            }
            else
            {
                var rlSite = view.FindViewById<TableRow>(Resource.Id.rlSite);
                rlSite.Visibility = ViewStates.Gone;
            }

            // Record types "3" and "4" only save the signer; every handler below repeats this
            // check to skip sending a request.
            if (_mSignatureRequestManager.RecType == "3" || _mSignatureRequestManager.RecType == "4")
            {
                _mSendRequest.Text = "Save";
            }

            // Returns from the potential-matches panel to the form; the existing-contact area
            // comes back only when there are contacts, matching how the screen was first laid out.
            _cancelPC.Click += (object s, EventArgs e) => 
            {
                _mNewContactArea.Visibility = ViewStates.Visible;
                _mPotentialMatchesArea.Visibility = ViewStates.Gone;
                _mSendRequest.Visibility = ViewStates.Visible;
                if (_mSignatureRequestManager.Contacts.Length > 0) _mExistingContactArea.Visibility = ViewStates.Visible;
            };

            _useMatchPC.Click += async (object s, EventArgs e) =>
            {
                try
                {
                    // The spinner position maps straight into _potentialMatches because the
                    // adapter was built from that array in the same order.
                    var contact = _potentialMatches[_mPotentialMatches.SelectedItemPosition];
                    // A match whose title is not one of TitleOfContacts is refused before any
                    // server call.
                    if (!_mSignatureRequestManager.TitleOfContacts.Contains(contact.Title))
                    {
                        new AlertDialog.Builder(Activity)
                            .SetTitle("Invalid Title")
                            .SetMessage("The title of the signer doesn't match the record being signed.")
                            .Show();
                        return;
                    }
                    AndHUD.Shared.Show(Activity);
                    // A null result from LinkContact ends the handler silently, with no database
                    // write and no navigation.
                    var updatedContact = await _mSignatureRequestManager.LinkContact(contact.ContactID);
                    AndHUD.Shared.Dismiss();
                    if (updatedContact != null)
                    {
                        // Session and SignInSheet are each optional; whichever is present receives
                        // the chosen signer.
                        if(_mSignatureRequestManager.Session != null)
                        {
                            _mSignatureRequestManager.Session.SigneeTitle = contact.Title;
                            _mSignatureRequestManager.Session.SignerID = contact.ContactID;
                        }
                        if (_mSignatureRequestManager.SignInSheet != null)
                        {
                            _mSignatureRequestManager.SignInSheet.SignerID = contact.ContactID;
                        }
                        YMDatabase.SaveItem(updatedContact);
                        if (_mSignatureRequestManager.RecType == "3" || _mSignatureRequestManager.RecType == "4")
                        {
                            var parentActivity = (INavigationController)Activity;
                            parentActivity.PopFragment("");
                        }
                        else
                        {
                            AndHUD.Shared.Show(Activity);
                            // ContactID is held as a string and must parse as an integer here,
                            // otherwise Convert throws into the catch below.
                            var sigRequest = await _mSignatureRequestManager.SendSignatureRequest(Convert.ToInt32(updatedContact.ContactID));
                            AndHUD.Shared.Dismiss();
                            // The manager replies with a status in Item1 and a message in Item2,
                            // which is shown when the status is anything but "Success".
                            if (sigRequest.Item1 == "Success")
                            {
                                Toast.MakeText(Activity, "Request Sent.", ToastLength.Long).Show();
                                var parentActivity = (INavigationController)Activity;
                                parentActivity.PopFragment("");
                            }
                            else Toast.MakeText(Activity, sigRequest.Item2, ToastLength.Long).Show();
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Dismisses the progress overlay in case the exception was thrown while it was
                    // showing.
                    AndHUD.Shared.Dismiss();
                    Activity.RunOnUiThread(() =>
                    {
                        Toast.MakeText(Activity, "Sorry something went wrong\r\n" + exc.Message, ToastLength.Long).Show();
                    });
                }
                
            };

            _saveAsNewPC.Click += async (object sender, EventArgs args) =>
            {
                try
                {
                    // Saves the current form fields as a new contact and treats the first contact
                    // in the reply as the saved one.
                    var newContact = SerializeContact();
                    AndHUD.Shared.Show(Activity);
                    var response = await _mSignatureRequestManager.SaveContact(newContact, true);
                    AndHUD.Shared.Dismiss();

                    if (response.Item1 == "Success")
                    {
                        var contact = response.Item3.FirstOrDefault();

                        if (_mSignatureRequestManager.Session != null)
                        {
                            _mSignatureRequestManager.Session.SigneeTitle = contact.Title;
                            _mSignatureRequestManager.Session.SignerID = contact.ContactID;
                        }
                        if (_mSignatureRequestManager.SignInSheet != null)
                        {
                            _mSignatureRequestManager.SignInSheet.SignerID = contact.ContactID;
                        }

                        // For record types "2" and "4" the contact is stored as an RSigSite: the
                        // JSON round trip copies the properties the two types share, and SiteID
                        // comes from SignInSheet, which these types therefore need to be set.
                        if (_mSignatureRequestManager.RecType == "2" || _mSignatureRequestManager.RecType == "4")
                        {
                            var rsigsite = JsonConvert.DeserializeObject<RSigSite>(JsonConvert.SerializeObject(contact));
                            rsigsite.SiteID = _mSignatureRequestManager.SignInSheet.SiteID;
                            YMDatabase.SaveItem(rsigsite);
                        }
                        else 
                        {
                            YMDatabase.SaveItem(contact);
                        }

                        // Types "3" and "4" close here; other types go on to send the request to
                        // the newly saved contact.
                        if (_mSignatureRequestManager.RecType == "3" || _mSignatureRequestManager.RecType == "4")
                        {
                            var parentActivity = (INavigationController)Activity;
                            parentActivity.PopFragment("");
                        }
                        else
                        {
                            AndHUD.Shared.Show(Activity);
                            var sigRequest = await _mSignatureRequestManager.SendSignatureRequest(Convert.ToInt32(contact.ContactID));
                            AndHUD.Shared.Dismiss();
                            if (sigRequest.Item1 == "Success")
                            {
                                Toast.MakeText(Activity, "Request Sent.", ToastLength.Long).Show();
                                var parentActivity = (INavigationController)Activity;
                                parentActivity.PopFragment("");
                            } else
                            {
                                Toast.MakeText(Activity, sigRequest.Item2, ToastLength.Long).Show();
                            }
                        }
                    }
                    else
                    {
                        // On a failed save the status and message are shown together, separated by
                        // a line break.
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(Activity, response.Item1 + "\r\n" + response.Item2, ToastLength.Long).Show();
                        });
                    }

                }
                catch (Exception e)
                {
                    AndHUD.Shared.Dismiss();
                    Activity.RunOnUiThread(() =>
                    {
                        Toast.MakeText(Activity, "Sorry something went wrong\r\n" + e.Message, ToastLength.Long).Show();
                    });
                }
            };

            // One button serves both modes: types "3" and "4" save or link the signer, the rest
            // send a signature request.
            _mSendRequest.Click += async (object sender, EventArgs args) =>
            {
                try
                {
                    if (_mSignatureRequestManager.RecType == "3" || _mSignatureRequestManager.RecType == "4")
                    {
                        await SaveContact();
                    }
                    else
                    {
                        await SendSignatureRequest(sender, args);
                    }
                }
                catch (Exception e)
                {
                    AndHUD.Shared.Dismiss();
                    Activity.RunOnUiThread(() =>
                    {
                        Toast.MakeText(Activity, "Sorry something went wrong\r\n" + e.Message, ToastLength.Long).Show();
                    });
                }
            };

            return view; 
        }

        /// <summary>
        /// Returns a status and a contact ID: "Success" with the ID, the validation message,
        /// "Pending User Action" when matches or an opt-out were found, or "Error"; callers go on
        /// only on "Success".
        /// </summary>
        private async Task<Tuple<string, string>> SaveNewContact()
        {
            var check = SignatureRequestManager.ValidateContact(SerializeContact());
            // ValidateContact reports problems in Item1 and their text in Item2; an empty Item1
            // means the form is valid.
            var validate = check.Item1.Count == 0 ? "Valid" : check.Item2;
            if (validate != "Valid")
            {
                var dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);
                dialog.SetTitle("Error")
                    .SetMessage(validate)
                    .SetPositiveButton("OK", (s, e) => { })
                    .SetCancelable(true)
                    .Show();
                return new Tuple<string, string>(validate, "");
            }

            // Reads the form again, so the saved contact reflects the fields at this moment.
            var contact = SerializeContact();

            AndHUD.Shared.Show(Activity);
            var response = await _mSignatureRequestManager.SaveContact(contact, true);
            AndHUD.Shared.Dismiss();

            if (response.Item1 == "Success")
            {
                // A reply entry with ContactID "-1" is not offered as a match; the remaining ones
                // are.
                var potentialMatches = response.Item3.Where(x => x.ContactID != "-1").ToArray();
                // This branch is taken only when every returned entry has ContactID "-1", so the
                // ID returned is "-1" and SendSignatureRequest then reports the person as opted
                // out.
                if (potentialMatches.Length == 0)
                {
                    return new Tuple<string, string>("Success", response.Item3[0].ContactID);
                }
                else
                {
                    var firstEntry = response.Item3.FirstOrDefault();

                    Func<RSigContact, string> formatEmail = c => string.IsNullOrEmpty(c.Email) ? "" : " ("+c.Email.Substring(0, 1) + "xxxx" + c.Email.Substring(c.Email.IndexOf('@'), 2) + "xxx)";

                    // A real ID in the first entry means similar records exist; a "-1" first entry
                    // is treated as an opt-out.
                    if (firstEntry.ContactID != "-1")
                    {
                        var dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);
                        dialog.SetTitle(_mSignatureRequestManager.RecType == "3" ? "Warning!!!" : "Question")
                            .SetMessage("We have found record(s) that resemble the record you are updating")
                            .SetPositiveButton("Continue Search", (s, e) => { })
                            .SetNegativeButton("No Match", (s, e) => { _mNewContactArea.Visibility = ViewStates.Gone; _mPotentialMatchesArea.Visibility = ViewStates.Visible; _mSendRequest.Visibility = ViewStates.Gone; _mExistingContactArea.Visibility = ViewStates.Gone;
                                _mPotentialMatches.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleListItem1, _potentialMatches.Select(x => x.FirstName + " " + x.LastName+formatEmail(x)).ToArray());
                            })
                            .SetCancelable(true)
                            .Show();
                    } else
                    {
                        // Shown when the first entry is "-1" but others are not; _potentialMatches
                        // is still filled, though this dialog does not open the panel.
                        var dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);
                        dialog.SetTitle("Sorry")
                            .SetMessage("This person has opted out of receiving signature requests. For more information contact a staff member.")
                            .SetPositiveButton("OK", (s, e) => { })
                            .SetCancelable(true)
                            .Show();
                    }
                    

                    // Set after the dialog is shown but before any of its buttons can be pressed,
                    // so the "No Match" handler sees these matches.
                    _potentialMatches = potentialMatches;
                    return new Tuple<string, string>("Pending User Action", "");
                }
            } else
            {
                var dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);
                dialog.SetTitle(response.Item1)
                    .SetMessage(response.Item2)
                    .SetPositiveButton("OK", (s, e) => { })
                    .SetCancelable(true)
                    .Show();
                // The server's status and message have already been shown as the dialog title and
                // body.
                return new Tuple<string, string>("Error", "");
            }
        }

        /// <summary>
        /// Used for record types "3" and "4": links the selected existing contact, or falls back to
        /// saving the form as a new contact.
        /// </summary>
        private async Task<string> SaveContact()
        {
            // The visibility test comes first so Contacts is not indexed when the existing-contact
            // area was hidden because the list is empty.
            if (_mExistingContactArea.Visibility == ViewStates.Visible && _mSignatureRequestManager.Contacts[_mExistingContact.SelectedItemPosition].ContactID != "-1")
            {
                var contact = _mSignatureRequestManager.Contacts[_mExistingContact.SelectedItemPosition];
                AndHUD.Shared.Show(Activity);
                var updatedContact = await _mSignatureRequestManager.LinkContact(contact.ContactID);
                AndHUD.Shared.Dismiss();
                if (updatedContact != null)
                {
                    if (_mSignatureRequestManager.Session != null)
                    {
                        _mSignatureRequestManager.Session.SigneeTitle = contact.Title;
                        _mSignatureRequestManager.Session.SignerID = contact.ContactID;
                    }
                    if (_mSignatureRequestManager.SignInSheet != null)
                    {
                        _mSignatureRequestManager.SignInSheet.SignerID = contact.ContactID;
                    }
                    // Stores the contact returned by LinkContact, not the one picked from the
                    // list, then closes the screen.
                    YMDatabase.SaveItem(updatedContact);
                    var parentActivity = (INavigationController)Activity;
                    parentActivity.PopFragment("");
                    return "Success";
                } else
                {
                    return "Error";
                }
                
            } else
            {
                // A new contact may end in the match or opt-out dialogs, in which case the status
                // is "Pending User Action" and the screen stays open.
                var response = await SaveNewContact();
                return response.Item1;
            }
        }

        /// <summary>
        /// Resolves the contact ID either from the selected existing contact or by saving a new
        /// one, then asks the manager to send the request; errors are handled here, so they do not
        /// reach the click handler's catch.
        /// </summary>
        private async Task<string> SendSignatureRequest(object sender, EventArgs e) 
        {
            try
            {
                var contactId = "-1";
                // The length test comes first so an empty Contacts array is never indexed; a "-1"
                // selection also means the form holds a new contact.
                if (_mSignatureRequestManager.Contacts.Length == 0 || _mSignatureRequestManager.Contacts[_mExistingContact.SelectedItemPosition].ContactID == "-1")
                {
                    var response = await SaveNewContact();
                    // Any other status, including "Pending User Action", stops here; the dialogs
                    // are already shown and the potential-matches buttons take over from there.
                    if(response.Item1 != "Success")
                    {
                        return "";
                    }
                    contactId = response.Item2;
                }
                else
                {
                    contactId = _mSignatureRequestManager.Contacts[_mExistingContact.SelectedItemPosition].ContactID;
                }

                // A "-1" ID can still arrive from SaveNewContact when every returned entry had
                // that ID, and it is treated as an opt-out.
                if (contactId == "-1") 
                {
                    Toast.MakeText(Activity, "Sorry this person has opted out of receiving signature requests.", ToastLength.Long).Show();
                    return ""; 
                }

                AndHUD.Shared.Show(Activity);
                var sigRequest = await _mSignatureRequestManager.SendSignatureRequest(Convert.ToInt32(contactId));
                AndHUD.Shared.Dismiss();

                if (sigRequest.Item1 == "Success")
                {
                    Toast.MakeText(Activity, "Request Sent.", ToastLength.Long).Show();
                    var parentActivity = (INavigationController)Activity;
                    parentActivity.PopFragment("");
                }
                else Toast.MakeText(Activity, sigRequest.Item2, ToastLength.Long).Show();
            }
            catch(Exception)
            {
                AndHUD.Shared.Dismiss();
                Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Long).Show();
            }
            return "";
        }

        /// <summary>
        /// Builds a fresh RSigContact from the current form on each call, with no ContactID set;
        /// the title is whatever the title spinner has selected.
        /// </summary>
        private RSigContact SerializeContact()
        {
            return new RSigContact
            {
                FirstName = _mFirstName.Text,
                LastName = _mLastName.Text,
                Email = _mEmail.Text,
                Title = _mTitle.SelectedItem.ToString()
            };
        }
    }
}
