/*
 * Lists one student's indirect service entries and opens the detail screen for a new or tapped
 * entry. Instances come from the static factory, which stores the student, the invoice flag and
 * the manager that supplies the entries: the invoice manager's sessions in invoice mode, otherwise
 * the item store's. OnCreateView builds the list and the add button, and OnResume reloads the
 * entries and replaces the adapter after the detail screen closes. The nested adapter draws each
 * entry as a date line and a time line and colours entries that are not synced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Android.Accounts;
using BelneLin.BL;
using BelneLin.Data;
using Microsoft.AppCenter.Crashes;
using BelneLin.BL.Models;
using AndroidHUD;
using static Xamarin.Essentials.Platform;
using Android.App;
using BelneLin.BL.Managers;
using AndroidX.Core.Content;
using BelneLin.Helpers;
using Android.Graphics;
using Android.Views.Accessibility;
using BelneLin.BL.Contracts;

namespace GartaVio.Screens
{
    public class IndirectServicesListFragment : AndroidX.Fragment.App.Fragment
    {
        Student _student;
        ListView _listView;
        IndirectServicesManager _indirectServicesManager;
        bool _invoiceMode;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The fields are set only by the factory and are not saved in a Bundle, so keeping the
            // instance across configuration changes is what keeps them filled.
            RetainInstance = true;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The factory must have set _indirectServicesManager and _student before this runs,
            // because the list is loaded from them further down.
            View view = inflater.Inflate(Resource.Layout.indirect_services_list_layout, container, false);
            view.FindViewById<Google.Android.Material.FloatingActionButton.FloatingActionButton>(Resource.Id.addIndirectServiceNoteButton).Click += (object s, EventArgs e) => {
                // A fresh IndirectService is passed to the detail screen, which is how it is
                // opened for a new entry, in the same invoice mode as this list.
                var instance = IndirectServicesDetailFragment.IndirectServicesDetailFragmentInstance(new IndirectService(), _student, _invoiceMode);
                ((MainActivity)Activity).PushFragment(instance, true);
            };
            _listView = view.FindViewById<ListView>(Resource.Id.listView);
            _listView.ItemClick += _listView_ItemClick;
            var indirectServices = _indirectServicesManager.GetIndirectServices(_student);
            _listView.Adapter = new IndirectServicesListAdapter(Activity , indirectServices.ToList());
            return view;
        }
        private void _listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Marks the tapped row grey before the detail screen opens. OnResume later builds a
            // new adapter, which redraws the rows in their normal colours.
            e.View.SetBackgroundColor(Color.LightGray);
            // The adapter indexer takes the click position directly, since rows map one to one
            // onto the loaded list.
            var instance = IndirectServicesDetailFragment.IndirectServicesDetailFragmentInstance(((IndirectServicesListAdapter)_listView.Adapter)[e.Position], _student, _invoiceMode);
            ((MainActivity)Activity).PushFragment(instance, true);

        }
        public override void OnResume()
        {
            base.OnResume();
            // Reads through the same manager as OnCreateView, so invoice mode keeps showing the
            // invoice manager's sessions.
            var indirectServices = _indirectServicesManager.GetIndirectServices(_student);
            _listView.Adapter = new IndirectServicesListAdapter(Activity, indirectServices.ToList());
        }
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.main_menu, menu);
        }
        /// <summary>
        /// invoiceMode defaults to false, so callers that omit it read from ItemStore's
        /// IndirectServicesManager.
        /// </summary>
        public static IndirectServicesListFragment IndirectServicesListFragmentInstance(Student student, bool invoiceMode = false)
        {
            return new IndirectServicesListFragment()
            {
                _student = student,
                _indirectServicesManager= invoiceMode ? InvoiceManager.Instance.IndirectSessionsManager : ItemStore.Instance.IndirectServicesManager,
                _invoiceMode = invoiceMode
            };
        }
        private class IndirectServicesListAdapter: BaseAdapter<IndirectService>
        {
            readonly List<IndirectService> _items;
            readonly Activity _context;
            public IndirectServicesListAdapter(Activity context, List<IndirectService> items)
            {
                _items = items;
                _context = context;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // Recycled views arrive still showing the previous entry, so every text and colour
                // below is set again on each call.
                View view = convertView ?? _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem2, null);
                IndirectService item = this[position];
                view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = item.DOS.ToShortDateString();
                // Service code "443" shows "Absent" in place of a time. For example, an entry with
                // that code shows its date on the first line and "Absent" on the second.
                view.FindViewById<TextView>(Android.Resource.Id.Text2).Text = item.ServiceCode == "443" ? "Absent" : item.StartTime.ToShortTimeString();
                var backgroundColorId = Settings.DarkTheme ? Android.Resource.Color.BackgroundDark : Android.Resource.Color.BackgroundLight;
                // Synced entries use the theme background, and unsynced ones use
                // red_list_row_selected. For example, an entry with Synced false on the dark theme
                // gets a red row with white text.
                var backgroundColor = new Color(ContextCompat.GetColor(_context, item.Synced ? backgroundColorId : Resource.Color.red_list_row_selected));
                var textColor = Settings.DarkTheme ? Color.White : Color.Black;
                view.SetBackgroundColor(backgroundColor);
                view.FindViewById<TextView>(Android.Resource.Id.Text1).SetTextColor(textColor);
                view.FindViewById<TextView>(Android.Resource.Id.Text2).SetTextColor(textColor);
                return view;
            }

            public override int Count
            {
                get => _items.Count;
            }

            public override IndirectService this[int position]
            {
                get => _items[position];
            }
        }
    }
}
