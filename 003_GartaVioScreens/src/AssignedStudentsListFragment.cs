/*
 * Lists assigned students in sections by case status and opens a student's detail screen on tap.
 * NewInstance stores the student array. On every resume, LoadData regroups that array into a
 * sectioned adapter, and each section is backed by an inner adapter over its group's students. A
 * tap takes the item at the clicked position from the sectioned adapter and pushes
 * AssignedStudentDetailsFragment for it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Microsoft.AppCenter.Crashes;
using System.Linq;
using BelneLin.BL.Models;
using GartaVio.Classes;

namespace GartaVio.Screens
{
    public class AssignedStudentsListFragment : AndroidX.Fragment.App.ListFragment
    {
        AssignedStudent[] _studs;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Rebuilds the list each time the fragment resumes, including on return from the detail
        /// screen.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            LoadData();
        }

        private void LoadData()
        {
            var adapter = new SeparatedListAdapter(Activity, Resource.Layout.list_item_header);
            // Students with status "2" are left out. The rest are grouped by status (a null status
            // counts as an empty string) and ordered by key, descending as strings. For statuses
            // "1", "3", "5" and "5" this gives Snoozed (two), Rejected (one), then Assigned (one)
            // for "1".
            foreach (var kvp in _studs.Where(x => x.IEPStatus != "2").GroupBy(x => x.IEPStatus ?? "").ToDictionary(g => g.Key, g => g.ToArray()).OrderByDescending(de => de.Key))
            {
                // Any status without a case below, including an empty one, falls under "Assigned".
                var sectionName = "Assigned";
                switch (kvp.Key)
                {
                    case "2":
                        sectionName = "Accepted";
                        break;
                    case "3":
                        sectionName = "Rejected";
                        break;
                    case "5":
                        sectionName = "Snoozed";
                        break;
                }
                var studs = kvp.Value;
                adapter.AddSection(sectionName, new AssignedStudentListAdapter(Activity, studs));
            }
            this.ListAdapter = adapter;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnListItemClick(ListView l, View v, int position, long id)
        {
            base.OnListItemClick(l, v, position, id);
            // The position also counts header rows, so the item is fetched through the sectioned
            // adapter rather than from _studs.
            var stud = ObjectTypeHelper.Cast<AssignedStudent>(ListAdapter.GetItem(position));
            ((MainActivity)this.Activity).PushFragment(AssignedStudentDetailsFragment.NewInstance(stud), true);
        }

        /// <summary>
        /// Adapter for one section's students. Item IDs are just their positions within that
        /// section.
        /// </summary>
        private class AssignedStudentListAdapter : BaseAdapter<AssignedStudent>
        {
            readonly Activity _context;
            readonly AssignedStudent[] _items;
            public AssignedStudentListAdapter(Activity context, AssignedStudent[] items) : base()
            {
                _context = context;
                _items = items;
            }
            public override long GetItemId(int position)
            {
                return position;
            }
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var item = _items[position];
                // Try to reuse convertView if it's not  null, otherwise inflate it from our item layout
                var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.assigned_stdlist2, null);
                view.FindViewById<TextView>(Resource.Id.title).Text = item.SName;
                view.FindViewById<TextView>(Resource.Id.txtSite).Text = item.SiteName;
                view.FindViewById<TextView>(Resource.Id.txtMandate).Text = item.Mandate;

                // Return the view
                return view;
            }
            public override int Count
            {
                get { return _items.Length; }
            }
            public override AssignedStudent this[int position]
            {
                get { return _items[position]; }
            }
        }

        /// <summary>
        /// _studs is set only here and LoadData reads it, so the fragment must be created through
        /// this method.
        /// </summary>
        public static AssignedStudentsListFragment NewInstance(AssignedStudent[] students)
        {
            var fragment = new AssignedStudentsListFragment();
            fragment._studs = students;
            return fragment;
        }
    }
}
