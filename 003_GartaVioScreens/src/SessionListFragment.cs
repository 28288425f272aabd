/*
 * Shows a list of sessions grouped under date headers and sends taps and menu actions to detail or
 * signature screens. NewInstance fixes the mode. A site lists that site's unsigned sessions. A
 * student lists that student's sessions. With neither, all sessions are listed. The invoice flag
 * also switches the data manager and turns on error highlighting. LoadAdapterData rebuilds the
 * list when the view is created, on each resume and after a signature is saved. In site mode,
 * tapping one of the employee's own rows starts SignatureActivity. OnActivityResult then writes
 * the returned signature into the remembered session and saves it. SessionListAdapter draws each
 * row and disables rows owned by other employees.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Provider;
using GartaVio.Classes;
using BelneLin.BL.Models;
using Microsoft.AppCenter.Crashes;
using BelneLin.Helpers;
using AndroidX.AppCompat.Widget;
using Xamarin.Essentials;
using Android.Graphics;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace GartaVio.Screens
{
    public class SessionListFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Student, site, invoice flag and manager are set only through NewInstance and are held
        /// only in fields, not in fragment arguments or the saved state bundle.
        /// </summary>
        private Student _student;
        private Site _site;
        /// <summary>
        /// The session whose signature is being collected. The row tap sets it before
        /// StartActivityForResult, and OnActivityResult reads it.
        /// </summary>
        private StdSession _tmpSession;
        private bool _InvoiceMode;
        /// <summary>
        /// Replaced as a whole on every load rather than edited in place.
        /// </summary>
        List<StdSession> _sessions = new List<StdSession>();
        /// <summary>
        /// Chosen in NewInstance: the invoice manager's sessions manager in invoice mode, the
        /// ItemStore one otherwise.
        /// </summary>
        BelneLin.BL.Managers.SessionsManager _sessionsManager;
        Android.Widget.ListView _listView;
        private const int SIGNATURE_REQUEST_CODE = 1;
        Android.Views.IMenuItem _addVisit;




        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Keeps this instance, and with it the fields set by NewInstance, across configuration
            // changes, since those fields are not stored anywhere else.
            RetainInstance = true;
        }
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View v = inflater.Inflate(Resource.Layout.session_list, container, false);

             //Create menu programmatically
            if(_site == null)
            {
                var toolbar = v.FindViewById<Toolbar>(Resource.Id.toolBar);
                // The menu with the add-visit item is used when viewing all sessions or a student
                // whose EmpID matches the signed-in employee. Any other student gets the menu
                // without it. The IDs are compared as text.
                toolbar.InflateMenu(_student == null || _student.EmpID == BelneLin.Helpers.Settings.EmpID.ToString() ? Resource.Menu.SessionActionMenu : Resource.Menu.SessionActionMenuNoAddVisit);

                // In site mode there is no toolbar menu, so sessions can't be added from the
                // unsigned list.
                toolbar.MenuItemClick += Toolbar_MenuItemClick;
                toolbar.Title = "Sessions";
            }


            _listView = v.FindViewById<ListView>(Resource.Id.cntSessionList);

            // Gives the list an adapter over the current list straight away. LoadAdapterData
            // replaces it with a sectioned adapter a moment later.
            _listView.Adapter = new SessionListAdapter(Activity, _sessions);
            _listView.ItemClick += _listView_ItemClick; ;

            //Load data adapter
            LoadAdapterData();


            return v;

        }

        /// <summary>
        /// Builds a new session filled with the signed-in employee and, when a student is set, that
        /// student's ID, service type and status. miAdd opens the absence screen with
        /// ServiceRendered "N". miSetting or miAddSession opens the serviced-session screen with
        /// "Y", pushed under that screen's tag. Other items do nothing.
        /// </summary>
        private void Toolbar_MenuItemClick(object sender, Toolbar.MenuItemClickEventArgs e)
        {
            var session = new StdSession { EmpID = BelneLin.Helpers.Settings.EmpID.ToString() };

            if (_student != null)
            {
                session.StdID = _student.StdID;
         
                session.ServiceType = _student.ServiceType;
                session.StudStatus = _student.StudStatus;
            }

            if (e.Item.ItemId == Resource.Id.miAdd)
            {
                //add visit
                session.ServiceRendered = "N";


                //Push absenteefrogment
                var absentDetailFrag = SessionAbsentDetailFragment.GetSessionAbsentDetailFragment(session, _student, null, _InvoiceMode);
                ((MainActivity)this.Activity).PushFragment(absentDetailFrag, true);
            }

            else if (e.Item.ItemId == Resource.Id.miSetting || e.Item.ItemId == Resource.Id.miAddSession)
            {
                //add visit
                session.ServiceRendered = "Y";

                //Push absenteefrogment
                var servicedSessionDetailFragment = ServicedSessionDetailFragment.ServicedSessionDetailFragmentInstance(session, _student, _InvoiceMode);
                ((MainActivity)this.Activity).PushFragment(servicedSessionDetailFragment, true, ServicedSessionDetailFragment.ServicedSessionFragmentTag);

            }
        }

        /// <summary>
        /// Fetches sessions for the current mode, groups them by date of service and adds one
        /// section per date, newest date first. If anything throws, the error is reported to crash
        /// tracking with the employee, site and student IDs and a short toast is shown. The list
        /// keeps whatever adapter it already had.
        /// </summary>
        private void LoadAdapterData()
        {
            try
            {
                //Get unsigned sessions if _site is not null
                if (_site != null)
                {
                    // A set site takes precedence over a set student.
                    _sessions = _sessionsManager.GetUnsignedSessions(_site).ToList();
                }

                else if (_student != null)
                {
                    _sessions = _sessionsManager.GetSessions(_student).ToList();
                }
                else
                {
                    _sessions = _sessionsManager.GetSessions().ToList();
                }

                //Group data by DOS
                var sessionsDictionary = _sessions.GroupBy(x => x.DOS)
                            .ToDictionary(g => g.Key,
                                          g => g.OrderByDescending(s => s.DOS).ThenByDescending(s => s.StartTime).ToList());


                //check if there are multiple services
                var multipleServices = _sessions.Select(x => x.ServiceType).Distinct().Count() > 1;

                //Set adapter
                SeparatedListAdapter adapter = new SeparatedListAdapter(Activity, Resource.Layout.listview_header);
                foreach (var item in sessionsDictionary.OrderByDescending(de => de.Key))
                {
                    var header = item.Key.ToShortDateString();
                    var sessionList = item.Value;

                    // _InvoiceMode is passed as the adapter's highlightErrors flag, so rows with
                    // errors are marked only in invoice mode.
                    adapter.AddSection(header, new SessionListAdapter(Activity, sessionList, _InvoiceMode, multipleServices));
                }

                // The tap handler reads items through this sectioned adapter, not through the
                // per-date adapters directly.
                _listView.Adapter = adapter;
            }
            catch (Exception ex)
            {
                //Send result to appcenter
                var properties = new Dictionary<string, string>();
                properties.Add("UserID", BelneLin.Helpers.Settings.EmpID.ToString());
                properties.Add("Details", "Site: " + _site?.SiteID + " Student: " + _student?.StdID);
                properties.Add("Action", $"Loading Session list");
                Crashes.TrackError(ex, properties);

                //Display toast
                Activity.RunOnUiThread(() => { Toast.MakeText(Activity, $"Sorry there was a problem loading the list of sessions", ToastLength.Short).Show(); });
            }
            

        }
        /// <summary>
        /// Same routing as Toolbar_MenuItemClick, for items delivered through the options menu. It
        /// returns true for the handled items and passes any other item to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var session = new StdSession { EmpID = BelneLin.Helpers.Settings.EmpID.ToString() };

            if (_student != null)
            {
                session.StdID = _student.StdID;
                session.ServiceType = _student.ServiceType;
                session.StudStatus = _student.StudStatus;
            }

            if (item.ItemId == Resource.Id.miAdd)
            {
                //add visit
                session.ServiceRendered = "N";


                //Push absenteefrogment
                var absentDetailFrag = SessionAbsentDetailFragment.GetSessionAbsentDetailFragment(session, _student, null, _InvoiceMode);
                ((MainActivity)this.Activity).PushFragment(absentDetailFrag, true);
                return true;
            }

            else if (item.ItemId == Resource.Id.miSetting || item.ItemId == Resource.Id.miAddSession)
            {
                //add visit
                session.ServiceRendered = "Y";

                //Push absenteefrogment
                var servicedSessionDetailFragment = ServicedSessionDetailFragment.ServicedSessionDetailFragmentInstance(session, _student, _InvoiceMode);
                ((MainActivity)this.Activity).PushFragment(servicedSessionDetailFragment, true, ServicedSessionDetailFragment.ServicedSessionFragmentTag);

                return true;
            }
            else
                return base.OnOptionsItemSelected(item);
        }


        void _listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // GetItem returns a Java object, and Cast turns it back into the StdSession it wraps.
            StdSession session = _listView.Adapter.GetItem(e.Position).Cast<StdSession>();

            //Highlight tapped viee
            View row = e.View;

            //Only provider are allow to edit
            if(session.EmpID == BelneLin.Helpers.Settings.EmpID.ToString())
            {
                // GetView sets the background again the next time this row is drawn, so the
                // highlight lasts only until then.
                row.SetBackgroundColor(Android.Graphics.Color.LightGray);

                // Outside site mode the editor is chosen by ServiceRendered. "N" opens the absence
                // screen. Any other value opens the serviced-session screen.
                if (_site == null)
                {
                    if (session.ServiceRendered == "N")
                    {
                        //Push absenteefrogment
                        var absentDetailFrag = SessionAbsentDetailFragment.GetSessionAbsentDetailFragment(session, _student, null, _InvoiceMode);
                        ((MainActivity)this.Activity).PushFragment(absentDetailFrag, true);
                    }
                    else
                    {
                        var servicedSessionDetailFragment = ServicedSessionDetailFragment.ServicedSessionDetailFragmentInstance(session, _student, _InvoiceMode);
                        ((MainActivity)this.Activity).PushFragment(servicedSessionDetailFragment, true, ServicedSessionDetailFragment.ServicedSessionFragmentTag);
                    }
                }
                else
                {
                    // Remembered so OnActivityResult knows which session to update. The extras
                    // pass the session's current signature data to the signature screen. "Select
                    // title" is sent when the session has no signee title.
                    _tmpSession = session;
                    Intent intent = new Intent(Activity, typeof(SignatureActivity));
                    intent.PutExtra(SignatureFragment.ExtraSignature, session.Signature);
                    intent.PutExtra(SignatureFragment.ExtraTitleOfSigner, string.IsNullOrEmpty(session.SigneeTitle) ? "Select title" : session.SigneeTitle);
                    intent.PutExtra(SignatureFragment.ExtraLocation, session.Location);
                    intent.PutExtra(SignatureFragment.ExtraSignerId, session.SignerID);
                    intent.PutExtra(SignatureFragment.ExtraDOS, session.DOS.ToShortDateString());
                    intent.PutExtra(SignatureFragment.ExtraStdID, session.StdID);
                    intent.PutExtra(SignatureFragment.ExtraSiteID, session.SiteID);

                    // A rendered session's title includes the time range, for example "Session for
                    // <name> on <date> from 9:00 AM-9:30 AM". Other sessions are titled as absent
                    // sessions, without times.
                    string title = session.ServiceRendered == "Y" ? $"Session for {session.StudentName} on {session.strDOS} from {session.StartTime.ToShortTimeString()}-{session.EndTime.ToShortTimeString()}" :
                          $"Absent session for {session.StudentName} on {session.strDOS}";

                    intent.PutExtra(SignatureFragment.ExtraDisplayText, title);
                    StartActivityForResult(intent, SIGNATURE_REQUEST_CODE);
                }
            }

            
        }

        /// <summary>
        /// Acts on every Ok result whatever its request code; SIGNATURE_REQUEST_CODE is the only
        /// request this fragment starts. Cancel or any other result leaves the session untouched.
        /// </summary>
        public async override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode != (int)Result.Ok)
            {
                return;
            }

            var sig = data.GetStringExtra(SignatureFragment.ExtraSignature);
            var signeeTitle = data.GetStringExtra(SignatureFragment.ExtraTitleOfSigner);
            // The signature is always overwritten with what came back, while an empty signee title
            // keeps the old one.
            _tmpSession.Signature = sig;

            if(!string.IsNullOrEmpty(signeeTitle))
            {
                _tmpSession.SigneeTitle = signeeTitle;
            }

            //Signer ID
            var signerID = data.GetStringExtra(SignatureFragment.ExtraSignerId);
            // The signer ID is replaced only when it is non-empty and parses to a number above 0.
            // "0" keeps the old ID, and "42" replaces it. The empty check runs first, so
            // Convert.ToInt32 never receives an empty string.
            if(!string.IsNullOrEmpty(signerID) && Convert.ToInt32(signerID) > 0)
            {
                _tmpSession.SignerID = signerID;
            }            

            //save the record
            var sessionManager = BelneLin.Data.ItemStore.Instance.SessionsManager;

            (string status, string response) res = (await sessionManager.SaveSession(_tmpSession)).ToValueTuple();

            // Only the exact status "Success" reloads the list, so the row shows its new signature
            // icon. Any other status shows a toast, and the edited values stay in _tmpSession
            // unsaved.
            if(res.status == "Success")
            {
                LoadAdapterData();
            }
            else
            {
                Toast.MakeText(Activity, $"Sorry there an occurred trying to save this record.", ToastLength.Short).Show();
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // Reloads on every resume, so changes made in pushed detail screens appear when the
            // user comes back.
            LoadAdapterData();
        }
       


        /// <summary>
        /// Sets the private fields directly in the object initializer. With no student and no site,
        /// all sessions are listed.
        /// </summary>
        public static SessionListFragment NewInstance(Student student = null, Site site = null, bool invoiceMode = false)
        {
            return new SessionListFragment { _student = student, _site = site, _InvoiceMode = invoiceMode, _sessionsManager = invoiceMode ? BelneLin.BL.Managers.InvoiceManager.Instance.SessionsManager : BelneLin.Data.ItemStore.Instance.SessionsManager };
        }
    }


    /// <summary>
    /// Draws session rows, either for a whole list or for one date section. Each row view is reused
    /// through a holder kept in the row's Tag.
    /// </summary>
    internal class SessionListAdapter : BaseAdapter<StdSession>
    {
        readonly Android.App.Activity _context;
        private readonly bool highlightErrors;
        bool multipleServices;

        public List<StdSession> Items { get; set; }

        public SessionListAdapter(Android.App.Activity context, List<StdSession> sessions, bool highlightErrors = false, bool multipleServices = false)
        {
            _context = context;
            Items = sessions;
            this.highlightErrors = highlightErrors;
            this.multipleServices = multipleServices;
        }

        /// <summary>
        /// Returning false makes the ListView ask IsEnabled for each row.
        /// </summary>
        public override bool AreAllItemsEnabled()
        {
            return false;
        }
        public override bool IsEnabled(int position)
        {
            // Rows belonging to other employees are disabled, so they can't be selected or
            // clicked.
            if (Items[position].EmpID != BelneLin.Helpers.Settings.EmpID.ToString())
                return false;
            else
                return base.IsEnabled(position);
        }

        public override long GetItemId(int position)
        {
            // The position is used as the ID, so IDs follow list order and change when the list is
            // reloaded.
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            StdSession item = Items[position];

            //Holder
            SessionCellHolder sessionCellHolder;
            // re-use an existing view, if one is available otherwise inflate a new one
            View row = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.lvw_session_item, null);
            // A holder is built only for a newly inflated row; a recycled row gets its holder back
            // from Tag. The holder derives from Java.Lang.Object because Tag stores a Java object.
            if (convertView == null)
            {
                sessionCellHolder = new SessionCellHolder
                {
                    DOS = row.FindViewById<TextView>(Resource.Id.lvw_session_item_dos),
                    SName = row.FindViewById<TextView>(Resource.Id.lvw_session_item_student_name),
                    StartTime = row.FindViewById<TextView>(Resource.Id.lvw_session_item_stime),
                    EndTime = row.FindViewById<TextView>(Resource.Id.lvw_session_item_etime),
                    ErrorCount = row.FindViewById<TextView>(Resource.Id.lvw_session_error_count),
                    SignImage = row.FindViewById<ImageView>(Resource.Id.lvw_session_sign),
                };

                row.Tag = sessionCellHolder;
            }

            else
                sessionCellHolder = convertView.Tag as SessionCellHolder;

            string strDOS = item.strDOS;
            // Shows "<name>" alone, or "<name> <service type>" when the list mixes service types.
            sessionCellHolder.SName.Text = item.StudentName + (multipleServices ? " " + item.ServiceType : "");

            if (item.ServiceRendered == "Y")
            {
                // A rendered session with an AbsenceID above 0 gets " (M)" after its date. An
                // absent one shows "Absent" and then its missed minutes, for example MissedTime 30
                // gives "30 minutes". When a makeup date is set it shows "MO: " and that date
                // instead.
                sessionCellHolder.DOS.Text = item.AbsenceID > 0 ? strDOS + " (M)" : strDOS;
                sessionCellHolder.StartTime.Text = item.StartTime.ToShortTimeString(); ;
                sessionCellHolder.EndTime.Text = item.EndTime.ToShortTimeString();
            }
            else
            {
                sessionCellHolder.DOS.Text = strDOS;
                sessionCellHolder.StartTime.Text = $"Absent";
                sessionCellHolder.EndTime.Text = string.IsNullOrEmpty(item.MakeupDate)? $"{item.MissedTime} minutes" : $"MO: {item.MakeupDate}";
            }

            

             // The signature icon has three states for sessions that need one: an unsigned session
             // with a pending signature request, an unsigned one without a request, and a signed
             // one. Each state has a dark and a light theme variant.
             if(item.RequiresSig)
            {
                sessionCellHolder.SignImage.Visibility = ViewStates.Visible;
                if (string.IsNullOrEmpty(item.Signature))
                {
                    //Check for pending signature request
                    if( BelneLin.BL.Managers.SignatureRequestManager.SignatureRequestForRecord(item))
                    {
                        var unsigned = BelneLin.Helpers.Settings.DarkTheme ? Resource.Drawable.mtrl_ic_message_dark : Resource.Drawable.mtrl_ic_message_light;
                        sessionCellHolder.SignImage.SetImageResource(unsigned);
                    }
                    else
                    {
                        var unsigned = BelneLin.Helpers.Settings.DarkTheme ? Resource.Drawable.mtrl_ic_signature_pending_dark : Resource.Drawable.mtrl_ic_signature_pending_light;
                        sessionCellHolder.SignImage.SetImageResource(unsigned);
                    }
                    
                }
                else
                {
                    var signed = BelneLin.Helpers.Settings.DarkTheme ? Resource.Drawable.mtrl_ic_signature_done_dark : Resource.Drawable.mtrl_ic_signature_done_light;
                    sessionCellHolder.SignImage.SetImageResource(signed);
                }
            }

             else
            {
                // Invisible rather than Gone, so the icon still takes up its space in the row.
                sessionCellHolder.SignImage.Visibility = ViewStates.Invisible;
            }
            
            // set the color of the card views
            var sessionSyncedColor = BelneLin.Helpers.Settings.DarkTheme ? Android.Resource.Color.BackgroundDark : Android.Resource.Color.BackgroundLight;
            // Synced rows use the theme's background color and unsynced rows use the sky color.
            var cellColor = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(_context, item.Synced ? sessionSyncedColor :
                                                     Resource.Color.sky_color));

            var defaultTextColor = BelneLin.Helpers.Settings.DarkTheme ? Android.Graphics.Color.White : Android.Graphics.Color.Black;

            // Each branch sets all four text colors and the error count visibility because rows
            // are reused. Otherwise a row last drawn with errors would keep its black text and
            // visible count.
            if (highlightErrors)
            {
                //Hightlight only errores

                if (item?.Errors?.Length > 0)
                {
                    cellColor = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(_context, Resource.Color.caribbean_color));
                    sessionCellHolder.DOS.SetTextColor(Android.Graphics.Color.Black);
                    sessionCellHolder.SName.SetTextColor(Android.Graphics.Color.Black);
                    sessionCellHolder.StartTime.SetTextColor(Android.Graphics.Color.Black);
                    sessionCellHolder.EndTime.SetTextColor(Android.Graphics.Color.Black);
                    sessionCellHolder.ErrorCount.Visibility = ViewStates.Visible;
                    sessionCellHolder.ErrorCount.Text = item.Errors.Length.ToString();
                    
                }
                else
                {
                    //Reset to default
                    sessionCellHolder.DOS.SetTextColor(defaultTextColor);
                    sessionCellHolder.SName.SetTextColor(defaultTextColor);
                    sessionCellHolder.StartTime.SetTextColor(defaultTextColor);
                    sessionCellHolder.EndTime.SetTextColor(defaultTextColor);
                    sessionCellHolder.ErrorCount.Visibility = ViewStates.Invisible;

                    
                }
                
            }
            else
            {
                //Reset to default
                sessionCellHolder.DOS.SetTextColor(defaultTextColor);
                sessionCellHolder.SName.SetTextColor(defaultTextColor);
                sessionCellHolder.StartTime.SetTextColor(defaultTextColor);
                sessionCellHolder.EndTime.SetTextColor(defaultTextColor);
                sessionCellHolder.ErrorCount.Visibility = ViewStates.Invisible;
            }


            // Saves the end time colors set just above and restores them, except for absent
            // sessions with a makeup date, which show the end column in green.
            ColorStateList oldColors = sessionCellHolder.EndTime.TextColors;
            if (item.ServiceRendered == "N" && !string.IsNullOrEmpty(item.MakeupDate))
            {
                sessionCellHolder.EndTime.SetTextColor(Android.Graphics.Color.DarkSeaGreen);
            }
            else
            {
                sessionCellHolder.EndTime.SetTextColor(oldColors);
            }

            row.SetBackgroundColor(cellColor);

            return row;

        }

        public override int Count
        {
            get { return Items.Count; }
        }

        public override StdSession this[int position]
        {
            get { return Items[position]; }
        }

        class SessionCellHolder : Java.Lang.Object
        {
            public TextView DOS { get; set; }

            public TextView SName { get; set; }
            public TextView StartTime { get; set; }
            public TextView EndTime { get; set; }

            public TextView ErrorCount { get; set; }
            public TextView Signature { get; set; }

            public ImageView SignImage { get; set; }
        }
    }
}
