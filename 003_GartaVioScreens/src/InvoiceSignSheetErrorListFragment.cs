/*
 * Lists sign-in sheet errors from InvoiceManager.SignSheetErrs and removes the one the user last
 * opened after they come back. Tapping a row records its position in SignSheetRowToRefresh and
 * pushes the sign-in sheet list for that error's site. On every resume LoadData drops that row
 * when RefreshSignSheetRows is set, then binds a new adapter to the resulting array.
 */
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;

namespace GartaVio.Screens
{
    public class InvoiceSignSheetErrorListFragment : ListFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // RetainInstance keeps this fragment instance across activity recreation instead of
            // building a new one.
            RetainInstance = true;
        }

        public override void OnResume()
        {
            base.OnResume();
            LoadData();
        }

        void LoadData()
        {
            // Removal needs both the flag and a non-negative index; the flag is cleared
            // afterwards, so the row is removed once each time the flag is set.
            if (InvoiceManager.Instance.RefreshSignSheetRows && InvoiceManager.Instance.SignSheetRowToRefresh >= 0)
            {
                // Rebuilds the array without that index; later errors move down one position,
                // matching the positions the new adapter reports.
                InvoiceManager.Instance.SignSheetErrs = InvoiceManager.Instance.SignSheetErrs.Where((s, i) => i != InvoiceManager.Instance.SignSheetRowToRefresh).ToArray();
                InvoiceManager.Instance.RefreshSignSheetRows = false;
            }
            ListAdapter = new SignSheetErrorAdapter(Activity, InvoiceManager.Instance.SignSheetErrs);
        }

        public override void OnListItemClick(ListView l, View v, int position, long id)
        {
            base.OnListItemClick(l, v, position, id);

            // Read from the adapter, which holds the array LoadData bound, so position matches
            // SignSheetErrs.
            var errItem = ((SignSheetErrorAdapter)ListAdapter)[position];
            // First throws if no site in ItemStore has the error's SiteID.
            var site = ItemStore.Instance.Sites.First(x => x.SiteID == errItem.SiteID);
            // Stored before navigating so LoadData knows which row to remove on return.
            InvoiceManager.Instance.SignSheetRowToRefresh = position;
            ((MainActivity)Activity).PushFragment(SignInSheetListFragment.SignInSheetListFragmentInstance(site, false, true));
        }

        class SignSheetErrorAdapter : BaseAdapter<InvoiceSignSheetErr>
        {
            readonly Android.App.Activity _context;
            readonly InvoiceSignSheetErr[] Items;

            public SignSheetErrorAdapter(Android.App.Activity context, InvoiceSignSheetErr[] items) : base()
            {
                _context = context;
                Items = items;

            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var item = this[position];
                var view = convertView;

                // Retrieve references to the Views in the converted View
                SignsheetCellHolder holder;

                if (view == null) // no view to re-use, create new
                {
                    view = _context.LayoutInflater.Inflate(Resource.Layout.invoice_signsheet_error_row, null);
                    holder = new SignsheetCellHolder
                    {
                        DOS = view.FindViewById<TextView>(Resource.Id.row_text),
                        Description = view.FindViewById<TextView>(Resource.Id.description_text),
                        Site = view.FindViewById<TextView>(Resource.Id.minutes_text),
                    };
                    view.Tag = holder;
                }
                else //re-use an existing view
                {
                    holder = view.Tag as SignsheetCellHolder;
                }
                // ToShortDateString formats SDate with the current culture's short date pattern.
                holder.DOS.Text = item.SDate.ToShortDateString();
                holder.Description.Text = item.Description;
                holder.Site.Text = item.SiteName;
                return view;
            }

            public override int Count
            {
                get { return Items.Length; }
            }

            public override InvoiceSignSheetErr this[int position]
            {
                get { return Items[position]; }
            }

            class SignsheetCellHolder : Java.Lang.Object
            {
                public TextView DOS { get; set; }
                public TextView Description { get; set; }
                public TextView Site { get; set; }
            }
        }
    }
}
