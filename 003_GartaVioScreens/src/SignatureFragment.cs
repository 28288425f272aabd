/*
 * Captures a signature on a drawing pad and returns it to the hosting activity as an OK result.
 * Callers set up Arguments through SignatureFragmentInstance or SignatureFragmentForSession. A
 * non-null signer title shows a signer spinner. With a student ID, that spinner lists the
 * student's signees through a StdSession; without one, it lists site contacts for a SignInSheet. A
 * negative contact ID opens ContactsFragment. An existing signature in Arguments is drawn once
 * layout is done and locks saving until it is cleared. The "Placeholder" value instead shows a
 * download image, and the download button fetches the real image from the service.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidHUD;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using GartaVio.Views;
using Fragment = AndroidX.Fragment.App.Fragment;
using Settings = BelneLin.Helpers.Settings;

namespace GartaVio.Screens
{
    public class SignatureFragment : Fragment
    {
        /// <summary>
        /// Text of the first spinner entry, which stands for "no signer chosen". Save_OnClick
        /// compares against it to block saving.
        /// </summary>
        private const string DefaultSignerTitle = "Select Title of Signer";
        /// <summary>
        /// Keys shared by the Arguments bundle and the result intent. SignatureAgreementFragment,
        /// for example, reads ExtraSignature from the returned intent.
        /// </summary>
        public static string ExtraSession = "Session";

        public static string ExtraSignature = "Signature";

        public static string ExtraTitleOfSigner = "TitleOfSigner";
        public static string ExtraSignerId = "SignerID";
        public static string ExtraLocation = "Location";
        public static string ExtraDisplayText = "DisplayText";
        public static string ExtraDOS = "DOS";
        public static string ExtraStdID = "StdID";
        public static string ExtraSiteID = "SiteID";
        public static string ExtraNSiteID = "NSiteID";
        public static string ExtraSigType = "SignatureType";
        public static string ExtraSignatureID = "SignatureID";

        private CaptureSignatureView sv;
        private StdSession session;
        private SignInSheet _signSheet;
        private string _backStackTag;

        private Spinner _mSpinnerSigneeTitle;

        private Button _mSaveButton;
        private Button _mClearButton;
        private Button _downloadButton;
        private TextView _mDisplayTextView;

        /// <summary>
        /// Set once any entry with a real first name is selected, and never reset. After that,
        /// going back to the placeholder no longer blocks saving.
        /// </summary>
        private bool _attemptedToPickSigner = false;

        /// <summary>
        /// Kept in step with the spinner's adapter, so a spinner position indexes straight into it.
        /// Position 0 is always the placeholder entry.
        /// </summary>
        private RSigContact[] _signeeContacts;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Keeps this instance across configuration changes, so session, _signSheet and the
            // picker state survive a rotation.
            RetainInstance = true;
            var v = inflater.Inflate(Resource.Layout.fragment_signature, container, false);
            sv = v.FindViewById<CaptureSignatureView>(Resource.Id.captureSignatureView);

            _mDisplayTextView = v.FindViewById<TextView>(Resource.Id.signatureDisplayText);
            _mSaveButton = v.FindViewById<Button>(Resource.Id.btnSave);
            _mClearButton = v.FindViewById<Button>(Resource.Id.btnClear);
            _downloadButton = v.FindViewById<Button>(Resource.Id.btnDownload);
            _mSpinnerSigneeTitle = v.FindViewById<Spinner>(Resource.Id.signatureSignerTitleSpinner);

            var addSign = AndroidX.Core.Content.ContextCompat.GetDrawable(Activity, Settings.DarkTheme ? Resource.Drawable.addcell_dark : Resource.Drawable.addcell_light);
            var clearSign = AndroidX.Core.Content.ContextCompat.GetDrawable(Activity, Settings.DarkTheme ? Resource.Drawable.clear_dark : Resource.Drawable.clear_light);
            var download = AndroidX.Core.Content.ContextCompat.GetDrawable(Activity, Settings.DarkTheme ? Resource.Drawable.download_dark : Resource.Drawable.download_light);

            _mSaveButton.SetCompoundDrawablesWithIntrinsicBounds(addSign, null, null, null);
            _mClearButton.SetCompoundDrawablesWithIntrinsicBounds(clearSign, null, null, null);
            _downloadButton.SetCompoundDrawablesWithIntrinsicBounds(download, null, null, null);

            _mSaveButton.Click += new EventHandler(Save_OnClick);

            // Asks for confirmation first. "Yes" empties the pad, re-enables Save, hides the
            // download button and unlocks the spinner if it is shown. This undoes the lock that
            // ViewTreeObserver_GlobalLayout applies for an existing signature.
            _mClearButton.Click += (sender, args) =>
            {
                var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);
                builder.SetTitle("Clear Signature?")
                    .SetPositiveButton("Yes", (o, eventArgs) =>
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            sv.Clear();
                            _mSaveButton.Alpha = 1;
                            _mSaveButton.Enabled = true;
                            _downloadButton.Visibility = ViewStates.Invisible;
                            if (_mSpinnerSigneeTitle.Visibility != ViewStates.Gone)
                            {
                                _mSpinnerSigneeTitle.Alpha = 1;
                                _mSpinnerSigneeTitle.Enabled = true;
                            }
                        });
                    })
                    .SetNegativeButton("Cancel", (o, eventArgs) =>
                    {

                    })
                    .SetCancelable(true)
                    .Show();
            };

            var titleOfSigner = Arguments.GetString(ExtraTitleOfSigner);
            var location = Arguments.GetString(ExtraLocation);

            // Only a non-null signer title turns on the signer picker; an empty string still
            // counts. Otherwise the spinner is set to Gone, and updateSignees and Save_OnClick
            // then skip it.
            if (titleOfSigner != null)
            {
                var dos = Arguments.GetString(ExtraDOS);
                // A missing or empty date of service becomes DateTime.MinValue instead of being
                // parsed.
                var DOS = string.IsNullOrEmpty(dos) ? DateTime.MinValue : DateTime.Parse(dos);
                var signerID = Arguments.GetString(ExtraSignerId);
                var stdID = Arguments.GetString(ExtraStdID);
                var siteID = Arguments.GetString(ExtraSiteID);
                // A session already set by SignatureFragmentForSession is kept. One is built from
                // Arguments only when none exists and a student ID is present. Without a student
                // ID, a SignInSheet for the site is used instead.
                if (session == null && !string.IsNullOrEmpty(stdID))
                {
                    session = new StdSession()
                    {
                        StdID = stdID,
                        SiteID = siteID,
                        SignerID = signerID,
                        SigneeTitle = titleOfSigner,
                        DOS = DOS,
                        Location = location
                    };
                }
                else if (_signSheet == null && string.IsNullOrEmpty(stdID))
                {
                    _signSheet = new SignInSheet()
                    {
                        SiteID = siteID,
                        SignerID = signerID
                    };

                }


                updateSignees();


                _mSpinnerSigneeTitle.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(async (s, args) =>
                {
                    // The spinner position indexes _signeeContacts directly, so the adapter and
                    // the array must come from the same updateSignees call.
                    RSigContact item = _signeeContacts[args.Position];

                    if (item.FirstName != null && item.FirstName != DefaultSignerTitle)
                    {
                        _attemptedToPickSigner = true;

                    }

                    // Only the appended "New Contact" entry (ID "-1") has a negative ID. Choosing
                    // it opens the contacts screen instead of picking a signer.
                    if (!string.IsNullOrEmpty(item.ContactID) && Convert.ToInt32(item.ContactID) < 0)
                    {
                        AndHUD.Shared.Show(Activity, "", maskType: MaskType.Black);
                        try
                        {
                            // Adding a contact needs the service. Contacts are loaded before
                            // ContactsFragment is built and pushed through the host activity's
                            // navigation controller. When updateSignees runs on resume, it
                            // rebuilds the list from the store.
                            if (GalbeliaService.Instance.IsConnected())
                            {
                                var contactsHelper = new SignatureContactsManager();
                                await contactsHelper.LoadData();

                                var stdId = Arguments.GetString(ExtraStdID);
                                var nSiteId = Arguments.GetInt(ExtraNSiteID);

                                var fragment = await ContactsFragment.NewInstance(
                                    ItemStore.Instance,
                                    contactsHelper,
                                    stdId,
                                    nSiteId,
                                    true,
                                    _signSheet != null,
                                    true
                                );

                                AndHUD.Shared.ShowSuccess(Activity);
                                ((Interfaces.INavigationController)Activity).PushFragment(fragment, true, "");
                            }
                            else
                            {
                                Activity.RunOnUiThread(() =>
                                {
                                    Toast.MakeText(Activity, "Unable to connect to the internet, to add new contacts you must be online.", ToastLength.Long).Show();
                                });
                                // Offline, the selection goes back to the placeholder so "New
                                // Contact" does not stay selected.
                                _mSpinnerSigneeTitle.SetSelection(0);
                            }
                        }
                        catch (Exception e)
                        {
                            Toast.MakeText(this.Activity, "Sorry an error has occurred.\r\n" + e.Message, ToastLength.Long).Show();
                        }
                        finally
                        {
                            // The progress overlay is dismissed whether the push worked, was
                            // skipped offline, or threw.
                            AndHUD.Shared.Dismiss(null);
                        }
                    }
                });
            }
            else
            {
                _mSpinnerSigneeTitle.Visibility = ViewStates.Gone;
            }
            _downloadButton.Click += new EventHandler(async (s, e) =>
            {
                try
                {
                    AndHUD.Shared.Show(Activity, maskType: MaskType.Black);

                    // The request identifies the signature by web ID, signature ID and signature
                    // type, all taken from settings and Arguments.
                    var parameters = new
                    {
                        webId = Settings.WebID,
                        signatureId = Arguments.GetString(ExtraSignatureID),
                        sigtype = Arguments.GetString(ExtraSigType)
                    };

                    var response = await GalbeliaService.Instance.PostWrappedItem("/GetSignature", parameters);
                    // On "Success", Data holds a base64 image. It is decoded into a bitmap that
                    // replaces the pad contents, and the download button is hidden because the
                    // real image is now shown.
                    if (response.Status == "Success")
                    {
                        var image = BitmapFactory.DecodeStream(new System.IO.MemoryStream(Convert.FromBase64String(response.Data.ToString())));
                        sv.Clear();
                        sv.SetImage(image);
                        _downloadButton.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(Activity, "Sorry something went wrong.\r\nNote you must be online to download signatures", ToastLength.Long).Show();
                        });
                    }
                }
                catch (Exception)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        Toast.MakeText(Activity, "Sorry something went wrong.\r\nNote you must be online to download signatures", ToastLength.Long).Show();
                    });
                }
                finally
                {
                    // Dismissal has its own try, so a failure there cannot escape the click
                    // handler.
                    try
                    {
                        AndHUD.Shared.Dismiss(null);
                    }
                    catch (Exception)
                    {

                    }
                }
            });
            return v;
        }

        private void Save_OnClick(object sender, EventArgs eventArgs)
        {
            // The pad image is always placed on the result intent; signer details are added only
            // when the picker is shown.
            var result = sv.GetImage();
            var intent = new Intent();
            intent.PutExtra(ExtraSignature, result);

            if (_mSpinnerSigneeTitle.Visibility != ViewStates.Gone)
            {
                var signee = _signeeContacts[_mSpinnerSigneeTitle.SelectedItemPosition];
                // Saving is refused only while the placeholder (or an entry with no first name) is
                // selected and no named signer was ever picked.
                if ((signee.FirstName == DefaultSignerTitle || signee.FirstName == null) && !_attemptedToPickSigner)
                {
                    Toast.MakeText(Activity, "Please select signer", ToastLength.Short).Show();
                    return;
                }

                var title = signee.Title;

                // A title equal to the placeholder text is sent as an empty string. The contact ID
                // is sent as it is, including "0".
                intent.PutExtra(ExtraTitleOfSigner, (title != DefaultSignerTitle) ? title : "");
                intent.PutExtra(ExtraSignerId, signee.ContactID);
            }


            // Sets the result on the host activity and finishes it, so the caller receives it in
            // OnActivityResult.
            Activity.SetResult(Result.Ok, intent);
            Activity.Finish();
        }

        public override void OnResume()
        {
            base.OnResume();

            try
            {
                if (Arguments != null)
                {
                    // Removing the handler before adding it keeps at most one subscription,
                    // however many times OnResume runs. The handler detaches itself after its
                    // first call.
                    if (!string.IsNullOrEmpty(Arguments.GetString(ExtraSignature)))
                    {
                        sv.ViewTreeObserver.GlobalLayout -= ViewTreeObserver_GlobalLayout;
                        sv.ViewTreeObserver.GlobalLayout += ViewTreeObserver_GlobalLayout;
                    }
                    else
                    {
                        // With no stored signature there is nothing to download, so the button
                        // stays hidden.
                        _downloadButton.Visibility = ViewStates.Invisible;
                    }

                    var displayText = Arguments.GetString(ExtraDisplayText);
                    _mDisplayTextView.Text = displayText ?? "";
                }
            }
            catch (Exception)
            {

            }
            // The signee list is rebuilt on every resume, so contacts added while away are listed.
            updateSignees();
        }

        /// <summary>
        /// Runs after layout so the pad has its final size before the image is set. It detaches
        /// itself, so a later layout pass does not undo a clear or a download; OnResume attaches
        /// it again.
        /// </summary>
        private void ViewTreeObserver_GlobalLayout(object sender, EventArgs e)
        {
            sv.ViewTreeObserver.GlobalLayout -= ViewTreeObserver_GlobalLayout;
            try
            {
                if (Arguments != null)
                {
                    var signatureString = Arguments.GetString(ExtraSignature);
                    if (string.IsNullOrEmpty(signatureString))
                        return;

                    // "Placeholder" means a signature exists but is not stored locally. The
                    // bundled download image is drawn and the download button is shown; any other
                    // value is decoded as base64 image data.
                    if (signatureString == "Placeholder")
                    {
                        var image = BitmapFactory.DecodeResource(Activity.Resources, Resource.Drawable.download);
                        sv.SetImage(image);
                        _downloadButton.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        var image = BitmapFactory.DecodeStream(new System.IO.MemoryStream(Convert.FromBase64String(signatureString)));
                        _downloadButton.Visibility = ViewStates.Invisible;
                        sv.SetImage(image);
                    }

                    // An existing signature locks Save and the spinner at half opacity, so it
                    // cannot be overwritten until Clear is confirmed.
                    _mSaveButton.Alpha = 0.5f;
                    _mSaveButton.Enabled = false;
                    if (_mSpinnerSigneeTitle.Visibility != ViewStates.Gone)
                    {
                        _mSpinnerSigneeTitle.Alpha = 0.5f;
                        _mSpinnerSigneeTitle.Enabled = false;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void updateSignees()
        {
            // Returns early when the picker was hidden in OnCreateView, so neither list is built.
            if (_mSpinnerSigneeTitle.Visibility != ViewStates.Visible)
                return;

            var index = 0;

            if (session != null)
            {
                // Example: with signees [A(ID "12"), B(ID "0", Title "Parent")], an empty SignerID
                // and SigneeTitle "Parent" give index 2, after the placeholder is prepended. A
                // non-empty SignerID matches on ID; title matching applies only to entries whose
                // ID is "0".
                _signeeContacts = ContactStudent.Signees(session).Prepend(new ContactStudent() { FirstName = DefaultSignerTitle, ContactID = "" }).ToArray();
                index = Array.FindIndex(_signeeContacts, x =>
                    (!string.IsNullOrEmpty(session.SignerID) && x.ContactID == session.SignerID) ||
                    (!string.IsNullOrEmpty(session.SigneeTitle) && session.SigneeTitle == x.Title && x.ContactID == "0"));
                _mSpinnerSigneeTitle.SetSelection(index);
            }
            else if (_signSheet != null)
            {
                var siteContacts = ItemStore.Instance.GetSiteSignerContacts();
                // Site contacts are filtered to the sheet's site and passed through Distinct. The
                // placeholder goes first and "New Contact" (ID "-1") last. The selected entry is
                // found by the sheet's SignerID.
                _signeeContacts = siteContacts
                    .Where(x => x.SiteID == _signSheet.SiteID)
                    .Distinct()
                    .Prepend(new RSigSite() { FirstName = DefaultSignerTitle, ContactID = "" })
                    .Append(new RSigSite() { FirstName = "New Contact", ContactID = "-1" })
                    .ToArray();
                index = Array.FindIndex(_signeeContacts, x => x.ContactID == _signSheet.SignerID);
                _mSpinnerSigneeTitle.SetSelection(index);
            }

            // Each label is first name, last name, an optional dash and title, joined by spaces.
            // The dash appears only for IDs above zero. Example: ID "7", Ann, Lee, Nurse gives
            // "Ann Lee - Nurse"; ID "0" gives "Ann Lee  Nurse".
            var names = _signeeContacts
                .Select(x => x.FirstName + " " + x.LastName + " " + ((!string.IsNullOrEmpty(x.ContactID) && Convert.ToInt32(x.ContactID) > 0) ? "-" : "") + " " + x.Title)
                .ToArray();

            _mSpinnerSigneeTitle.Adapter = new ArrayAdapter<string>(Activity,
                Android.Resource.Layout.SimpleListItem1, names);

            // Selection is applied again because the new adapter replaces the earlier selection.
            // A signer not found (-1) selects the placeholder.
            _mSpinnerSigneeTitle.SetSelection(Math.Max(index, 0));
        }

        /// <summary>
        /// Stores every argument in the bundle, nulls included, and leaves the session unset. A
        /// non-null titleOfSigner shows the picker, and stdID decides whether a session or a
        /// sign-in sheet is built in OnCreateView.
        /// </summary>
        public static SignatureFragment SignatureFragmentInstance(string signature, string displayText, string titleOfSigner = null, string location = null, string signerId = null, string dos = null, string stdID = null, string siteID = null, string signatureType = null, string signatureID = null, int nSiteID = 0)
        {
            var args = new Bundle();
            args.PutString(ExtraSignature, signature);
            args.PutString(ExtraDisplayText, displayText);
            args.PutString(ExtraTitleOfSigner, titleOfSigner);
            args.PutString(ExtraLocation, location);
            args.PutString(ExtraSignerId, signerId);
            args.PutString(ExtraDOS, dos);
            args.PutString(ExtraStdID, stdID);
            args.PutString(ExtraSiteID, siteID);
            args.PutString(ExtraSigType, signatureType);
            args.PutString(ExtraSignatureID, signatureID);
            args.PutInt(ExtraNSiteID, nSiteID);

            return new SignatureFragment()
            {
                Arguments = args
            };
        }

        /// <summary>
        /// Sets the session directly; its Arguments carry the signer title, which shows the signer
        /// picker, and the student. _backStackTag is not used by any code in this file.
        /// </summary>
        public static SignatureFragment SignatureFragmentForSession(StdSession session, string backStackTag = null)
        {
            var args = new Bundle();
            args.PutString(ExtraTitleOfSigner, session.SigneeTitle ?? "");
            args.PutString(ExtraStdID, session.StdID);
            return new SignatureFragment
            {
                Arguments = args,
                session = session,
                _backStackTag = backStackTag
            };
        }
    }
}
