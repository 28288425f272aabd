/*
 * Lists a student's goals and lets the user rate each one's accuracy in steps of ten percent,
 * search them by description, and return the rated goals to the calling fragment. The factory
 * methods set up either a read-only list or a selectable one. Rows, the search box and the save
 * action all change the same Goal objects that _goals holds, because the adapter's arrays
 * reference those objects. Save therefore reads the accuracies back from _goals, passes the
 * nonzero ones to the ISelectableGoals caller as GoalAccuracy records, and then pops the fragment
 * through MainActivity.
 */
using System;
using System.Linq;
using Android.Widget;
using BelneLin.Helpers;
using Android.Content;
using Android.Views;
using Android.OS;
using Android.App;
using Android.Runtime;
using AndroidX.Fragment.App;
using BelneLin.BL.Models;
using GartaVio.Interfaces;
using BelneLin.Data;
using AndroidX.AppCompat.Widget;
using BelneLin.BL.Contracts;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using SearchView = AndroidX.AppCompat.Widget.SearchView;

namespace GartaVio.Screens
{
    public class GoalListFragment : AndroidX.Fragment.App.Fragment
    {
        
        /// <summary>
        /// Set only by the factory methods, before the view exists; the adapter receives this same
        /// array.
        /// </summary>
        private Goal[] _goals;
        /// <summary>
        /// Receives the selected goals on save; only the selectable factory sets it.
        /// </summary>
        private ISelectableGoals parentFrag;
        /// <summary>
        /// True only for the instance made by the read-only factory; it turns off the toolbar menu
        /// and row expansion.
        /// </summary>
        private bool _readOnly = false;

        private ListView _listView;
        private GoalListAdapter _adapter;
        private AndroidX.AppCompat.Widget.SearchView _searchView;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // In support library r8, calling initLoader for a fragment in a 
            // FragmentPagerAdapter in the fragment's onCreate may cause the same LoaderManager to be dealt
            // to multiple fragments because their mIndex is -1 (haven't been added to the activity yet). 
            // Thus, when the first fragment adds it's children with this fragment's LoaderManager, 
            // a second request for the same LoaderManager made by the sencond fragment's children 
            // will cause it to return the original fragment (which now has the exact same LoaderManager).
            //
            // To get around this, call this in onCreate to retain the fragment.
            //
            // http://stackoverflow.com/questions/14695452/loader-mloaderid-already-exists-java-lang-illegalargumentexception-error-de
            RetainInstance = true;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.fragment_goallist, container, false);

            _listView = view.FindViewById<ListView>(Resource.Id.listView);
            // If _goals was never set, the adapter's Count returns 0 and the list stays empty.
            _adapter = new GoalListAdapter(Activity, _goals);
            _listView.Adapter = _adapter;

            _listView.ItemClick += _listView_ItemClick;

            // The read-only list gets no toolbar menu, so it has neither search nor save.
            if (!_readOnly)
            {
                var toolBar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
                toolBar.InflateMenu(Resource.Menu.menu_search);
                _searchView = toolBar.FindViewById<SearchView>(Resource.Id.action_search);

                // Filtering runs on every keystroke; clearing the box gives empty text, which
                // restores the full list.
                _searchView.QueryTextChange += (s, e) =>
                {
                    _adapter.Filter(e.NewText);
                };
                _searchView.QueryTextSubmit += (s, e) =>
                {
                    _adapter.Filter(e.Query.ToString());
                };

                toolBar.MenuItemClick += (s, e) => {
                    if (e.Item.ItemId == Resource.Id.action_save)
                    {
                        // Reads from _goals rather than the adapter's filtered Items, so goals
                        // hidden by the current search are still returned. Goals with accuracy 0,
                        // for example after Clear, are left out.
                        var selectedGoals = _goals.Where(x => x.Accuracy > 0).Select(x => new GoalAccuracy() { Accuracy = x.Accuracy, GoalID = x.RecNum }).ToArray();
                        parentFrag.GoalsSelected(selectedGoals);
                        ((MainActivity)Activity).PopFragment(null);
                    }
                };
            }

