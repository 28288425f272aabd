/*
 * Shows one site's details in a collapsible panel and offers rows that open related screens for
 * that site. The factory supplies the site, which RetainInstance keeps. OnCreateView fills the
 * text fields from it and wires rows for sign-in sheets (plain and signature mode), sessions,
 * students and contacts. The contacts row first checks connectivity, then shows a progress overlay
 * while the contacts load, and then pushes the contacts screen. The content panel starts hidden,
 * and tapping the header toggles it along with a "+"/"-" indicator.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.Fragment.App;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;

namespace GartaVio.Screens
{
    public class SiteDetailsFragment : Fragment
    {
        /// <summary>
        /// Every field and every pushed screen reads this site, so it must be set before
        /// OnCreateView runs.
        /// </summary>
        private Site _site;
        private LinearLayout _mHeaderLayout;
        private LinearLayout _mContentLayout;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RetainInstance = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.site_details_fragment, container, false);
           _mHeaderLayout = view.FindViewById<LinearLayout>(Resource.Id.headerLay);
           _mContentLayout = view.FindViewById<LinearLayout>(Resource.Id.contentLay);

            var siteName = view.FindViewById<TextView>(Resource.Id.row1);
            siteName.Text = _site.SiteName;
            var expandIcon = view.FindViewById<TextView>(Resource.Id.courseNumberLabel);
            _mHeaderLayout.Click += delegate (object sender, EventArgs args)
            {
                // Visible becomes Gone, and any other state becomes Visible. The indicator then
                // reads "-" when the panel is open and "+" when it is closed.
                _mContentLayout.Visibility = _mContentLayout.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
                expandIcon.Text = _mContentLayout.Visibility == ViewStates.Visible?  "-" : "+";
            };

            var siteAddress = view.FindViewById<TextView>(Resource.Id.siteAddress);
            siteAddress.Text = _site.Address;
            var sitePhone = view.FindViewById<TextView>(Resource.Id.sitePhone);
            sitePhone.Text = _site.Phone;
            var contact = view.FindViewById<TextView>(Resource.Id.contactName);
            contact.Text = _site.Contact;
            var title = view.FindViewById<TextView>(Resource.Id.title);
            title.Text = _site.Title;
            var signInLayout = view.FindViewById<RelativeLayout>(Resource.Id.signInSheetLayout);
            // Opens this site's sign-in sheet list in normal mode.
            signInLayout.Click += delegate(object sender, EventArgs args)
            {
               ((MainActivity)Activity).PushFragment(SignInSheetListFragment.SignInSheetListFragmentInstance(_site));
            };
            var sigRequestLayout = view.FindViewById<RelativeLayout>(Resource.Id.sigRequestLayout);
            // Opens the same list in signature mode: only unsigned sheets are shown, and a tap
            // collects the rep signature.
            sigRequestLayout.Click += delegate(object sender, EventArgs args)
            {
               ((MainActivity)Activity).PushFragment(SignInSheetListFragment.SignInSheetListFragmentInstance(_site, signatureMode:true));
            };
            var mySessionLayout = view.FindViewById<RelativeLayout>(Resource.Id.mySessionLayout);
            mySessionLayout.Click += delegate(object sender, EventArgs args)
            {
                ((MainActivity) Activity).PushFragment(SessionListFragment.NewInstance(null, _site, false));
            };
            var studentsLayout = view.FindViewById<RelativeLayout>(Resource.Id.studentsLayout);
            studentsLayout.Click += delegate(object sender, EventArgs args)
            {
                ((MainActivity) Activity).PushFragment(StudentsListFragment.NewInstance(_site));
            };
            var myContactsLayout = view.FindViewById<RelativeLayout>(Resource.Id.myContactsLayout);
            myContactsLayout.Click += async delegate (object sender, EventArgs args)
            {
                try
                {
                    // When offline, only a toast is shown; no overlay is raised, so there is
                    // nothing to dismiss.
                    if (GalbeliaService.Instance.IsConnected())
                    {
                        // The overlay stays up through both awaits. It is dismissed after the push
                        // on success, or in the catch block on any exception.
                        AndHUD.Shared.Show(Activity, "Loading...", maskType: MaskType.Clear);
                        var contactsHelper = new SignatureContactsManager();
                        await contactsHelper.LoadData();
                        // Builds the contacts screen from the shared ItemStore and the loaded
                        // helper, filtered by the site's NSiteID.
                        var contactsFragment = await ContactsFragment.NewInstance(ItemStore.Instance, contactsHelper, "",
                            _site.NSiteID, true, true, false);

                        // The success mark is shown and then dismissed right after the push, so it
                        // appears only briefly.
                        AndHUD.Shared.ShowSuccess(Activity);
                        ((MainActivity)Activity).PushFragment(contactsFragment);
                        AndHUD.Shared.Dismiss();
                    }
                    else
                    {
                        Toast.MakeText(Activity, "Unable to connect to the internet, to use this feature you must be online.", ToastLength.Long).Show();
                    }
                }
                catch (Exception)
                {
                    // Dismisses the progress overlay; otherwise it would stay up over the screen.
                    AndHUD.Shared.Dismiss();
                    Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Long).Show();
                }
            };
            // The panel starts collapsed every time the view is created, even if it was open
            // before.
            _mContentLayout.Visibility = ViewStates.Gone;
            return view;
        }

        public static SiteDetailsFragment SiteDetailsFragmentInstance(Site site)
        {
            // The site goes straight into a field rather than an arguments bundle; RetainInstance
            // keeps it.
            return new SiteDetailsFragment{ _site = site};
        }
    }

}
