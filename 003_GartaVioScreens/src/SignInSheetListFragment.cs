/*
 * Shows sign-in sheets in a list grouped by date of service, with the newest date first, and lets
 * the user open, create or sign them. The static factory sets the site, signature mode and invoice
 * mode. LoadData rebuilds the list when the view is created and again on every resume. In
 * signature mode, a tap stores the sheet in _tmpSignInSheet and opens the signature screen;
 * OnActivityResult writes the returned signature onto that sheet, saves it and reloads. Otherwise
 * a tap, the add button or the add menu item pushes a detail fragment that carries invoiceMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using GartaVio.Classes;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;

namespace GartaVio.Screens
{
    public class SignInSheetListFragment : Fragment
    {
        /// <summary>
        /// Site that scopes the list; outside signature mode, null means every sheet is loaded. The
        /// new-sheet button also copies its ID and name onto the blank sheet.
        /// </summary>
        private Site _site;
        /// <summary>
        /// Sheet waiting for a rep signature. It is set when a row is tapped in signature mode and
        /// read in OnActivityResult once the signature screen returns.
        /// </summary>
        private SignInSheet _tmpSignInSheet;
        /// <summary>
        /// When true, only unsigned sheets are listed and a tap starts signature capture instead of
        /// opening the detail screen.
        /// </summary>
        private bool _signatureMode;
        private List<SignInSheet> _signSheets;
        /// <summary>
        /// Request code given to StartActivityForResult for the signature screen.
        /// </summary>
        private const int RepSigRequestCode = 0;
        private ListView _listView;
        /// <summary>
        /// Not used in this class except to pass it on to every detail fragment pushed from here.
        /// </summary>
        private bool invoiceMode;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps this fragment instance across configuration changes, so the fields set by the
            // factory survive without a saved bundle.
            RetainInstance = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.fragment_SignInSheets, container, false);
            view.FindViewById<Google.Android.Material.FloatingActionButton.FloatingActionButton>(Resource.Id.newFab).Click += (s, e) =>
            {
                var newSheet = new SignInSheet();
                if (_site != null)
                {
                    newSheet.SiteID = _site.SiteID;
                    newSheet.SiteName = _site.SiteName;
                }

                var signInSheetFragment = SignInSheetDetailFragment.SignInSheetDetailFragmentInstance(_site,
                    newSheet, invoiceMode);
                ((MainActivity)Activity).PushFragment(signInSheetFragment);
            };
            _listView = view.FindViewById<ListView>(Resource.Id.listView);
            _listView.ItemClick += _listView_ItemClick;
            // LoadData assigns the list's adapter, so _listView must be set before this call.
            LoadData();
            return view;
        }

        private void _listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Highlights the tapped row; the next LoadData replaces the adapter and with it this
            // row.
            e.View.SetBackgroundColor(Color.LightGray);
            var selectedSheet = _listView.Adapter.GetItem(e.Position).Cast<SignInSheet>();

            if (_signatureMode)
            {
                _tmpSignInSheet = selectedSheet;
                var signatureIntent = new Intent(Activity, typeof(SignatureActivity));
                // Passes the sheet's current rep signature, which may be empty, plus a caption
                // built from the site, the date and the sign-in and sign-out times.
                signatureIntent.PutExtra(SignatureFragment.ExtraSignature, selectedSheet.RepSig);
                signatureIntent.PutExtra(SignatureFragment.ExtraDisplayText,
                    $"Sign Sheet for {selectedSheet.SiteName} {selectedSheet.StrDOS} TimeIn: {selectedSheet.SignIn.ToShortTimeString()} TimeOut: {selectedSheet.SignOut.ToShortTimeString()}");
                StartActivityForResult(signatureIntent, RepSigRequestCode);
            }
            else
            {
                // Unlike the new-sheet button, the site is passed as null here, and only the
                // selected sheet is handed over.
                var signInSheetFragment = SignInSheetDetailFragment.SignInSheetDetailFragmentInstance(null,
                    selectedSheet, invoiceMode);
                ((MainActivity)Activity).PushFragment(signInSheetFragment);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // Reloading on every resume shows sheets changed in the detail screen. Because
            // OnCreateView also loads, the first display loads twice.
            LoadData();
        }

        private void LoadData()
        {
            // Signature mode takes precedence and passes _site as is, even when it is null.
            if (_signatureMode)
            {
                _signSheets = ItemStore.Instance.SignInSheetManager.GetUnSignedSignInSheets(_site).ToList();
            }
            else
            {
                if (_site != null)
                {
                    _signSheets = ItemStore.Instance.SignInSheetManager.GetSignInSheets(_site).ToList();
                }
                else
                {
                    _signSheets = ItemStore.Instance.SignInSheetManager.GetSignInSheets().ToList();
                }
            }

            // Groups by the full DOS value. For example, two sheets on day A and one on day B give
            // two keys, day A with 2 sheets and day B with 1. DOS values that differ only in time
            // form separate sections that show the same header.
            var sheetsByDate = (from entry in (_signSheets) group entry by entry.DOS into g select new { g.Key, Value = g.ToList() }).ToDictionary(x => x.Key, x => x.Value);
            // A fresh sectioned adapter is built on each load. Sections are added in descending
            // key order, so the latest date appears at the top.
            var adapter = new SeparatedListAdapter(Activity, Resource.Layout.ListHeader);
            foreach (var section in sheetsByDate.OrderByDescending(de => de.Key))
            {
                var listKey = section.Key.ToShortDateString();
                var listValue = section.Value;
                adapter.AddSection(listKey, new SignInSheetListAdapter(Activity, listValue));
            }
            // Replacing the adapter drops the earlier tap highlight.
            _listView.Adapter = adapter;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.home_menu, menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_add)
            {
                // The menu's add item always starts a blank sheet with no site, even when this
                // list is scoped to one.
                var signInSheetFragment =
                    SignInSheetDetailFragment.SignInSheetDetailFragmentInstance(null, new SignInSheet(), invoiceMode);
                ((MainActivity)Activity).PushFragment(signInSheetFragment);
            }

            // The base method runs for every item, including a handled add, and its result is
            // returned.
            return base.OnOptionsItemSelected(item);
        }

        public override async void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled or failed capture leaves the sheet unchanged and saves nothing.
            if (resultCode != (int)Result.Ok)
                return;
            var repSig = data.GetStringExtra(SignatureFragment.ExtraSignature);
            // Writes onto the same object taken from the list, so the in-memory sheet keeps the
            // signature even if the save below fails.
            _tmpSignInSheet.RepSig = repSig;
            var results = await ItemStore.Instance.SignInSheetManager.SaveSignSheet(_tmpSignInSheet);
            // Only the exact string "Success" counts as saved and triggers a reload. Any other
            // first item shows a toast and leaves the list as it is.
            if (results.Item1 == "Success")
            {
                LoadData();
            }
            else
            {
                Toast.MakeText(Activity, "Sorry there an occurred trying to save this record.", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Row adapter for one date section; a position here is an index into that section's own
        /// list.
        /// </summary>
        private class SignInSheetListAdapter : BaseAdapter<SignInSheet>
        {
            private readonly Activity _context;
            public List<SignInSheet> SignInSheets { get; set; }

            public SignInSheetListAdapter(Activity context, List<SignInSheet> items)
            {
                _context = context;
                SignInSheets = items;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var signInSheet = this[position];
                // Reuses a recycled row when one is given. A new row gets a holder stored in its
                // Tag, so later reuse skips the FindViewById calls.
                var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.ListCell, null);
                SignSheetHolder holder;

                if (convertView == null)
                {
                    holder = new SignSheetHolder
                    {
                        DOS = view.FindViewById<TextView>(Resource.Id.row1),
                        Site = view.FindViewById<TextView>(Resource.Id.courseNumberLabel),
                        EmpSign = view.FindViewById<ImageView>(Resource.Id.empSigImg),
                        RepSign = view.FindViewById<ImageView>(Resource.Id.repSigImg)
                    };

                    view.Tag = holder;
                }
                else
                {
                    holder = convertView.Tag as SignSheetHolder;
                }

                holder.DOS.Text = signInSheet.StrDOS;
                holder.Site.Text = signInSheet.SiteName;

                // The employee icon is red when EmpSig is null or empty and green otherwise. The
                // dark variant is used when Settings.DarkTheme is on.
                if (string.IsNullOrEmpty(signInSheet.EmpSig))
                    holder.EmpSign.SetImageResource(Settings.DarkTheme
                        ? Resource.Drawable.emapplesignered_dark
                        : Resource.Drawable.emapplesignered);
                else
                {
                    holder.EmpSign.SetImageResource(Settings.DarkTheme
                        ? Resource.Drawable.emapplesignedgreen_dark
                        : Resource.Drawable.emapplesignedgreen);
                }

                // The rep icon has three states: green when RepSig is present, yellow "pending"
                // when it is missing but SignatureRequestManager reports a request for the record,
                // and otherwise the no-request icon.
                if (string.IsNullOrEmpty(signInSheet.RepSig))
                {
                    if (SignatureRequestManager.SignatureRequestForRecord(signInSheet))
                        holder.RepSign.SetImageResource(Settings.DarkTheme
                            ? Resource.Drawable.sigpendingyellow_dark
                            : Resource.Drawable.sigpendingyellow);
                    else
                        holder.RepSign.SetImageResource(Settings.DarkTheme
                            ? Resource.Drawable.appleNoSignatureRequestOnRecord_dark
                            : Resource.Drawable.appleNoSignatureRequestOnRecord);
                }
                else
                {
                    holder.RepSign.SetImageResource(Settings.DarkTheme
                        ? Resource.Drawable.applesignedgreen_dark
                        : Resource.Drawable.applesignedgreen);
                }

                // Synced sheets get the theme's background, and unsynced sheets get DarkGrey, so
                // they stand out.
                var backgroundColorResource = Settings.DarkTheme ? Android.Resource.Color.BackgroundDark : Android.Resource.Color.BackgroundLight;
                var backgroundColor = new Color(AndroidX.Core.Content.ContextCompat.GetColor(_context,
                    signInSheet.Synced
                        ? backgroundColorResource
                        : Resource.Color.DarkGrey));
                // Colours are set on every bind because a recycled row keeps the colours from its
                // last use.
                var fontColor = Settings.DarkTheme ? Color.White : Color.Black;

                view.SetBackgroundColor(backgroundColor);
                holder.Site.SetTextColor(fontColor);
                holder.DOS.SetTextColor(fontColor);

                return view;
            }

            public override int Count
            {
                get { return SignInSheets.Count; }
            }

            public override SignInSheet this[int position]
            {
                get { return SignInSheets[position]; }
            }

            /// <summary>
            /// Derives from Java.Lang.Object so that it can be stored in View.Tag.
            /// </summary>
            private class SignSheetHolder : Java.Lang.Object
            {
                public TextView DOS { get; set; }
                public TextView Site { get; set; }
                public ImageView RepSign { get; set; }
                public ImageView EmpSign { get; set; }
            }
        }

        /// <summary>
        /// Values go straight into fields rather than an arguments bundle; RetainInstance keeps
        /// them across configuration changes.
        /// </summary>
        public static SignInSheetListFragment SignInSheetListFragmentInstance(Site site = null, bool signatureMode = false, bool invoiceMode = false)
        {
            return new SignInSheetListFragment{_site = site , _signatureMode = signatureMode, invoiceMode = invoiceMode};
        }
    }
}
