/*
 * Lists one student's log records of one type, each row showing its date and coloured by sync
 * state. Tapping a row, or the floating button for a new record, opens LogRecordDetailsFragment.
 * The factory sets _logType and _student, and every load uses them: 'S' reads from the Seit
 * manager and any other value from the call-log manager. Records are loaded in OnCreateView and
 * again in OnResume, so saves and deletes made in the details screen show on return.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.OS;
using BelneLin.BL.Models;
using BelneLin.Data;
using System.Linq;
using BelneLin.Helpers;
using Android.Graphics;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using Debug = System.Diagnostics.Debug;
using AndroidX.Fragment.App;
using Google.Android.Material.FloatingActionButton;
using AndroidX.Core.Content;

namespace GartaVio.Screens
{
    public class LogRecordListFragment : AndroidX.Fragment.App.Fragment
    {

        /// <summary>
        /// Type code from the factory; the loading code tests it for 'S' and the add button tests
        /// it for 'C'.
        /// </summary>
        private char _logType;
        private Student _student;

        private ListView _listView;


        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.RetainInstance = true;
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);


            View view = inflater.Inflate(Resource.Layout.LogRecordsListLayout, container, false);

            
            FloatingActionButton fab = view.FindViewById<FloatingActionButton>(Resource.Id.fabMainStudentButton);
            fab.Click += (s, e) =>
            {
                BelneLin.BL.Models.LogRecord logRecord;

                // A new record is a SeitLog unless the type is 'C', while loading treats only 'S'
                // as Seit; the two agree for 'S' and 'C' and differ for any other code.
                if(_logType!= 'C')
                {
                    logRecord = new SeitLog();
                }
                else
                {
                    logRecord = new CallLog();
                }
                // Only the student ID is set; the details fragment copies this unsaved record,
                // which has no ID yet, so Delete stays hidden there.
                logRecord.StdID = _student.StdID;

                LogRecordDetailsFragment logRecordDetailsFragment = LogRecordDetailsFragment.LogRecordDetailsFragmentInstance(logRecord);
                ((MainActivity)Activity).PushFragment(logRecordDetailsFragment, true);
            };


            _listView = view.FindViewById<ListView>(Resource.Id.listViewStudsAll);
            _listView.ItemClick += _listView_ItemClick;
            List<BelneLin.BL.Models.LogRecord> logRecords;
            if(_logType == 'S')
                logRecords = ItemStore.Instance.SeitLogsManager.GetLogRecords(_student);
            else
                logRecords = ItemStore.Instance.CallLogsManager.GetLogRecords(_student);


            _listView.Adapter = new LogRecordsListAdapter(Activity, logRecords.ToList());



            return view;
        }

        private void _listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {

            // Highlights the tapped row; the adapter built in OnResume on return repaints rows in
            // their sync colours.
            e.View.SetBackgroundColor(Color.LightGray);

            // The adapter's indexer maps the clicked position to its record, in the order the
            // manager returned.
            LogRecordDetailsFragment logRecordDetailsFragment = LogRecordDetailsFragment.LogRecordDetailsFragmentInstance(((LogRecordsListAdapter)_listView.Adapter)[e.Position]);
            ((MainActivity)Activity).PushFragment(logRecordDetailsFragment, true);
        }

        public override void OnResume()
        {
            base.OnResume();

            List<BelneLin.BL.Models.LogRecord> logRecords;
            if (_logType == 'S')
                logRecords = ItemStore.Instance.SeitLogsManager.GetLogRecords(_student);
            else
                logRecords = ItemStore.Instance.CallLogsManager.GetLogRecords(_student);


            // A new adapter replaces the old one instead of updating its list.
            _listView.Adapter = new LogRecordsListAdapter(Activity, logRecords);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            inflater.Inflate(Resource.Menu.search_student, menu);
        }
        public static LogRecordListFragment LogRecordListFragmentInstance(char logType, Student student)
        {


            return new LogRecordListFragment() { _logType = logType, _student = student };
        }

        /// <summary>
        /// Binds records to the platform two-line list item: the first line shows strDate and the
        /// second is left blank.
        /// </summary>
        private class LogRecordsListAdapter : BaseAdapter<BelneLin.BL.Models.LogRecord>
        {
            private readonly List<BelneLin.BL.Models.LogRecord> _items;
            private readonly Activity _context;


            public LogRecordsListAdapter(Activity context, List<BelneLin.BL.Models.LogRecord> items)
            {
                _items = items;
                _context = context;

            }

            public override long GetItemId(int position)
            {
                // Row IDs are list positions, not record IDs.
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // Reuses convertView when the list offers one; new rows are inflated without a
                // parent.
                View view = convertView ?? _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem2, null);

                BelneLin.BL.Models.LogRecord logRecord = this[position];
                view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = logRecord.strDate;
                view.FindViewById<TextView>(Android.Resource.Id.Text2).Text = "";

                // Synced records get the theme's plain background, and unsynced ones the app
                // colour mycolorPrimaryDarkDarkDark. Text is white in the dark theme and black
                // otherwise.
                int backgroundColorId = Settings.DarkTheme ? Android.Resource.Color.BackgroundDark : Android.Resource.Color.BackgroundLight;
                Color backgroundColor = new Color(ContextCompat.GetColor(_context, logRecord.Synced ? backgroundColorId : Resource.Color.mycolorPrimaryDarkDarkDark));
                Color textColor = Settings.DarkTheme ? Color.White : Color.Black;
                view.SetBackgroundColor(backgroundColor);
                view.FindViewById<TextView>(Android.Resource.Id.Text1).SetTextColor(textColor);
                view.FindViewById<TextView>(Android.Resource.Id.Text2).SetTextColor(textColor);
                return view;
            }

            public override int Count
            {
                get { return _items.Count; }
            }

            public override BelneLin.BL.Models.LogRecord this[int position]
            {
                get { return _items[position]; }
            }
        }
    }
}