            return view;
        }

        /// <summary>
        /// Tapping a row toggles whether it is expanded, and the refresh makes GetView show or hide
        /// that row's rating area.
        /// </summary>
        private void _listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (_readOnly)
                return;
            
            // Position indexes the adapter's current, possibly filtered, Items, so it matches the
            // row the user sees.
            var goal = ((GoalListAdapter)_listView.Adapter)[e.Position];
            goal.Expanded = !goal.Expanded;
            ((BaseAdapter)_listView.Adapter).NotifyDataSetChanged();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.menu_goallist, menu);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_save)
            {
                // Same selection rule as the toolbar's save handler: only goals with accuracy
                // above zero, taken from the full _goals array.
                var selectedGoals = _goals.Where(x => x.Accuracy > 0).Select(x => new GoalAccuracy() {Accuracy = x.Accuracy, GoalID = x.RecNum}).ToArray();
                parentFrag.GoalsSelected(selectedGoals);
                ((MainActivity)Activity).PopFragment(null);
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Read-only instance: no caller is stored, and item clicks and the save menu are disabled.
        /// </summary>
        public static GoalListFragment GoalListFragmentInstance(string stdID, string serviceType)
        {
            return new GoalListFragment()
            {
                _readOnly = true,
                _goals = ItemStore.Instance.GoalsManager.GetGoalsForStudent(stdID, serviceType).ToArray()
            };
        }

        /// <summary>
        /// Selectable instance: selectedGoals is passed to GetGoalsForStudent together with the
        /// student and service type, and the caller gets the result on save.
        /// </summary>
        public static GoalListFragment GoalListFragmentInstance(ISelectableGoals caller, string stdID, string serviceType, GoalAccuracy[] selectedGoals)
        {
            return new GoalListFragment()
            {
                parentFrag = caller,
                _goals = ItemStore.Instance.GoalsManager.GetGoalsForStudent(stdID, serviceType, selectedGoals).ToArray()
            };
        }

        /// <summary>
        /// Keeps the full goal array in AllItems and the currently shown subset in Items; Filter
        /// replaces Items, and Count and the indexer read from it.
        /// </summary>
        private class GoalListAdapter : BaseAdapter<Goal>
        {
            private readonly Activity _context;
            /// <summary>
            /// Converts seek bar progress to a percent accuracy, e.g. progress 7 × 10 = 70.
            /// </summary>
            private const int RatingStep = 10;

            private Goal[] Items { get; set; }
            private Goal[] AllItems { get; set; }

            public GoalListAdapter(Activity context, Goal[] goals) 
            {
                _context = context;
                Items = goals;
                AllItems = goals;
            }

            public override long GetItemId(int position)
            {
                return position;
            }
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var item = this[position];
                // Reuse view
                var view = convertView;
                // Include a ViewHolder class for efficient access to the layout's subviews
                GoalViewHolder holder;
                if (view == null)
                {
                    view = _context.LayoutInflater.Inflate(Resource.Layout.goallistviewcell, null);
                    // A freshly inflated row always starts collapsed, so the first goal bound to
                    // it has Expanded reset to false.
                    item.Expanded = false;
                    holder = new GoalViewHolder
                    {
                        Descrption = view.FindViewById<TextView>(Resource.Id.textViewDescription),
                        Accuracy = view.FindViewById<TextView>(Resource.Id.textViewAccuracy),
                        RatingBar = view.FindViewById<SeekBar>(Resource.Id.seekBar),
                        GoalRatingArea = view.FindViewById<RelativeLayout>(Resource.Id.ratingArea),
                        ClearButton = view.FindViewById<Button>(Resource.Id.btnClear),
                        CancelButton = view.FindViewById<Button>(Resource.Id.btnCancel),
                        SaveButton = view.FindViewById<Button>(Resource.Id.btnSave)
                    };
                    view.Tag = holder;

                    // These handlers are added once, when the row is inflated, and act on the
                    // goal the row shows at the time, kept in the holder.
                    holder.RatingBar.ProgressChanged += (sender, args) =>
                    {
                        // Progress 7 gives 70, then 0.7, which the "##%" format shows as "70%";
                        // progress 0 shows an empty label.
                        var tmpProgress = args.Progress * RatingStep;
                        holder.Accuracy.Text = tmpProgress > 0 ? (tmpProgress / 100f).ToString("##%") : "";
                    };

                    holder.SaveButton.Click += (sender, args) =>
                    {
                        // Writes to the goal bound to the row when Save is clicked, not the one
                        // bound when the handler was attached.
                        holder.Item.Accuracy = holder.RatingBar.Progress * RatingStep;
                        
                        holder.Item.Expanded = false;
                        this.NotifyDataSetChanged();
                    };
                    holder.CancelButton.Click += (sender, args) =>
                    {
                        holder.Item.Expanded = false;
                        this.NotifyDataSetChanged();
                    };
                    holder.ClearButton.Click += (sender, args) =>
                    {
                        // Accuracy 0 means not rated, so this goal is dropped from the selection
                        // on save.
                        holder.Item.Accuracy = 0;
                        holder.Item.Expanded = false;
                        this.NotifyDataSetChanged();
                    };
                }
                else
                {
                    holder = view.Tag as GoalViewHolder;
                }

                // Rebinding on every call keeps the handlers attached at inflation acting on the
                // goal the recycled row now shows.
                holder.Item = item;

                holder.Descrption.Text = item.Description;
                // Accuracy is an integer percent: 45 becomes 0.45 and displays as "45%".
                holder.Accuracy.Text = item.Accuracy > 0 ? (item.Accuracy / 100f).ToString("##%") : "";

                if (item.Expanded)
                {
                    // Integer division maps the stored percent back to seek bar units: 70 gives 7,
                    // and 45 gives 4, which shows as 40%.
                    holder.RatingBar.Progress = item.Accuracy > 0 ? item.Accuracy / RatingStep : 0;
                    holder.GoalRatingArea.Visibility = ViewStates.Visible;
                }
                else
                {
                    holder.GoalRatingArea.Visibility = ViewStates.Gone;
                }

                return view;
            }
            /// <summary>
            /// Null-safe, so an adapter built without goals reports 0 rows.
            /// </summary>
            public override int Count => Items?.Count() ?? 0;
            public override Goal this[int position] => Items[position];

            public void Filter(string searchText)
            {
                if (string.IsNullOrEmpty(searchText))
                {
                    Items = AllItems;
                }
                else
                {
                    // Case-insensitive substring match on the description. It always starts from
                    // AllItems, so a shorter search widens the list again.
                    Items = AllItems.Where(x => x.Description.ToLower().Contains(searchText.ToLower())).ToArray();
                }
                NotifyDataSetChanged();
            }

            /// <summary>
            /// Derives from Java.Lang.Object because View.Tag stores only Java objects.
            /// </summary>
            private class GoalViewHolder : Java.Lang.Object
            {
                public TextView Descrption { get; set; }
                public TextView Accuracy { get; set; }
                public SeekBar RatingBar { get; set; }
                public RelativeLayout GoalRatingArea { get; set; }
                public Button ClearButton { get; set; }
                public Button CancelButton { get; set; }
                public Button SaveButton { get; set; }
                public Goal Item { get; set; }
            }
        }
    }
}
