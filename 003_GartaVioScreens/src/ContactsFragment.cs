/*
 * Provides an Android screen for linking, unlinking, creating and requesting sign-off from
 * contacts. It works either per student on the "Sessions" tab or per site on the "Signsheets" tab.
 * NewInstance preloads students and contacts into the shared SignatureContactsManager and seeds
 * the site, student and display flags; OnCreateView then wires the widgets and points the site
 * spinner at the seeded site. Tab and site changes flow through SiteChanged, which toggles rows
 * and reloads students or site contacts, and student selection plus each successful link, unlink
 * or save ends in UpdateContactLists redrawing the spinners from the manager's lists. Spinner
 * positions are used directly as indexes into the matching manager or fragment arrays, so adapters
 * must be built from those same arrays in the same order. Changes set dataChanged, which
 * BackButtonPressed uses to start reloads of cached contact data before leaving.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using BelneLin.Helpers;
using GartaVio.Interfaces;
using AndroidX.Fragment.App;
using Android.Content;
using Xamarin.Essentials;
using Android.Content.PM;
using Android.Locations;
using BelneLin.Data;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using static Android.Provider.Telephony;
using BelneLin;

using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using Android.Media;
using static Android.Graphics.ImageDecoder;
using Android.Graphics;
using Android.Content.Res;
using AndroidHUD;
using Java.Util.Jar;
using Android.Media.Audiofx;
using Android.Renderscripts;
using Google.Android.Material.Tabs;

namespace GartaVio.Screens
{
    /// <summary>
    /// Instances must come from NewInstance, because the manager, store, selections and flags are
    /// only set by its object initializer and OnCreateView reads _contactsManager immediately.
    /// </summary>
    public class ContactsFragment : AndroidX.Fragment.App.Fragment, IBackButtonWarning
    {
        ItemStore _itemStore;
        SignatureContactsManager _contactsManager;

        TabLayout _tabLayout;

        LinearLayout _existingContactsArea;
        TableLayout _newContactArea;
        LinearLayout _studentsRow;
        LinearLayout _potentialMatchesArea;
        LinearLayout _unlinkedContactsRow;
        LinearLayout _linkedContactsRow;
        TextView _peopleWhoSign;
        TextView _signsheetsHomeMsg;

        Spinner _sites, _students, _unlinkedContacts, _linkedContacts, _titles, _matches;
        EditText _firstName, _lastName, _email;

        Button _btnLinkContact, _btnUnlinkContact, _btnAddNewContact, _btnCancelNew,
               _btnSaveContact, _btnCancelMatches, _btnUseMatch, _btnSaveAsNew, _btnSendRequest;

        /// <summary>
        /// Set after each successful link, unlink, match use or save; only BackButtonPressed reads
        /// it, to decide whether the cached contact data needs reloading.
        /// </summary>
        bool dataChanged = false;
        /// <summary>
        /// True while the Signsheets tab is active; it selects site-wide contact loading with
        /// student 0 and request type 2 instead of per-student loading and type 1.
        /// </summary>
        bool signsheetMode;
        /// <summary>
        /// Set only by NewInstance; when true the tab strip is hidden once the view is built, so
        /// the mode stays at its initial value.
        /// </summary>
        bool hideRecordTypeToggle;
        /// <summary>
        /// Hides the send-request button; SiteChanged checks it again each time it would otherwise
        /// show the button.
        /// </summary>
        bool hideRequestButton;
        /// <summary>
        /// Replaced on each site spinner selection and read without null checks by SiteChanged,
        /// FilterTitles, UpdateContactLists and the link and save calls.
        /// </summary>
        SignerSite _selectedSite;
        /// <summary>
        /// May be null, for example in signsheet mode; calls then fall back to ClientID 0 and an
        /// empty StdID.
        /// </summary>
        SignerStudent _selectedStud;
        /// <summary>
        /// Parallel to the titles spinner rows; rebuilt by FilterTitles each time the new-contact
        /// form opens.
        /// </summary>
        ContactTitle[] _filteredTitles;
        /// <summary>
        /// Parallel to the matches spinner rows; filled only when a save answers
        /// "PotentialMatches".
        /// </summary>
        ContactStudent[] _potentialMatches;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.contacts, container, false);
            var toolbar = view.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.bl_toolbar);
            toolbar.InflateMenu(Resource.Menu.reload_menu);
            // The reload item refreshes the cached signer contacts behind a progress overlay and
            // then pops this fragment, so the screen is left after reloading rather than rebuilt
            // in place.
            toolbar.MenuItemClick += async (sender, e) =>
            {
                //Reload
                if (e.Item.ItemId == Resource.Id.bl_reload)
                {
                    AndHUD.Shared.Show(Activity, null);
                    await _itemStore.ReloadItem(ItemStore.DataItems.SignerContacts);
                    AndHUD.Shared.Dismiss(Activity);
                    ((MainActivity)Activity).PopFragment();
                }
            };

            _tabLayout = view.FindViewById<TabLayout>(Resource.Id.contacts_tabs);

            // Tab text doubles as the mode key: TabSelected compares it to "Signsheets", so
            // renaming this text changes which mode a tab selects.
            _tabLayout.AddTab(_tabLayout.NewTab().SetText("Sessions"));
            _tabLayout.AddTab(_tabLayout.NewTab().SetText("Signsheets"));

            _existingContactsArea = view.FindViewById<LinearLayout>(Resource.Id.contacts_existingContactsArea);
            _newContactArea = view.FindViewById<TableLayout>(Resource.Id.newContactArea);
            _potentialMatchesArea = view.FindViewById<LinearLayout>(Resource.Id.contacts_potentialMatches);
            _studentsRow = view.FindViewById<LinearLayout>(Resource.Id.studentsRow);
            _unlinkedContactsRow = view.FindViewById<LinearLayout>(Resource.Id.unlinkedContactsRow);
            _linkedContactsRow = view.FindViewById<LinearLayout>(Resource.Id.linkedContactsRow);
            _peopleWhoSign = view.FindViewById<TextView>(Resource.Id.peopleWhoSign);
            _signsheetsHomeMsg = view.FindViewById<TextView>(Resource.Id.signsheetNoHome);

            _sites = view.FindViewById<Spinner>(Resource.Id.contacts_sites);
            _students = view.FindViewById<Spinner>(Resource.Id.contacts_students);
            _unlinkedContacts = view.FindViewById<Spinner>(Resource.Id.contacts_unlinked);
            _linkedContacts = view.FindViewById<Spinner>(Resource.Id.contacts_linked);
            _titles = view.FindViewById<Spinner>(Resource.Id.contacts_titles);
            _matches = view.FindViewById<Spinner>(Resource.Id.contacts_matches);

            _btnLinkContact = view.FindViewById<Button>(Resource.Id.contacts_btnLinkContact);
            _btnUnlinkContact = view.FindViewById<Button>(Resource.Id.contacts_btnUnlinkContact);
            _btnAddNewContact = view.FindViewById<Button>(Resource.Id.addNewContact_btn);
            _btnCancelNew = view.FindViewById<Button>(Resource.Id.contacts_btnCancelNewContact);
            _btnSaveContact = view.FindViewById<Button>(Resource.Id.contacts_btnSaveContact);
            _btnCancelMatches = view.FindViewById<Button>(Resource.Id.contacts_btnCancelMatches);
            _btnUseMatch = view.FindViewById<Button>(Resource.Id.contacts_btnUseMatch);
            _btnSaveAsNew = view.FindViewById<Button>(Resource.Id.contacts_btnSaveAsNew);
            _btnSendRequest = view.FindViewById<Button>(Resource.Id.sendContactRequest_btn);

            _firstName = view.FindViewById<EditText>(Resource.Id.contacts_firstName);
            _lastName = view.FindViewById<EditText>(Resource.Id.contacts_lastName);
            _email = view.FindViewById<EditText>(Resource.Id.contacts_email);

            // The view starts on the existing-contacts area; the new-contact form and match picker
            // are shown only by the add and save handlers.
            _potentialMatchesArea.Visibility = ViewStates.Gone;
            _newContactArea.Visibility = ViewStates.Gone;

            // Sites Dropdown
            _sites.Adapter = new ArrayAdapter<string>(
                        this.Activity,
                        Android.Resource.Layout.SimpleSpinnerItem,
                        _contactsManager.Sites.Select(x => x.Name + (x.Location != "Home" ? " -" + x.Location : "")).ToArray());

            // Switching tabs only changes the mode and reruns SiteChanged, which expects a site to
            // be selected already.
            _tabLayout.TabSelected += (sender, e) =>
            {
                signsheetMode = e.Tab.Text == "Signsheets";
                SiteChanged();
            };

            // The tab listener stays attached, but with the strip gone no tab can be picked, so
            // the mode remains what NewInstance passed in.
            if (hideRecordTypeToggle)
                _tabLayout.Visibility = ViewStates.Gone;

            // Site rows were built from Sites in order, so e.Position indexes Sites directly.
            // Labels append " -" and the location unless it is "Home": for example, name "Oak" at
            // "School" reads "Oak -School", and at "Home" it reads just "Oak".
            _sites.ItemSelected += (s, e) =>
            {
                _selectedSite = _contactsManager.Sites[e.Position];
                SiteChanged();
            };

            // Loads the chosen student's contacts for the current site with the per-student flag
            // false, whereas SiteChanged passes true with student 0 in signsheet mode. Both
            // contact spinners are then redrawn.
            _students.ItemSelected += async (s, e) =>
            {
                try
                {
                    _selectedStud = _contactsManager.SignerStudents[e.Position];
                    await _contactsManager.LoadContacts(_selectedStud.ClientID, _selectedSite.RecNum, false);
                    UpdateContactLists();
                }
                catch (Exception ex)
                {
                    Toast.MakeText(Activity, "Sorry something went wrong/r/n" + ex.Message, ToastLength.Short).Show();
                }
            };

            // The unlinked spinner's position indexes UnlinkedContacts; a negative position, as
            // with an empty spinner, shows a prompt instead. A false result shows the generic
            // error toast, and only success marks data as changed.
            _btnLinkContact.Click += async (s, e) =>
            {
                try
                {
                    if (_unlinkedContacts.SelectedItemPosition >= 0)
                    {
                        ContactStudent contact = _contactsManager.UnlinkedContacts[_unlinkedContacts.SelectedItemPosition];

                        if (await _contactsManager.LinkContact(contact, _selectedSite.RecNum, _selectedStud?.ClientID ?? 0))
                        {
                            dataChanged = true;
                            UpdateContactLists();
                        }
                        else
                            ErrorToast();
                    }
                    else
                        Toast.MakeText(Activity, "Please select a contact first", ToastLength.Short).Show();
                }
                catch (Exception ex)
                {
                    ErrorToast(ex.Message);
                }
            };

            // Mirrors linking against LinkedContacts; UnlinkContact takes the student ID before
            // the site ID, the reverse of LinkContact's order.
            _btnUnlinkContact.Click += async (s, e) =>
            {
                try
                {
                    if (_linkedContacts.SelectedItemPosition >= 0)
                    {
                        ContactStudent contact = _contactsManager.LinkedContacts[_linkedContacts.SelectedItemPosition];

                        if (await _contactsManager.UnlinkContact(contact, _selectedStud?.ClientID ?? 0, _selectedSite.RecNum))
                        {
                            dataChanged = true;
                            UpdateContactLists();
                        }
                        else
                            ErrorToast();
                    }
                    else
                        Toast.MakeText(Activity, "Please select a contact first", ToastLength.Short).Show();
                }
                catch (Exception ex)
                {
                    Toast.MakeText(Activity, "Sorry something went wrong/r/n" + ex.Message, ToastLength.Short).Show();
                }
            };

            // Opens the new-contact form. Signsheet mode needs only a site. In the second check &&
            // binds before ||, so it fires in Sessions mode when there is no student or the
            // student has ClientID 0, and in any mode when the site is null.
            _btnAddNewContact.Click += (s, e) =>
            {
                if (signsheetMode && _selectedSite == null)
                {
                    Toast.MakeText(Activity, "Please select a site first", ToastLength.Short).Show();
                    return;
                }
                else if (!signsheetMode && (_selectedStud == null || _selectedStud.ClientID == 0) || _selectedSite == null)
                {
                    Toast.MakeText(Activity, "Please select a site and student first", ToastLength.Short).Show();
                    return;
                }

                // Hiding the tab strip keeps the mode from changing while the form is open; cancel
                // shows it again.
                _tabLayout.Visibility = ViewStates.Gone;
                _existingContactsArea.Visibility = ViewStates.Gone;
                _newContactArea.Visibility = ViewStates.Visible;
                _potentialMatchesArea.Visibility = ViewStates.Gone;

                // Titles must be filtered before the adapter is built, because the adapter rows
                // and later index lookups both come from _filteredTitles.
                FilterTitles();

                _titles.Adapter = new ArrayAdapter<string>(
                        this.Activity,
                        Android.Resource.Layout.SimpleSpinnerItem,
                        _filteredTitles.Select(x => x.Title).ToArray());
            };

            // Returns from the form or match picker to the existing-contacts view and tab strip;
            // the form fields keep their text.
            _btnCancelNew.Click += (s, e) =>
            {
                _potentialMatchesArea.Visibility = ViewStates.Gone;
                _newContactArea.Visibility = ViewStates.Gone;
                _existingContactsArea.Visibility = ViewStates.Visible;
                _tabLayout.Visibility = ViewStates.Visible;
            };

            // Saves with confirm false; the match picker's save-as-new button repeats the save
            // with true.
            _btnSaveContact.Click += (s, e) =>
            {
                Save(false);
            };

            // Backs out of the match picker to the still-filled form without saving.
            _btnCancelMatches.Click += (s, e) =>
            {
                _potentialMatchesArea.Visibility = ViewStates.Gone;
                _newContactArea.Visibility = ViewStates.Visible;
            };

            _btnSaveAsNew.Click += (s, e) =>
            {
                Save(true);
            };

            // Links an existing matched contact instead of creating one. A title selected on the
            // form overrides the match's title and ID; with no title selected, the match keeps its
            // own.
            _btnUseMatch.Click += async (s, e) =>
            {
                try
                {
                    if (_matches.SelectedItemPosition >= 0)
                    {
                        var contact = _potentialMatches[_matches.SelectedItemPosition];
                        var title = (_titles.SelectedItemPosition >= 0 ? _filteredTitles[_titles.SelectedItemPosition] : null);
                        contact.TitleID = title?.TitleID ?? contact.TitleID;
                        contact.Title = title?.Title ?? contact.Title;

                        if (await _contactsManager.LinkContact(contact, _selectedSite.RecNum, _selectedStud?.ClientID ?? 0))
                        {
                            dataChanged = true;
                            _potentialMatchesArea.Visibility = ViewStates.Gone;
                            _newContactArea.Visibility = ViewStates.Gone;
                            _existingContactsArea.Visibility = ViewStates.Visible;

                            UpdateContactLists();
                        }
                        else
                            ErrorToast();
                    }
                    else
                        Toast.MakeText(Activity, "Please select a contact first", ToastLength.Short).Show();
                }
                catch (Exception ex)
                {
                    Toast.MakeText(Activity, "Sorry something went wrong/r/n" + ex.Message, ToastLength.Short).Show();
                }
            };

            // Requests sign-off from the selected linked contact with type 2 in signsheet mode and
            // 1 otherwise. StdID falls back to an empty string when no student is chosen. The call
            // uses ItemStore.Instance rather than the injected _itemStore and shows the result's
            // errMsg when it is not valid.
            _btnSendRequest.Click += async (s, e) =>
            {
                try
                {
                    if (_linkedContacts.SelectedItemPosition >= 0)
                    {
                        ContactStudent contact = _contactsManager.LinkedContacts[_linkedContacts.SelectedItemPosition];
                        var stdID = _selectedStud?.StdID ?? "";
                        var results = await SignatureContactsManager.SendRequest(contact, "0", stdID, signsheetMode ? 2 : 1, ItemStore.Instance);

                        if (results.valid)
                            Toast.MakeText(Activity, "Request Sent.", ToastLength.Long).Show();
                        else
                            Toast.MakeText(Activity, results.errMsg, ToastLength.Long).Show();
                    }
                    else
                        Toast.MakeText(Activity, "Please select a contact first", ToastLength.Long).Show();
                }
                catch (Exception)
                {
                    ErrorToast();
                }
            };

            // Points the site spinner at the site seeded by NewInstance, found in Sites by RecNum.
            if (_selectedSite != null)
            {
                int siteIndex = Array.FindIndex(_contactsManager.Sites, x => x.RecNum == _selectedSite.RecNum);
                _sites.SetSelection(siteIndex);
            }

            // SiteChanged also checks this flag each time it shows the button.
            if (hideRequestButton)
                _btnSendRequest.Visibility = ViewStates.Gone;

            return view;
        }

        /// <summary>
        /// Being async void, callers cannot await this method, so every failure is caught here and
        /// shown as a toast. In signsheet mode, a "Home" site hides all contact controls and shows
        /// the no-home message, while any other site loads site-wide contacts with student 0. In
        /// Sessions mode, it reloads the site's students and rebuilds the student spinner, whose
        /// selection then drives contact loading.
        /// </summary>
        async void SiteChanged()
        {
            try
            {
                if (signsheetMode)    // Signsheet mode
                {
                    _unlinkedContactsRow.Visibility = ViewStates.Visible;
                    _peopleWhoSign.Text = "View people who sign for me at this site";
                    _studentsRow.Visibility = ViewStates.Gone;
                    // Nothing is loaded for a Home site in signsheet mode, so the manager's lists
                    // keep whatever they held before.
                    if (_selectedSite.Location == "Home")   // Hide all displays if home
                    {
                        _signsheetsHomeMsg.Visibility = ViewStates.Visible;
                        _btnAddNewContact.Visibility = ViewStates.Gone;
                        _unlinkedContactsRow.Visibility = ViewStates.Gone;
                        _linkedContactsRow.Visibility = ViewStates.Gone;
                        _peopleWhoSign.Visibility = ViewStates.Gone;
                        _btnSendRequest.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        _signsheetsHomeMsg.Visibility = ViewStates.Gone;
                        _peopleWhoSign.Visibility = ViewStates.Visible;
                        _btnAddNewContact.Visibility = ViewStates.Visible;
                        _unlinkedContactsRow.Visibility = ViewStates.Visible;
                        _linkedContactsRow.Visibility = ViewStates.Visible;
                        _btnSendRequest.Visibility = hideRequestButton ? ViewStates.Gone : ViewStates.Visible;
                        await _contactsManager.LoadContacts(0, _selectedSite.RecNum, true);
                        UpdateContactLists();
                    }
                }
                else
                {
                    _peopleWhoSign.Visibility = ViewStates.Visible;
                    _peopleWhoSign.Text = "View people who sign for this child";
                    _signsheetsHomeMsg.Visibility = ViewStates.Gone;
                    _linkedContactsRow.Visibility = ViewStates.Visible;
                    _studentsRow.Visibility = ViewStates.Visible;
                    _btnAddNewContact.Visibility = ViewStates.Visible;
                    _btnSendRequest.Visibility = hideRequestButton ? ViewStates.Gone : ViewStates.Visible;
                    // At a Home site only linked contacts are offered for a student;
                    // UpdateContactLists also skips the unlinked spinner there.
                    _unlinkedContactsRow.Visibility = _selectedSite.Location == "Home" ? ViewStates.Gone : ViewStates.Visible;
                    await _contactsManager.LoadStudents(_selectedSite.RecNum);

                    // Students Dropdown
                    _students.Adapter = new ArrayAdapter<string>(
                        this.Activity,
                        Android.Resource.Layout.SimpleSpinnerItem,
                        _contactsManager.SignerStudents.Select(x => x.FirstName + " " + x.LastName).ToArray());

                    // The seeded student is reselected only on the first student load, matched by
                    // ClientID; later site changes start from the spinner's default row.
                    // initialLoad is cleared even when no student was seeded.
                    if (_selectedStud != null && initialLoad)
                    {
                        int studentIndex = Array.FindIndex(_contactsManager.SignerStudents, x => x.ClientID == _selectedStud.ClientID);
                        _students.SetSelection(studentIndex);
                    }
                    initialLoad = false;
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(Activity, "Sorry something went wrong/r/n" + ex.Message, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Appends msg after a separator only when it is non-empty, so the no-argument form shows
        /// just the generic text.
        /// </summary>
        void ErrorToast(string msg = "")
        {
            Toast.MakeText(Activity, "Sorry something went wrong" + (!string.IsNullOrEmpty(msg) ? "/r/n" + msg : ""), ToastLength.Short).Show();
        }

        /// <summary>
        /// A validation message stops the save before the manager is called and is shown in a
        /// dismiss-only dialog. The returned status picks the outcome: "Success" returns to the
        /// lists, "PotentialMatches" fills the match picker, "Error" shows its msg, and any other
        /// status changes nothing.
        /// </summary>
        async void Save(bool confirm)
        {
            ContactStudent contact = SerializeContact();

            string validate = contact.Validate();

            if (!string.IsNullOrEmpty(validate))
            {
                Activity.RunOnUiThread(() =>
                {
                    new AlertDialog.Builder(Activity).SetTitle("Error")
                                                     .SetMessage(validate)
                                                     .SetPositiveButton("OK", (s, e) => { })
                                                     .SetCancelable(true).Show();
                });
                return;
            }
            try
            {
                var result = await _contactsManager.SaveContact(contact, _selectedSite.RecNum, _selectedStud?.ClientID ?? 0, confirm);
                if (result.status == "Success")
                {
                    _potentialMatchesArea.Visibility = ViewStates.Gone;
                    _newContactArea.Visibility = ViewStates.Gone;
                    _existingContactsArea.Visibility = ViewStates.Visible;

                    dataChanged = true;

                    UpdateContactLists();

                    Toast.MakeText(Activity, "Success", ToastLength.Short).Show();
                }
                else if (result.status == "PotentialMatches")
                {
                    _potentialMatches = result.contacts;
                    // A match whose email equals the typed one shows it in full after a space, and
                    // an empty email shows nothing. Any other email shows its first character,
                    // "xxxx", the '@' and the character after it, then "xxx)". An email with no
                    // '@', or ending in '@', makes Substring throw, which lands in the catch
                    // toast.
                    Func<ContactStudent, string> formatEmail = c => c.Email == contact.Email ? " " + c.Email : string.IsNullOrEmpty(c.Email) ? "" : " (" + c.Email.Substring(0, 1) + "xxxx" + c.Email.Substring(c.Email.IndexOf('@'), 2) + "xxx)";

                    _matches.Adapter = new ArrayAdapter<string>(
                        this.Activity,
                        Android.Resource.Layout.SimpleSpinnerItem,
                        _potentialMatches.Select(x => x.FirstName + " " + x.LastName + formatEmail(x) + ")").ToArray());

                    // The form is hidden but keeps its fields, so cancelling the picker returns to
                    // the same entry.
                    _potentialMatchesArea.Visibility = ViewStates.Visible;
                    _newContactArea.Visibility = ViewStates.Gone;
                }
                else if (result.status == "Error")
                {
                    new AlertDialog.Builder(Activity).SetTitle("Error")
                                                     .SetMessage(result.msg)
                                                     .SetPositiveButton("OK", (s, e) => { })
                                                     .SetCancelable(true).Show();
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(Activity, "Sorry something went wrong/r/n" + ex.Message, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Builds a contact from the form; with no title row selected, as with an empty filtered
        /// list, Title is empty and TitleID is 0. The selected row indexes _filteredTitles, so it
        /// must match the adapter built from that array.
        /// </summary>
        ContactStudent SerializeContact()
        {
            var title = _titles.SelectedItemPosition >= 0 ? _filteredTitles[_titles.SelectedItemPosition] : null;

            return new ContactStudent
            {
                FirstName = _firstName.Text,
                LastName = _lastName.Text,
                Email = _email.Text,
                Title = title?.Title ?? "",
                TitleID = title?.TitleID ?? 0,
            };
        }

        void FilterTitles()
        {
            // EI students get every EI title, minus TitleID 9 at home. Everyone else is filtered
            // by site location to a fixed set of SPED titles. If the location matches none of
            // these, no title is offered.
            if (_selectedStud?.Dept == "EI")
            {
                // Needs _selectedSite set, which the add-new handler checks before calling; a null
                // student counts as not EI.
                if (_selectedSite.Location == "Home")
                    _filteredTitles = _contactsManager.Titles.Where(x => x.EI && x.TitleID != 9).ToArray();
                else
                    _filteredTitles = _contactsManager.Titles.Where(x => x.EI).ToArray();
            }

            else if (_selectedSite.Location == "School")
                _filteredTitles = _contactsManager.Titles.Where(x => x.SPED && x.Title.IsIn("Teacher", "Secretary", "School Rep.", "Principal")).ToArray();
            else if (_selectedSite.Location == "Home" || _selectedSite.Location == "Private Practice")
                _filteredTitles = _contactsManager.Titles.Where(x => x.SPED && x.Title == "Parent or Guardian").ToArray();
            else if (_selectedSite.Location == "Center FENTAVIK")
                _filteredTitles = _contactsManager.Titles.Where(x => x.SPED && x.Title.IsIn("Parent or Guardian", "Secretary", "School Rep.", "Principal")).ToArray();
            else if (_selectedSite.Location == "Summer Location")
                _filteredTitles = _contactsManager.Titles.Where(x => x.SPED && x.Title.IsIn("Teacher", "Parent or Guardian", "Secretary", "School Rep.", "Principal")).ToArray();
            else
                _filteredTitles = new ContactTitle[0];
        }

        /// <summary>
        /// Rebuilds the spinner adapters from the manager's current lists, so it must run after
        /// LoadContacts or a link change; labels read "First Last (Title)". At a Home site the
        /// unlinked spinner keeps its old adapter, since its row is hidden there.
        /// </summary>
        void UpdateContactLists()
        {
            if(_selectedSite.Location != "Home")
            _unlinkedContacts.Adapter = new ArrayAdapter<string>(
                        this.Activity,
                        Android.Resource.Layout.SimpleSpinnerItem,
                        _contactsManager.UnlinkedContacts.Select(x => x.FirstName + " " + x.LastName + " (" + x.Title + ")").ToArray());

            _linkedContacts.Adapter = new ArrayAdapter<string>(
                        this.Activity,
                        Android.Resource.Layout.SimpleSpinnerItem,
                        _contactsManager.LinkedContacts.Select(x => x.FirstName + " " + x.LastName + " (" + x.Title + ")").ToArray());
        }

        /// <summary>
        /// Both reloads are started without being awaited, so the fragment is popped while they
        /// run; with no changes the cached data is left untouched.
        /// </summary>
        public void BackButtonPressed()
        {
            if (dataChanged)
            {
                _itemStore.ReloadItem(ItemStore.DataItems.SignerContacts).ConfigureAwait(false);
                _itemStore.ReloadItem(ItemStore.DataItems.SiteSignerContacts).ConfigureAwait(false);
            }
                
            ((MainActivity)Activity).PopFragment();
        }

        /// <summary>
        /// Prepares manager state before the view exists. A positive siteID loads that site's
        /// students so stdID can be matched, and a found student has its contacts loaded for that
        /// site. siteID 0 leaves the site null, and an unknown stdID leaves the student null and
        /// loads no contacts.
        /// </summary>
        public static async Task<ContactsFragment> NewInstance(ItemStore itemStore, SignatureContactsManager contactsManager, string stdID="", int siteID=0, bool hideRecordTypeToggle = false, bool sighsheetMode = false, bool hideRequestButton=false)
        {
            SignerSite site = null;
            SignerStudent student = null;

            if(siteID > 0)
            {
                site = contactsManager.Sites.FirstOrDefault(x => x.RecNum == siteID);
                await contactsManager.LoadStudents(siteID);
            }

            if (!string.IsNullOrEmpty(stdID))
            {
                student = contactsManager.SignerStudents.FirstOrDefault(x => x.StdID == stdID);
                if(student != null)
                    await contactsManager.LoadContacts(student.ClientID, siteID, false);
            }

            return new ContactsFragment
            {
                _itemStore = itemStore,
                _contactsManager = contactsManager,
                _selectedSite = site,
                _selectedStud = student,
                signsheetMode = sighsheetMode,
                hideRecordTypeToggle = hideRecordTypeToggle,
                hideRequestButton=hideRequestButton
            };
        }

        /// <summary>
        /// Cleared after the first student-list load in SiteChanged, so the seeded student is
        /// applied only once.
        /// </summary>
        bool initialLoad = true;
    }
}
