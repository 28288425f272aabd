/*
 * Shows the sessions of the invoice being signed, followed by one extra row holding a confirmation
 * checkbox and a submit button. Submit, once the checkbox is checked and any InvoiceMsg notice is
 * confirmed, runs the signInvoice action, which opens SignatureActivity for a result.
 * OnActivityResult sends the returned signature to InvoiceManager.SignInvoice and, on success,
 * sets RefreshStudentRow and pops this fragment. Sessions and the invoicing month come from the
 * InvoiceManager singleton; firstSession supplies the student name for the toolbar, the signature
 * screen and the crash report.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using Fragment = AndroidX.Fragment.App.Fragment;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace GartaVio.Screens
{
    public class InvoiceSignListFragment : Fragment
    {
        /// <summary>
        /// First entry of InvoiceSessions, or null when there are none.
        /// </summary>
        private InvoiceSession firstSession;
        Action signInvoice;
        private ListView _listview;
        private Toolbar _toolbar;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The retained instance keeps firstSession and signInvoice across activity recreation;
            // only the view is rebuilt in OnCreateView.
            RetainInstance = true;
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                base.OnCreateView(inflater, container, savedInstanceState);
                var view = inflater.Inflate(Resource.Layout.invoice_signature_layout, container, false);
                _toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
                var sessions = InvoiceManager.Instance.InvoiceSessions;
                var displayText = "";
                // With no sessions, displayText stays empty, firstSession stays null, and the list
                // shows only the sign row.
                if (sessions.Any())
                {
                    firstSession = sessions.First();
                    // "MMMM" gives the full month name in the current culture, so a March
                    // invoicing month produces "March Invoice for " followed by the student name.
                    displayText = $"{InvoiceManager.Instance.InvoicingMonth.ToString("MMMM")} Invoice for {firstSession.SName}";
                }

                // Assigned, not added, on every OnCreateView: the instance is retained, so a
                // recreated view replaces the action and one tap starts the signature screen once.
                signInvoice = () =>
                {
                    var intent = new Intent(Activity, typeof(SignatureActivity));
                    // The signature screen starts with an empty signature and shows displayText as
                    // it was when this view was created.
                    intent.PutExtra(SignatureFragment.ExtraSignature, "");
                    intent.PutExtra(SignatureFragment.ExtraDisplayText, displayText);
                    // Request code 0; OnActivityResult checks only the result code, not the
                    // request code.
                    StartActivityForResult(intent, 0);
                };

                _listview = view.FindViewById<ListView>(Resource.Id.invoice_session_listview);
                // The action is handed to the nested adapter so its submit button starts the
                // activity through this fragment, and the result comes back to this fragment's
                // OnActivityResult.
                _listview.Adapter = new InvoiceSignAdapter(Activity, sessions.ToList(), signInvoice);
                return view;
            }
            catch(Exception e)
            {
                var errMsg = new AlertDialog.Builder(Activity);
                // On OK the dialog is disposed and this fragment is popped, leaving the screen
                // that failed to load.
                errMsg.SetTitle("Error").SetMessage("Sorry something went wrong").SetPositiveButton("OK", delegate (object o, DialogClickEventArgs eventArgs) {
                        errMsg.Dispose();
                        ((MainActivity)Activity).PopFragment();
                    })
                    .SetCancelable(true)
                    .Show();

                // Reports the exception to App Center with the employee ID, the first session's
                // student name and DOS, or empty strings when no session was read.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e, new Dictionary<string, string>
                {
                    {"UserID", Settings.EmpID.ToString()},
                    {"Student", firstSession?.SName ?? ""},
                    {"Month", firstSession?.DOS ?? ""},
                    {"Action", "Loading Invoice Sign list"}
                });
                // A freshly inflated, unbound copy of the layout is returned so the fragment still
                // has a view behind the error dialog.
                return inflater.Inflate(Resource.Layout.invoice_signature_layout, container, false);
            }
           
        }

        public override void OnResume()
        {
            base.OnResume();
            // Set on each resume to the student name, or empty when there are no sessions; OnPause
            // clears it again.
            _toolbar.Title = (firstSession == null) ? "" : firstSession.SName;
        }

        public override void OnPause()
        {
            base.OnPause();
            _toolbar.Title = "";
        }

        /// <summary>
        /// Any result other than Ok, such as the user leaving the signature screen without saving,
        /// is ignored. Being async void, exceptions from the awaited call are handled by the catch
        /// below.
        /// </summary>
        public override async void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == (int)Result.Ok)
            {
                try
                {
                    string signature = data.GetStringExtra(SignatureFragment.ExtraSignature);
                    // A blank signature only shows a toast; nothing is sent to SignInvoice.
                    if (string.IsNullOrEmpty(signature))
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(Activity, "Signature cannot be blank", ToastLength.Long).Show();
                        });
                        return;
                    }
                    // Item1 reports success and Item2 holds the message shown when signing fails.
                    var result = await InvoiceManager.Instance.SignInvoice(signature);
                    if (result.Item1)
                    {
                        // Set before PopFragment, so the flag is already in place when the screen
                        // below resumes.
                        InvoiceManager.Instance.RefreshStudentRow = true;
                        ((MainActivity)Activity).PopFragment();
                    }
                    else
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(Activity, result.Item2, ToastLength.Long).Show();
                        });
                    }
                }
                catch (Exception)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        Toast.MakeText(Activity, "Sorry something went wrong", ToastLength.Long).Show();
                    });
                }
            }
        }

        /// <summary>
        /// Has Items.Count + 1 rows: positions below Items.Count are sessions and the last position
        /// is the sign cell.
        /// </summary>
        class InvoiceSignAdapter : BaseAdapter<InvoiceSession>
        {
            readonly Activity _context;
            List<InvoiceSession> Items { get; set; }
            /// <summary>
            /// View type ids; ListView requires them to lie between 0 and ViewTypeCount - 1.
            /// </summary>
            const int SessionItem = 0;
            const int SignCell = 1;
            readonly Action signInvoiceAction;

            public InvoiceSignAdapter(Activity context, List<InvoiceSession> sessions, Action signInvoice) : base()
            {
                _context = context;
                Items = sessions;
                signInvoiceAction = signInvoice;

            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var type = GetItemViewType(position);

                if(type == SessionItem)
                {
                    var item = Items[position];
                    var view = convertView;

                    SessionCellHolder holder;

                    if (view == null) // no view to re-use, create new
                    {
                        view = _context.LayoutInflater.Inflate(Resource.Layout.invoice_session_row, null);
                        holder = new SessionCellHolder
                        {
                            DOS = view.FindViewById<TextView>(Resource.Id.row_text),
                            Start = view.FindViewById<TextView>(Resource.Id.description_text),
                            Location = view.FindViewById<TextView>(Resource.Id.minutes_text),
                            End = view.FindViewById<TextView>(Resource.Id.service_text)
                        };
                        view.Tag = holder;
                    }
                    else //re-use an existing view
                    {
                        holder = view.Tag as SessionCellHolder;
                    }
                    // A reused view whose Tag is not a SessionCellHolder is returned as it is,
                    // without binding this session.
                    if (holder == null)
                    {
                        return view;
                    }
                    holder.DOS.Text = item.DOS;
                    holder.Location.Text = item.Location;
                    // An empty StartTime marks an absence: Start shows "Absent" and End shows
                    // Duration instead of EndTime, so Duration 30 shows "Absent" and "30".
                    holder.Start.Text = (string.IsNullOrEmpty(item.StartTime)) ? "Absent" : item.StartTime;
                    holder.End.Text = (string.IsNullOrEmpty(item.StartTime)) ? item.Duration.ToString() : item.EndTime;
                    return view;
                }
                else
                {
                    var view = convertView;

                    if (view == null) // no view to re-use, create new
                    {
                        view = _context.LayoutInflater.Inflate(Resource.Layout.sign_cell_with_checkbox, null);
                    }
                    // Looked up on every bind, but the click handler uses the checkbox captured
                    // when the cell was first inflated, which is the same view.
                    var chkbox = view.FindViewById<CheckBox>(Resource.Id.chk_confirmation);

                    // The click handler is added only to a newly inflated sign cell, so a reused
                    // one fires the sign action once per tap.
                    if (convertView == null)
                    {
                        view.FindViewById<Button>(Resource.Id.submit_button).Click += (sender, args) => {
                            // A non-empty InvoiceMsg is shown first; only its OK button goes on to
                            // the checkbox test, and Cancel closes the dialog without signing.
                            if (!string.IsNullOrEmpty(InvoiceManager.Instance.InvoiceMsg))
                            {
                                new AlertDialog.Builder(_context).SetMessage(InvoiceManager.Instance.InvoiceMsg)
                                    .SetPositiveButton("OK", delegate (object o, DialogClickEventArgs eventArgs) { 
                                        if (chkbox.Checked)
                                        {
                                            signInvoiceAction.Invoke();
                                        }
                                        else
                                        {
                                            Toast.MakeText(_context, "Please read and checkoff checkbox before signing", ToastLength.Long).Show();
                                        }
                                    })
                                    .SetNegativeButton("Cancel", delegate (object o, DialogClickEventArgs eventArgs) { })
                                    .Show();
                            }
                            else
                            {
                                // Without a notice, signing still needs the checkbox to be
                                // checked.
                                if (chkbox.Checked)
                                {
                                    signInvoiceAction.Invoke();
                                }
                                else
                                {
                                    Toast.MakeText(_context, "Please read and checkoff checkbox before signing", ToastLength.Long).Show();
                                }
                            }
                              
                        };
                    }
                    return view;
                }

               
            }

            /// <summary>
            /// Two view types keep separate recycle pools, so a session row is never handed the
            /// sign cell's view, nor the other way round.
            /// </summary>
            public override int ViewTypeCount
            {
                get
                {
                    return 2;
                }
            }

            public override int GetItemViewType(int position)
            {
                // Example: 3 sessions give Count 4; positions 0 to 2 are sessions and position 3
                // is the sign cell.
                if(position >= Items.Count)
                {
                    return SignCell;
                }
                return SessionItem;
            }

            public override int Count
            {
                get { return Items.Count + 1; }
            }

            public override InvoiceSession this[int position]
            {
                get { return Items[position]; }
            }

            class SessionCellHolder : Java.Lang.Object
            {
                public TextView DOS { get; set; }
                public TextView Start { get; set; }
                public TextView End { get; set; }
                public TextView Location { get; set; }
            }
        }
    }
}
