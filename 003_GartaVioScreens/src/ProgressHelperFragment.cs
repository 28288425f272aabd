/*
 * Walks the user through the templates of the shared ProgressHelper, one step per screen, and
 * hands the generated text to a text entry screen at the end. The factory stores the service type,
 * student name, return target and source fragment, and OnCreateView passes the first two to
 * ProgressHelper.Setup before showing the template at _currentStep. Prev and Next move that index
 * and call configureDisplay, which shows one of three panels by template type: an expandable list
 * for Accordion, a checkable list for Checkbox, and an accuracy slider for any other type. List
 * taps toggle each item's selected flag, and the slider writes ProgressHelper.Accuracy.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using BelneLin.BL.Models;
using BelneLin.Data;
using GartaVio.Interfaces;

using AndroidX.Fragment.App;
using BelneLin.Helpers;
using Java.Lang;
using Button = Android.Widget.Button;
using Color = Android.Graphics.Color;
using Android.Graphics;
using System.Collections.Generic;

namespace GartaVio.Screens
{
    public class ProgressHelperFragment : AndroidX.Fragment.App.Fragment
    {
        private ListView _mListView;
        private ExpandableListView _mExpandableListView;
        private LinearLayout _mAccuracyArea;
        /// <summary>
        /// _currentStep indexes _progressHelper.Templates and runs from 0 to Templates.Length - 1;
        /// the Prev and Next handlers keep it inside that range.
        /// </summary>
        private int _currentStep;
        /// <summary>
        /// Each slider notch is worth this many accuracy points, so notch 7 gives accuracy 70,
        /// shown as 70%.
        /// </summary>
        private const int RatingStep = 10;
        private string _serviceType;
        private string _studentsName;
        private ProgressHelper _progressHelper;
        private Button _mPrevButton;
        private Button _mNextButton;
        private TextView _mStepTitle;
        private TextView _mAccuracyTextView;
        private SeekBar _mRatingBar;
        private ITextEdited _srcFrag;
        /// <summary>
        /// _fragToPopTo and _srcFrag are not read here; they are forwarded unchanged to
        /// TextEntryFragment on Finish.
        /// </summary>
        private string _fragToPopTo;
        private ProgressHelperExpandbleListAdapter _expandbleListAdapter;
        private bool expandListHandlerSet;
        private bool regListHandlerSet;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = inflater.Inflate(Resource.Layout.progress_helper, container, false);

            _mListView = view.FindViewById<ListView>(Resource.Id.listView);
            _mExpandableListView = view.FindViewById<ExpandableListView>(Resource.Id.expandableListProgress);
            _mAccuracyArea = view.FindViewById<LinearLayout>(Resource.Id.accuracyLayout);

            _progressHelper = ItemStore.Instance.ProgressHelper;
            // Setup receives the student name and service type stored by
            // ProgressHelperFragmentInstance and runs before Templates is indexed.
            _progressHelper.Setup(_studentsName, _serviceType);
            // _currentStep starts at 0 on a new instance. If the view is created again for the
            // same instance, the step reached earlier is shown instead.
            var template = _progressHelper.Templates[_currentStep];
            _mPrevButton = view.FindViewById<Button>(Resource.Id.prevButton);
            _mNextButton = view.FindViewById<Button>(Resource.Id.nextButton);
            _mStepTitle = view.FindViewById<TextView>(Resource.Id.stepTitle);
            _mRatingBar = view.FindViewById<SeekBar>(Resource.Id.ratingBar);
            _mAccuracyTextView = view.FindViewById<TextView>(Resource.Id.accuracyTextView);

            _mPrevButton.Click += (sender, args) =>
            {
                // At step 0 Prev does nothing, and configureDisplay also hides the button there.
                if (_currentStep > 0)
                {
                    _currentStep--;
                    ProgressTemplate prevTemplate = _progressHelper.Templates[_currentStep];
                    configureDisplay(prevTemplate);
                }
            };

            _mNextButton.Click += (sender, args) =>
            {
                // On the last step this button reads Finish. Instead of advancing, it pushes a
                // TextEntryFragment seeded with the text from GenerateProgressOutput.
                if (_currentStep < _progressHelper.Templates.Length - 1)
                {
                    _currentStep++;
                    ProgressTemplate nextTemplate = _progressHelper.Templates[_currentStep];
                    configureDisplay(nextTemplate);
                }
                else
                {
                    var newFrag = TextEntryFragment.TextEntryFragmentInstance(_progressHelper.GenerateProgressOutput(), _srcFrag,
                      _fragToPopTo);
                    ((MainActivity) Activity).PushFragment(newFrag);
                    
                }
            };

            _mRatingBar.ProgressChanged += (sender, args) =>
                                          {
                                              // SeekBar progress is a notch count. For example,
                                              // progress 8 gives accuracy 80, which is stored on
                                              // the helper and shown as 0.8 formatted with ##%,
                                              // that is 80%.
                                              int accuracy = args.Progress*RatingStep;
                                              _progressHelper.Accuracy = accuracy;

                                              // Accuracy 0 clears the label instead of formatting
                                              // it.
                                              _mAccuracyTextView.Text = accuracy > 0 ? (accuracy / 100f).ToString("##%") : "";
                                          };

            // This first adapter has no items. ChildClick only fires while an Accordion template
            // is shown, and by then configureDisplay has replaced the field with an adapter built
            // from that template's items.
            _expandbleListAdapter = new ProgressHelperExpandbleListAdapter(Activity);
            // configure first screen
            configureDisplay(template);

            _mExpandableListView.ChildClick += (sender, args) =>
                                               {
                                                   // GetItem indexes the group's nested items array.
                                                   // Toggling selected and then notifying makes
                                                   // GetChildView redraw the checkmark from the flag.
                                                   var item = _expandbleListAdapter.GetItem(args.GroupPosition, args.ChildPosition);
                                                   item.selected = !item.selected;
                                                   _expandbleListAdapter.NotifyDataSetChanged();
                                               };

            _mListView.ItemClick += (sender, args) =>
                                   {
                                       // The adapter is read from the list on each click, because
                                       // configureDisplay sets a new one for every Checkbox step.
                                       var item = ((ProgressHelperListAdapter) _mListView.Adapter)[args.Position];
                                       item.selected = !item.selected;
                                       ((ProgressHelperListAdapter) _mListView.Adapter).NotifyDataSetChanged();
                                   };

            return view;
        }

        /// <summary>
        /// configures the display for the given template
        /// </summary>
        /// <param name="template"></param>
        private void configureDisplay(ProgressTemplate template)
        {
            // Prev is made Invisible rather than Gone at step 0, so it keeps its space in the
            // layout.
            _mPrevButton.Visibility = _currentStep == 0 ? ViewStates.Invisible : ViewStates.Visible;
            // Next reads Finish on the last template, which matches the branch in its click
            // handler.
            _mNextButton.Text = _currentStep == _progressHelper.Templates.Length - 1
                ? "Finish"
                : "Next";
            _mStepTitle.Text = template.title;

            // The template type selects exactly one of three panels: Accordion and Checkbox show
            // lists, and any other value shows the accuracy area.
            if(template.type == "Accordion")
            {
                _mExpandableListView.Visibility = ViewStates.Visible;
                _mListView.Visibility = ViewStates.Gone;
                // The old adapter is detached before a new one built from this template's items is
                // set. The new one is also kept in _expandbleListAdapter for the ChildClick
                // handler.
                _mExpandableListView.SetAdapter((IExpandableListAdapter)null);
                _expandbleListAdapter = new ProgressHelperExpandbleListAdapter(Activity, template.items);

                _mExpandableListView.SetAdapter(_expandbleListAdapter);
                _mAccuracyArea.Visibility = ViewStates.Gone;
            }
            else if (template.type == "Checkbox")
            {
                _mExpandableListView.Visibility = ViewStates.Gone;
                _mAccuracyArea.Visibility = ViewStates.Gone;
                // Each Checkbox step gets a new adapter over its own items once the previous
                // adapter is cleared.
                _mListView.Adapter = null;
                _mListView.Adapter = new ProgressHelperListAdapter(Activity, template.items);

                _mListView.Visibility = ViewStates.Visible;
            }
            else
            {
                _mListView.Visibility = ViewStates.Gone;
                _mExpandableListView.Visibility = ViewStates.Gone;
                _mAccuracyArea.Visibility = ViewStates.Visible;

                // The slider is set back from the stored accuracy, so accuracy 60 becomes progress
                // 6 and a return to this step shows the value chosen before.
                _mRatingBar.Progress = _progressHelper.Accuracy > 0 ? _progressHelper.Accuracy / RatingStep : 0;
                _mAccuracyTextView.Text =
                    (_progressHelper.Accuracy / 100f).ToString(
                        "##%");
            }
        }

        /// <summary>
        /// Sets the private fields through an object initializer. OnCreateView passes _studentsName
        /// and _serviceType to Setup, and Finish forwards the other two.
        /// </summary>
        public static ProgressHelperFragment ProgressHelperFragmentInstance(string serviceType, string studentsName, string fragToPopTo, ITextEdited srcFrag)
        {
            return new ProgressHelperFragment
                   {
                       _serviceType = serviceType,
                       _studentsName = studentsName,
                       _fragToPopTo = fragToPopTo,
                       _srcFrag = srcFrag
                   };
        }

        /// <summary>
        /// Flat list adapter for Checkbox steps, with one checkable row per element of Items and
        /// positions used as ids.
        /// </summary>
        private class ProgressHelperListAdapter : BaseAdapter<ProgressTemplateItem>
        {
            private readonly Activity _context;

            public ProgressTemplateItem[] Items { get; set; }

            public ProgressHelperListAdapter(Activity context, ProgressTemplateItem[] items)
            {
                _context = context;
                Items = items;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Rows reuse convertView when it is given and otherwise inflate the platform
            /// multiple-choice row, whose root is a CheckedTextView, as the cast requires. Checked
            /// mirrors the item's selected flag.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var item = Items[position];

                View view = convertView ??
                    _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItemMultipleChoice, null);

                var checkView = (CheckedTextView) view;
                checkView.Text = item.displayText;
                checkView.Checked = item.selected;

                return view;
            }

            public override int Count => Items.Length;

            public override ProgressTemplateItem this[int position] => Items[position];
        }

        /// <summary>
        /// Two-level adapter for Accordion steps. Each element of Items is a group whose nested
        /// items array holds its checkable children.
        /// </summary>
        private class ProgressHelperExpandbleListAdapter : BaseExpandableListAdapter
        {
            private readonly Activity _context;
            public ProgressTemplateItem[] Items { get; set; }

            public ProgressHelperExpandbleListAdapter(Activity context, ProgressTemplateItem[] items)
            {
                _context = context;
                Items = items;
            }

            public ProgressHelperExpandbleListAdapter(Activity context)
            {
                _context = context;
            }

            public void UpdateItems(IEnumerable<ProgressTemplateItem> items)
            {
            }

            /// <summary>
            /// The fragment's ChildClick handler calls this to reach the clicked child item by
            /// group and child index.
            /// </summary>
            public ProgressTemplateItem GetItem(int groupPosition, int childPosition)
            {
                return Items[groupPosition].items[childPosition];
            }

            public override Object GetChild(int groupPosition, int childPosition)
            {
                return null;
            }

            public override long GetChildId(int groupPosition, int childPosition)
            {
                return childPosition;
            }

            /// <summary>
            /// The child count is the length of the group's nested items array, so every group
            /// needs a non-null array there.
            /// </summary>
            public override int GetChildrenCount(int groupPosition)
            {
                return Items[groupPosition].items.Length;
            }

            public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
            {
                var item = Items[groupPosition].items[childPosition];

                View view = convertView ??
                    _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItemMultipleChoice, null);

                var checkView = (CheckedTextView)view;
                checkView.Text = item.displayText;
                checkView.Checked = item.selected;

                return view;
            }

            public override Object GetGroup(int groupPosition)
            {
                return null;
            }

            public override long GetGroupId(int groupPosition)
            {
                return groupPosition;
            }

            /// <summary>
            /// The group header shows the group item's displayText; the cast requires the root view
            /// of expandable_list_group to be a TextView.
            /// </summary>
            public override View GetGroupView(int groupPosition, bool isExpanded, View convertView,
                ViewGroup parent)
            {
                View view = convertView ??
                    _context.LayoutInflater.Inflate(Resource.Layout.expandable_list_group, null);


                var item = Items[groupPosition];
                ((TextView)view).Text = item.displayText;

                return view;
            }

            /// <summary>
            /// Children must report themselves selectable for the list to dispatch ChildClick,
            /// which the fragment uses to toggle selections.
            /// </summary>
            public override bool IsChildSelectable(int groupPosition, int childPosition)
            {
                return true;
            }

            public override int GroupCount => Items.Length;
            public override bool HasStableIds => true;
        }
    }
}
