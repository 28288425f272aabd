/*
 * Shows one student's other activities as a list and sends taps on it to a detail screen. The
 * student is set only through the static factory. OnCreateView builds the list and the add button,
 * and OnResume loads the items again from ItemStore, so changes made on the detail screen show up
 * when the user comes back. Tapping a row or the add button pushes an OtherActivityDetailFragment
 * through MainActivity, with either the tapped record or a new OtherActivity. The nested adapter
 * draws each record as its date and activity name, with a background chosen by sync state and
 * theme.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;

namespace GartaVio.Screens
{
	using Google.Android.Material.FloatingActionButton;

	using BelneLin.BL.Managers;

	using AndroidX.Core.Content;
	using AndroidX.Fragment.App;
	using Color = Android.Graphics.Color;

	public class OtherActivitiesListFragment : Fragment
    {
        Student _student;
        ListView _listView;

        public override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // RetainInstance keeps this instance across configuration changes, so _student
            // survives rotation; it is set only by the factory and is never written to the bundle.
            RetainInstance = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.list_activity, container, false);

            var fab = view.FindViewById<FloatingActionButton>(Resource.Id.list_activity_add);

            fab.Click += (s, e) =>
            {
                // A new OtherActivity stands for a new record; the detail screen hides its delete
                // item unless the record's ID is above zero.
                var detailFragment = OtherActivityDetailFragment.OtherActivityDetailFragmentInstance(_student, new OtherActivity());

                ((MainActivity)Activity).PushFragment(detailFragment, true);
            };

            _listView = view.FindViewById<ListView>(Resource.Id.list_view);

            _listView.ItemClick += _listView_ItemClick;

            // ToList gives the adapter a fixed snapshot, so later changes appear only when a new
            // adapter is set, as OnResume does.
            var items = ItemStore.Instance.OtherActivitiesManager.GetOtherActivities(_student);

            _listView.Adapter = new OtherActivitiesListAdapter(Activity, items.ToList());

            return view;
        }

        void _listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The gray is only tap feedback; the next GetView call for this row sets its
            // background again.
            e.View.SetBackgroundColor(Color.LightGray);

			// e.Position indexes the adapter's snapshot list, which is in the same order as the
			// rows on screen.
			var tmpOtherActivity = ((OtherActivitiesListAdapter)_listView.Adapter)[e.Position];

			var detailFragment = OtherActivityDetailFragment.OtherActivityDetailFragmentInstance(_student, tmpOtherActivity);

			((MainActivity)Activity).PushFragment(detailFragment, true);
        }

		public override void OnResume()
		{
			base.OnResume();
			// A new adapter on every resume picks up records that were saved or deleted on the
			// detail screen before it was popped.
			var items = ItemStore.Instance.OtherActivitiesManager.GetOtherActivities(_student);
			
			_listView.Adapter = new OtherActivitiesListAdapter(Activity, items.ToList());
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			inflater.Inflate(Resource.Menu.list_menu, menu);
		}

        /// <summary>
        /// Read-only adapter over a fixed list; an item's ID is simply its position.
        /// </summary>
        private class OtherActivitiesListAdapter : BaseAdapter<OtherActivity>
        {
            readonly List<OtherActivity> _items;
            readonly Activity _context;

            public OtherActivitiesListAdapter(Activity context, List<OtherActivity> items)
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

                // Reuses the recycled row when one is given; otherwise it inflates the platform's
                // two-line item layout.
                var view = convertView ?? _context.LayoutInflater.Inflate(global::Android.Resource.Layout.SimpleListItem2, null);

                var activity = this[position];

                view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = activity.DOS.ToShortDateString();

                view.FindViewById<TextView>(Android.Resource.Id.Text2).Text = activity.Activity;

                // Synced records get the platform dark or light background for the current theme.
                // Unsynced ones always get the app's backgroundlight resource, so in dark theme an
                // unsynced row stands out against the dark synced rows.
                int colorId = Settings.DarkTheme ? Android.Resource.Color.BackgroundDark : Android.Resource.Color.BackgroundLight;

                Color color = new Color(ContextCompat.GetColor(_context, activity.Synced ? colorId : Resource.Color.backgroundlight));

				// Text colour follows only the theme, not the sync state.
				var textColor = Settings.DarkTheme ? Color.White : Color.Black;

                view.SetBackgroundColor(color);
                view.FindViewById<TextView>(Android.Resource.Id.Text1).SetTextColor(textColor);
                view.FindViewById<TextView>(Android.Resource.Id.Text2).SetTextColor(textColor);

                return view;
            }

            public override int Count
            {
                get { return _items.Count; }
            }

            public override OtherActivity this[int position]
            {
                get { return _items[position]; }
            }
        }

		/// <summary>
		/// The only way _student gets set; a fragment created any other way passes null to the list
		/// query.
		/// </summary>
		public static OtherActivitiesListFragment OtherActivitiesListFragmentInstance(BelneLin.BL.Models.Student student)
		{
			return new OtherActivitiesListFragment { _student = student };
		}

    }
}
