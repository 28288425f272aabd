/*
 * Lists students from the shared ItemStore in two tabs and opens a student's details when a row is
 * tapped. LoadData rebuilds the filtered array and a fresh adapter at creation and on each tab
 * selection. The Current tab keeps students with Current set and IepStatus "2", the All tab keeps
 * only IepStatus "2", and a non-null site narrows either list to that SiteID. Item clicks index
 * the same array the adapter was built from, so their positions stay in step.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Google.Android.Material.Tabs;
using System.Linq;
using BelneLin.BL.Models;
using BelneLin.Data;

namespace GartaVio.Screens
{
    public class StudentsListFragment : AndroidX.Fragment.App.Fragment
    {
        private Student[] _students;
        private Site _site;
        private RadioGroup _studentFilter;
        private TabLayout _tabLayout;
        private ListView _studentListView;
        private bool _currentStudents = true;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = inflater.Inflate(Resource.Layout.fragment_student_list, container, false);
            _studentListView = view.FindViewById<ListView>(Resource.Id.studentList);
            _tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabLayout);
            _tabLayout.AddTab(_tabLayout.NewTab().SetText("Current"));
            _tabLayout.AddTab(_tabLayout.NewTab().SetText("All"));
            // The handler is attached after both tabs exist, so the automatic selection of the
            // first added tab does not trigger a load. The explicit LoadData call below covers the
            // first load.
            _tabLayout.TabSelected += (sender, e) =>
            {
                LoadData();
            };

            _studentListView.ItemClick += (sender, args) =>
            {
                // Positions map straight into _students because the current adapter was built from
                // this same array.
                var student = _students[args.Position];
                ((MainActivity)Activity).PushFragment(StudentDetailsFragment.StudentDetailsFragmentInstance(student), true);
            };
            LoadData();

            return view;
        }
        private void LoadData()
        {
            // For example, a student with Current false and IepStatus "2" appears only under All.
            // A student whose IepStatus is not "2" appears under neither tab.
            _students = _tabLayout.SelectedTabPosition == 0 ? BelneLin.Data.ItemStore.Instance.GetStudents().Where(x => x.Current && x.IepStatus == "2").ToArray() : BelneLin.Data.ItemStore.Instance.GetStudents().Where(x => x.IepStatus == "2").ToArray();

            // A null site, as from NewInstance(null), keeps students from every site.
            if (_site != null)
            {
                _students = _students.Where(x => x.SiteID == _site.SiteID).ToArray();
            }

            // Each load creates a new adapter instead of updating the old one.
            _studentListView.Adapter = new StudentListAdapter(Activity, _students);
            ((StudentListAdapter)_studentListView.Adapter).NotifyDataSetChanged();
        }

        public static StudentsListFragment NewInstance(Site site)
        {
            return new StudentsListFragment()
            {
                _site = site
            };
        }

        private class StudentListAdapter : Android.Widget.BaseAdapter<Student>
        {
            private readonly Activity _context;
            private readonly Student[] _items;

            public StudentListAdapter(Activity context, Student[] items)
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
                var student = _items[position];
                // Reuses a recycled row when the list offers one. Every text field is reassigned,
                // so no stale values carry over.
                View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.list_item_students, null);
                view.FindViewById<TextView>(Resource.Id.sName).Text = student.SName;
                view.FindViewById<TextView>(Resource.Id.siteName).Text = student.SiteName;
                view.FindViewById<TextView>(Resource.Id.mandate).Text = student.Mandate;
                // Joins start and end with a spaced dash; for example, ServiceBegin "9:00" and
                // ServiceEnd "9:30" give "9:00 - 9:30".
                view.FindViewById<TextView>(Resource.Id.serviceTimes).Text = student.ServiceBegin + " - " + student.ServiceEnd;

                return view;
            }
            public override int Count
            {
                get { return _items.Length; }
            }

            public override Student this[int position]
            {
                get { return _items[position]; }
            }
        }
    }
}
