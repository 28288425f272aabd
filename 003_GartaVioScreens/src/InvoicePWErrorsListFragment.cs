/*
 * Lists the invoice's pending-work errors in sections, and applies the result of the last fix the
 * user started. PWErrs is a jagged array held on the InvoiceManager singleton: each inner array is
 * one section, and PWErrorToRefresh names one row as (section index, row index). Tapping a row's
 * add button stores that pair and pushes an editing fragment. When this fragment resumes with
 * RefreshPWRow set, OnResume either updates that row's remaining minutes or removes it, then
 * clears the flags. LoadData then rebuilds the sectioned adapter from PWErrs on every resume, so
 * the list matches the array as it is now.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.Fragment.App;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using GartaVio.Classes;

namespace GartaVio.Screens
{
    /// <summary>
    /// A list fragment with no fields of its own; everything it shows or changes lives on
    /// InvoiceManager.Instance.
    /// </summary>
    public class InvoicePWErrorsListFragment : ListFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // RetainInstance keeps this fragment instance across activity recreation, such as a
            // rotation, instead of building a new one.
            RetainInstance = true;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Both conditions are needed: RefreshPWRow says an editing screen reported back, and
            // PWErrorToRefresh must be set because its indexes address the row changed below.
            if (InvoiceManager.Instance.RefreshPWRow && InvoiceManager.Instance.PWErrorToRefresh != null)
            {
                // Item1 picks the section and Item2 the row inside it, as stored by the adapter's
                // click handler.
                var err = InvoiceManager.Instance.PWErrs[InvoiceManager.Instance.PWErrorToRefresh.Item1][InvoiceManager.Instance.PWErrorToRefresh.Item2];
                var refresh = true;
                // A positive UnitsDone means the editing screen recorded some amount; zero leaves
                // refresh true, so the row is removed as resolved.
                if(InvoiceManager.Instance.UnitsDone > 0)
                {
                    // Convert.ToInt32 turns a null string into 0 and throws on non-numeric text.
                    // Example: manager UnitsDone 30, err.UnitsDone "15" and err.UnitsNeeded "60"
                    // give unitsDone 45 and diff 15.
                    var unitsDone = InvoiceManager.Instance.UnitsDone + Convert.ToInt32(err.UnitsDone);
                    var diff = Convert.ToInt32(err.UnitsNeeded) - unitsDone;
                    // With units still missing the row stays; with diff 0 or below, e.g. 60 needed
                    // and 60 done, control falls through to the removal below.
                    if(diff > 0)
                    {
                        // Only the two minute-total errors get new counts and text; any other
                        // error type is written back unchanged and still kept. With the numbers
                        // above this reads "15 of total 60 minutes required-Other Activities".
                        if(err.ErrorID == InvoicePWErr.ErrorIDCode.ErrTotalMinutesRequiredOtherActivities)
                        {
                            err.UnitsDone = unitsDone.ToString();
                            err.Description = $"{diff} of total {err.UnitsNeeded} minutes required-Other Activities";
                        }
                        else if(err.ErrorID == InvoicePWErr.ErrorIDCode.ErrTotalMinutesRequiredSeitAnecdotals)
                        {
                            err.UnitsDone = unitsDone.ToString();
                            err.Description = $"{diff} SEIT Anecdotals of {err.UnitsNeeded} total";
                        }
                        // Written back to the same slot; refresh set to false skips the removal
                        // below.
                        InvoiceManager.Instance.PWErrs[InvoiceManager.Instance.PWErrorToRefresh.Item1][InvoiceManager.Instance.PWErrorToRefresh.Item2] = err;
                        refresh = false;
                    }
                }
                if(refresh)
                {
                    // Builds a new section array without the fixed row, keeping the others in
                    // order, so later rows in the section move down one index.
                    var items = InvoiceManager.Instance.PWErrs[InvoiceManager.Instance.PWErrorToRefresh.Item1]
                        .Where((source, index) => index != InvoiceManager.Instance.PWErrorToRefresh.Item2).ToArray();
                    // A section left with no rows is not kept, since LoadData takes each section's
                    // title from its first error.
                    if (items.Length > 0)
                    {
                        InvoiceManager.Instance.PWErrs[InvoiceManager.Instance.PWErrorToRefresh.Item1] = items;
                    }
                    else
                    {
                        // Drops the whole section, so later sections move up one index; LoadData
                        // recomputes the section indexes handed to the adapters.
                        InvoiceManager.Instance.PWErrs = InvoiceManager.Instance.PWErrs.Where((source, index) => index != InvoiceManager.Instance.PWErrorToRefresh.Item1).ToArray();
                    }
                }
                // Clearing the flags and UnitsDone makes this update happen once; a later resume
                // without a new edit only reloads the list.
                InvoiceManager.Instance.RefreshPWRow = false;
                InvoiceManager.Instance.PWErrorToRefresh = null;
                InvoiceManager.Instance.UnitsDone = 0;
            }
            LoadData();
        }

        /// <summary>
        /// Rebuilds the adapter from scratch on each call, giving each section its current position
        /// in PWErrs so the row adapters report indexes that match the array.
        /// </summary>
        void LoadData()
        {
            var adapter = new SeparatedListAdapter(Activity, Resource.Layout.seperator_list);
            var sectionIndex = 0;
            foreach (var errType in InvoiceManager.Instance.PWErrs)
            {
                // Section title comes from the first error; all errors in a section are taken to
                // share a ProbType. sectionIndex is the index each adapter reports back through
                // PWErrorToRefresh.
                adapter.AddSection(errType.First().ProbType, new InvoicePWErrorAdapter(Activity, errType.ToList(), sectionIndex));
                sectionIndex++;
            }
            ListAdapter = adapter;
        }

        /// <summary>
        /// Adapter for one section's rows; Index is that section's position in PWErrs and is paired
        /// with the row position when a row's add button is tapped.
        /// </summary>
        class InvoicePWErrorAdapter : BaseAdapter<InvoicePWErr>
        {
            readonly Android.App.Activity _context;
            private List<InvoicePWErr> Items { get; set; }
            private int Index;
            public InvoicePWErrorAdapter(Android.App.Activity context, List<InvoicePWErr> items, int index)
            {
                _context = context;
                Items = items;
                Index = index;
            }

            /// <summary>
            /// Error codes that open a new other-activity record when the add button is tapped; the
            /// array is only used in the IsIn membership test.
            /// </summary>
            private readonly InvoicePWErr.ErrorIDCode[] otherActivityTypes = { InvoicePWErr.ErrorIDCode.ErrMissingContinueChildCase, InvoicePWErr.ErrorIDCode.ErrMissingCoordination, InvoicePWErr.ErrorIDCode.ErrMissingTeamActivities, InvoicePWErr.ErrorIDCode.ErrMissingContinueChildCase, InvoicePWErr.ErrorIDCode.ErrMissingCoordination, InvoicePWErr.ErrorIDCode.ErrMissingTeamActivities, InvoicePWErr.ErrorIDCode.ErrTotalMinutesRequiredOtherActivities, InvoicePWErr.ErrorIDCode.ErrMissingTeamActivities };

            /// <summary>
            /// Row ids are positions, so they change when rows are removed and the list reloads.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }
      
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var item = Items[position];
                var view = convertView;

                InvoicePWCellHolder holder;

                if (view == null) // no view to re-use, create new
                {
                    view = _context.LayoutInflater.Inflate(Resource.Layout.invoice_pw_error_row, null);
                    holder = new InvoicePWCellHolder
                    {
                        SName = view.FindViewById<TextView>(Resource.Id.row_text),
                        Description = view.FindViewById<TextView>(Resource.Id.description_text),
                        AddButton = view.FindViewById<ImageButton>(Resource.Id.add_service_row)
                    };
                    view.Tag = holder;
                }
                else //re-use an existing view
                {
                    holder = view.Tag as InvoicePWCellHolder;
                }
                holder.SName.Text = item.SName;
                // Duplicate-entry errors show the needed unit count before their text: UnitsNeeded
                // "3" gives "3 unit(s) " followed by the description.
                if(item.ErrorID.IsIn(InvoicePWErr.ErrorIDCode.ErrDuplicateEntryHrs, InvoicePWErr.ErrorIDCode.ErrDuplicateEntryMin))
                {
                    holder.Description.Text = item.UnitsNeeded + " unit(s) " + item.Description;
                } else
                {
                    holder.Description.Text = item.Description;
                }
                // The add button is shown only for error types that have a branch in the click
                // handler below; every other type hides it with Gone, which also frees its space
                // in the row.
                switch(item.ErrorID)
                {
                    case InvoicePWErr.ErrorIDCode.ErrDuplicateEntryHrs:
                    case InvoicePWErr.ErrorIDCode.ErrDuplicateEntryMin:
                    case InvoicePWErr.ErrorIDCode.ErrMissingTeamActivities:
                    case InvoicePWErr.ErrorIDCode.ErrTotalMinutesRequiredSeitAnecdotals:
                    case InvoicePWErr.ErrorIDCode.ErrTotalMinutesRequiredOtherActivities:
                    case InvoicePWErr.ErrorIDCode.ErrMissingContinueChildCase:
                    case InvoicePWErr.ErrorIDCode.ErrMissingCoordination:
                    case InvoicePWErr.ErrorIDCode.ErrMissingSessionOrNote:
                    case InvoicePWErr.ErrorIDCode.ErrMissingMakeUpJustification:
                    case InvoicePWErr.ErrorIDCode.ErrMissingMakeUpJustificationExtraMiut:
                        holder.AddButton.Visibility = ViewStates.Visible;
                        break;
                    default:
                        holder.AddButton.Visibility = ViewStates.Gone;
                        break;
                }
                // The handler of the row's previous bind is kept on the holder and removed first, so
                // a recycled button runs only the handler of the error it shows now.
                holder.AddButton.Click -= holder.AddClick;
                holder.AddClick = async (sender, args) =>
                {
                    // Recorded before navigating so that OnResume, on return, knows which row to
                    // update or remove; position is the row within this section.
                    InvoiceManager.Instance.PWErrorToRefresh = new Tuple<int, int>(Index, position);
                    // Duplicate entries open the student's session list after FetchSessions loads
                    // it; the HUD covers the screen meanwhile and is dismissed on success and on
                    // failure.
                    if(item.ErrorID == InvoicePWErr.ErrorIDCode.ErrDuplicateEntryHrs || item.ErrorID == InvoicePWErr.ErrorIDCode.ErrDuplicateEntryMin) {
                        try
                        {
                            AndHUD.Shared.Show(_context);
                            await InvoiceManager.Instance.FetchSessions(item.StdID, item.ServiceType);
                            // First throws if the student list has no entry matching both StdID and
                            // ServiceType; the catch below then shows the error.
                            var student = ItemStore.Instance.GetStudents().First(x => x.StdID == item.StdID && x.ServiceType == item.ServiceType);
                            AndHUD.Shared.Dismiss(_context);
                            ((MainActivity)_context).PushFragment(SessionListFragment.NewInstance(student, null, true));
                        }
                        catch (Exception)
                        {
                            AndHUD.Shared.Dismiss(_context);
                            Toast.MakeText(_context, "Sorry something went wrong.", ToastLength.Short).Show();
                        }
                    }
                    else if (item.ErrorID.IsIn(otherActivityTypes))
                    {
                        // Branches are tested in order, so duplicate entries never reach this set
                        // test. The other-activity screen opens with a new empty record for the
                        // student matching both StdID and ServiceType.
                        var student = ItemStore.Instance.GetStudents().First(x => x.StdID == item.StdID && x.ServiceType == item.ServiceType);
                        var otherActivity = new OtherActivity();
                        var fragment = OtherActivityDetailFragment.OtherActivityDetailFragmentInstance(student, otherActivity, true);
                        ((MainActivity)_context).PushFragment(fragment);
                    }
                    else if (item.ErrorID == InvoicePWErr.ErrorIDCode.ErrMissingSessionOrNote)
                    {
                        // A missing session or note opens a new IndirectService record for the
                        // same student.
                        var student = ItemStore.Instance.GetStudents().First(x => x.StdID == item.StdID && x.ServiceType == item.ServiceType);
                        var indirectService = new IndirectService();
                        var fragment = IndirectServicesDetailFragment.IndirectServicesDetailFragmentInstance(indirectService, student, true);
                        ((MainActivity)_context).PushFragment(fragment);
                    }
                    else if (item.ErrorID == InvoicePWErr.ErrorIDCode.ErrTotalMinutesRequiredSeitAnecdotals)
                    {
                        // The SEIT anecdotal error opens a new call log with only the student's
                        // StdID filled in.
                        var student = ItemStore.Instance.GetStudents().First(x => x.StdID == item.StdID && x.ServiceType == item.ServiceType);
                        var callNote = new CallLog();
                        callNote.StdID = student.StdID;
                        var fragment = LogRecordDetailsFragment.LogRecordDetailsFragmentInstance(callNote, true);
                        ((MainActivity)_context).PushFragment(fragment);
                    }
                    else if (item.ErrorID == InvoicePWErr.ErrorIDCode.ErrMissingMakeUpJustification || item.ErrorID == InvoicePWErr.ErrorIDCode.ErrMissingMakeUpJustificationExtraMiut)
                    {
                        // Make-up justification errors pass the error item itself to the next
                        // screen instead of a student record.
                        var fragment = NonMakeupJustificationFragment.NewInstance(item);
                        ((MainActivity)_context).PushFragment(fragment);
                    }
                };
                holder.AddButton.Click += holder.AddClick;
                return view;
            }

            public override int Count
            {
                get { return Items.Count; }
            }

            public override InvoicePWErr this[int position]
            {
                get { return Items[position]; }
            }

            /// <summary>
            /// Kept in the row view's Tag, which takes a Java object, hence the Java.Lang.Object
            /// base; AddClick is kept so the previous handler can be unsubscribed on rebind.
            /// </summary>
            class InvoicePWCellHolder : Java.Lang.Object
            {
                public TextView SName { get; set; }
                public TextView Description { get; set; }
                public ImageButton AddButton { get; set; }
                public EventHandler AddClick { get; set; }
            }
        }
    }
}
