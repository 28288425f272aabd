/*
 * Shows one student's record. It fills the labelled fields from the Student given to the factory,
 * hides the service distribution row when that value is empty, and lets the header collapse and
 * expand the detail block. Ten action buttons navigate by pushing other fragments onto
 * MainActivity. Which buttons get click handlers depends on the student's ServiceType and on
 * whether the student's EmpID matches the signed-in employee in Settings; buttons left without a
 * handler are dimmed to 20% opacity. The schedule, team cases and signature buttons first check
 * the connection, show an AndHUD overlay while awaiting the service, and fall back to toasts when
 * offline or when an exception is thrown.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.Fragment.App;
using System;
using System.IO;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;

namespace GartaVio.Screens
{
    public class StudentDetailsFragment : Fragment
    {
        /// <summary>
        /// Set only by StudentDetailsFragmentInstance and read by OnCreateView and every click
        /// handler. If the fragment is built with the plain constructor, the first student property
        /// read in OnCreateView throws NullReferenceException.
        /// </summary>
        private Student _student;

        private LinearLayout _mHeaderLayout;
        private LinearLayout _mContentLayout;
        private RelativeLayout sessionsButton;
        private RelativeLayout otherActivitiesButton;
        private RelativeLayout anecdotesButton;
        private RelativeLayout indirectServicesButton;
        private RelativeLayout goalsButton;
        private RelativeLayout viewIEPButton;
        private RelativeLayout requestSigButton;
        private RelativeLayout substitutionButton;
        private RelativeLayout scheduleButton;
        private RelativeLayout teamCasesButton;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Keeps this fragment object across configuration changes. Because _student is never
            // written to the saved-state Bundle, this keeps it present when the view is rebuilt.
            RetainInstance = true;

            View view = inflater.Inflate(Resource.Layout.fragment_student_details, container, false);

            _mHeaderLayout = view.FindViewById<LinearLayout>(Resource.Id.change_appearance_of_selected_text);
            _mContentLayout = view.FindViewById<LinearLayout>(Resource.Id.content);

            view.FindViewById<TextView>(Resource.Id.sName).Text = _student.SName;

            var expandIcon = view.FindViewById<TextView>(Resource.Id.expandIcon);
            // The detail block is set to Gone later in this method, so the first tap makes it
            // Visible and shows "-". The second tap hides it again and shows "+".
            _mHeaderLayout.Click += (sender, args) =>
            {
                _mContentLayout.Visibility = _mContentLayout.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
                expandIcon.Text = _mContentLayout.Visibility == ViewStates.Visible ? "-" : "+";
            };


            view.FindViewById<TextView>(Resource.Id.stdID).Text = _student.StdID;
            view.FindViewById<TextView>(Resource.Id.DOB).Text = _student.DOB;
            view.FindViewById<TextView>(Resource.Id.phone).Text = _student.Phone;
            view.FindViewById<TextView>(Resource.Id.cell).Text = _student.Cell;
            view.FindViewById<TextView>(Resource.Id.address).Text = _student.Address;
            view.FindViewById<TextView>(Resource.Id.serviceAddress).Text = _student.ServiceAddress;
            view.FindViewById<TextView>(Resource.Id.mandate).Text = _student.Mandate;
            view.FindViewById<TextView>(Resource.Id.serviceSummer).Text = _student.ServiceSummer;
            view.FindViewById<TextView>(Resource.Id.serviceBegin).Text = _student.ServiceBegin;
            view.FindViewById<TextView>(Resource.Id.serviceEnd).Text = _student.ServiceEnd;

            // When ServiceDistribution is null or empty, the whole table row is removed from the
            // layout instead of showing an empty value.
            if (!string.IsNullOrEmpty(_student.ServiceDistribution))
            {
                view.FindViewById<TextView>(Resource.Id.serviceCourse).Text = _student.ServiceDistribution;
            }
            else
            {
                view.FindViewById<TableRow>(Resource.Id.serviceCourseRow).Visibility = ViewStates.Gone;
            }

            sessionsButton = view.FindViewById<RelativeLayout>(Resource.Id.sessionsButton);
            otherActivitiesButton = view.FindViewById<RelativeLayout>(Resource.Id.otherActivitiesButton);
            anecdotesButton = view.FindViewById<RelativeLayout>(Resource.Id.anecdotesButton);
            indirectServicesButton = view.FindViewById<RelativeLayout>(Resource.Id.indirectServicesButton);
            goalsButton = view.FindViewById<RelativeLayout>(Resource.Id.goalsButton);
            viewIEPButton = view.FindViewById<RelativeLayout>(Resource.Id.viewIEPButton);
            requestSigButton = view.FindViewById<RelativeLayout>(Resource.Id.requestSignaturesButton);
            substitutionButton = view.FindViewById<RelativeLayout>(Resource.Id.substitutionButton);
            scheduleButton = view.FindViewById<RelativeLayout>(Resource.Id.scheduleButton);
            teamCasesButton = view.FindViewById<RelativeLayout>(Resource.Id.teamCasesButton);

            // Dimmed buttons are never given a Click handler, so this alpha is the only sign that
            // tapping them does nothing.
            var disabledOpacity = 0.2f;

            // RC and RCA students get indirect services (opened with false as the second
            // argument), while sessions, other activities, signatures and substitution are dimmed.
            // Every other service type gets the reverse: indirect services is dimmed and the
            // remaining buttons are wired, some only after further checks. Goals, anecdotes,
            // schedule, team cases and the IEP button are wired after this branch for every
            // service type.
            if (_student.ServiceType == "RC" || _student.ServiceType == "RCA")
            {
                sessionsButton.Alpha = otherActivitiesButton.Alpha = requestSigButton.Alpha = substitutionButton.Alpha = disabledOpacity;

                indirectServicesButton.Click += (sender, args) =>
                {
                    ((MainActivity)Activity).PushFragment(IndirectServicesListFragment.IndirectServicesListFragmentInstance(_student, false), true);
                };
            }
            else
            {
                indirectServicesButton.Alpha = disabledOpacity;


                // Substitution needs both an SE service type and a student EmpID string equal to
                // Settings.EmpID.ToString(). For example, an SE student assigned to another
                // employee gets a dimmed button.
                if (_student.ServiceType == "SE" && _student.EmpID == Settings.EmpID.ToString())
                {
                    substitutionButton.Click += (sender, e) =>
                    {
                        ((MainActivity)Activity).PushFragment(Screens.SubstitutionOfferFormFragment.NewInstance(_student), true);
                    };
                }
                else
                {
                    substitutionButton.Alpha = disabledOpacity;
                }

                sessionsButton.Click += (sender, args) =>
                {
                    ((MainActivity)Activity).PushFragment(SessionListFragment.NewInstance(_student), true);
                };

                // Other activities opens only for the student's own employee, using the same
                // string comparison as substitution. Sessions, just above, opens whatever the
                // EmpID.
                if (_student.EmpID == Settings.EmpID.ToString())
                {
                    otherActivitiesButton.Click += (sender, args) =>
                    {
                        ((MainActivity)Activity).PushFragment(OtherActivitiesListFragment.OtherActivitiesListFragmentInstance(_student), true);
                    };
                }
                else
                {
                    otherActivitiesButton.Alpha = disabledOpacity;

                }

                // The connection check, contact loading and fragment creation all run inside the
                // try. A failure in any of them therefore dismisses the overlay and shows a
                // generic toast instead of escaping this async event handler.
                requestSigButton.Click += async (sender, args) =>
                {
                    try
                    {
                        if (GalbeliaService.Instance.IsConnected())
                        {
                            AndHUD.Shared.Show(Activity, "Loading...", -1, MaskType.Clear);
                            // LoadData is awaited before the manager is handed to
                            // ContactsFragment.NewInstance. That call also receives the shared
                            // ItemStore and the student's StdID and NSiteID.
                            var contactsHelper = new SignatureContactsManager();
                            await contactsHelper.LoadData();
                            var contactsFrag = await ContactsFragment.NewInstance(ItemStore.Instance, contactsHelper, _student.StdID, _student.NSiteID);
                            // The success mark is shown just before the contacts screen is pushed,
                            // and the overlay is dismissed right after the push.
                            AndHUD.Shared.ShowSuccess(Activity, null);
                            ((MainActivity)Activity).PushFragment(contactsFrag, true);
                            AndHUD.Shared.Dismiss();
                        }
                        else
                        {
                            Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Unable to connect to the internet, to use this feature you must be online.", ToastLength.Long).Show());
                        }
                    }
                    catch (Exception e)
                    {
                        AndHUD.Shared.Dismiss();
                        Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Long).Show());
                    }
                };
            }


            // Fetches the schedule from GalbeliaService on each tap. The overlay is dismissed as
            // soon as the call returns and before the result is checked, so both the navigation
            // and the "No schedule found" toast appear without it.
            scheduleButton.Click += async (s, e) =>
            {
                try
                {
                    if (GalbeliaService.Instance.IsConnected())
                    {
                        AndHUD.Shared.Show(Activity, null, -1, MaskType.Black);
                        var sched = await GalbeliaService.Instance.GetStudentSchedule(_student.StdID);
                        AndHUD.Shared.Dismiss(Activity);
                        // The result is a nullable tuple. No value means nothing was found;
                        // otherwise Item1 and Item2 go to ScheduleFragment along with two true
                        // flags.
                        if (sched.HasValue)
                        {
                            var fragment = ScheduleFragment.NewInstance(sched?.Item1, sched?.Item2, true, true);
                            ((MainActivity)Activity).PushFragment(fragment, true);
                        }
                        else
                        {
                            Activity.RunOnUiThread(() => Toast.MakeText(Activity, "No schedule found", ToastLength.Long).Show());
                        }
                    }
                    else
                    {
                        Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Unable to connect to the internet, to use this feature you must be online.", ToastLength.Long).Show());
                    }
                }
                catch (Exception ex)
                {
                    AndHUD.Shared.Dismiss();
                    Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Long).Show());
                }
            };

            // Calls the same GetStudentSchedule as the schedule button, but passes only Item2 to
            // TeamCasesFragment. It shows its own "No cases found" message when the result has no
            // value.
            teamCasesButton.Click += async (s, e) =>
            {
                try
                {
                    if (GalbeliaService.Instance.IsConnected())
                    {
                        AndHUD.Shared.Show(Activity, null, -1, MaskType.Black);
                        var sched = await GalbeliaService.Instance.GetStudentSchedule(_student.StdID);
                        AndHUD.Shared.Dismiss(Activity);
                        if (sched.HasValue)
                        {
                            var fragment = TeamCasesFragment.NewInstance(sched?.Item2);
                            ((MainActivity)Activity).PushFragment(fragment, true);
                        }
                        else
                        {
                            Activity.RunOnUiThread(() => Toast.MakeText(Activity, "No cases found", ToastLength.Long).Show());
                        }
                    }
                    else
                    {
                        Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Unable to connect to the internet, to use this feature you must be online.", ToastLength.Long).Show());
                    }
                }
                catch (Exception ex)
                {
                    AndHUD.Shared.Dismiss();
                    Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Long).Show());
                }
            };

            goalsButton.Click += (sender, args) =>
            {
                ((MainActivity)Activity).PushFragment(GoalListFragment.GoalListFragmentInstance(_student.StdID, _student.ServiceType), true);
            };

            // Anecdotes are the student's call logs.
            anecdotesButton.Click += (sender, args) =>
            {
                ((MainActivity)Activity).PushFragment(LogRecordListFragment.LogRecordListFragmentInstance('C', _student), true);
            };

            _mContentLayout.Visibility = ViewStates.Gone; //default to hidden

            // Loads the IEP through ItemStore with no connection check first. The overlay opens
            // before the try, so the finally block dismisses it on every path, including the error
            // toasts.
            viewIEPButton.Click += async (sender, args) =>
            {
                AndHUD.Shared.Show(Activity, "Loading", -1, MaskType.Black);
                try
                {
                    var iep = await ItemStore.Instance.GetStudentIEP(_student.StdID);
                    if (iep != null)
                    {
                        // The PDF arrives as a base64 string and is decoded into raw bytes for
                        // PdfViewerFragment. A null IepPdf gets the download-specific message,
                        // while a null IEP gets the generic one.
                        if (iep.IepPdf != null)
                        {
                            ((MainActivity)Activity).PushFragment(PdfViewerFragment.NewInstance(Convert.FromBase64String(iep.IepPdf)), true);
                        }
                        else
                        {
                            Toast.MakeText(Activity, "Unable to download IEP", ToastLength.Short).Show();
                        }
                    }
                    else
                    {
                        Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Sorry an error has occurred", ToastLength.Short).Show());
                    }
                }
                catch (ActivityNotFoundException ex)
                {
                    // Shows a hint about installing a PDF reader when an ActivityNotFoundException
                    // surfaces from this handler.
                    Activity.RunOnUiThread(() => Toast.MakeText(Activity, "No pdf reader found, try downloading a pdf reader (such as Adobe Reader) and trying again.", ToastLength.Long).Show());
                }
                catch (Exception e)
                {
                    // Any other failure, including a FormatException from decoding a malformed
                    // base64 string, shows the exception's own message.
                    Activity.RunOnUiThread(() => Toast.MakeText(Activity, e.Message, ToastLength.Long).Show());
                }
                finally
                {
                    AndHUD.Shared.Dismiss(Activity);
                }
            };

            return view;
        }

        /// <summary>
        /// Decodes a base64 PDF and writes the bytes to the app-private file tmpIepPdf.pdf; private
        /// mode replaces any earlier copy. The returned path is built separately, by joining the
        /// Personal special folder with the same file name.
        /// </summary>
        private string pathForIEPPdf(string iepPdf)
        {
            var path = System.IO.Path.Combine(
                       System.Environment.GetFolderPath(
                           System.Environment.SpecialFolder.Personal),
                       "tmpIepPdf.pdf");


            var bytes = Convert.FromBase64String(iepPdf);
            using (System.IO.Stream stream = Activity.OpenFileOutput("tmpIepPdf.pdf", Android.Content.FileCreationMode.Private))
            {
                stream.Write(bytes, 0, bytes.Length);
            }

            return path;
        }


        /// <summary>
        /// The only shown way to supply the student. The fragment must come from here before its
        /// view is created, so that _student is set.
        /// </summary>
        public static StudentDetailsFragment StudentDetailsFragmentInstance(Student student)
        {
            return new StudentDetailsFragment() { _student = student };
        }
    }
}
