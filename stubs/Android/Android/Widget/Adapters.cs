// Stands in for Mono.Android's adapters and adapter views (BaseAdapter, BaseAdapter<T>, ArrayAdapter,
// BaseExpandableListAdapter, AdapterView, ListView, Spinner, ExpandableListView): rows come from the app's own
// GetView / GetChildView on the host's layout pass, as a phone's layout would ask for them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public interface IAdapter : IJavaObject
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
		int GetItemViewType(int position);
	}
	public interface IListAdapter : IAdapter { bool IsEnabled(int position); }
	public interface ISpinnerAdapter : IAdapter { View GetDropDownView(int position, View convertView, ViewGroup parent); }

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		internal event Action Changed;
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
		public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
		public virtual int ViewTypeCount => 1;
		public virtual int GetItemViewType(int position) => 0;
		public virtual bool IsEnabled(int position) => true;
		public virtual bool AreAllItemsEnabled() => true;
		public virtual bool HasStableIds => false;
		public virtual void NotifyDataSetChanged() => Changed?.Invoke();
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
		public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.FromValue(this[position]);
	}

	public class ArrayAdapter : BaseAdapter
	{
		readonly Context context;
		readonly int resource;
		readonly int dropDownResource;
		internal readonly List<object> Items;

		public ArrayAdapter(Context context, int resource, IList objects) : this(context, resource, objects.Cast<object>()) { }
		internal ArrayAdapter(Context context, int resource, IEnumerable<object> objects)
		{
			this.context = context; this.resource = resource; dropDownResource = resource;
			Items = objects.ToList();
		}

		public override int Count => Items.Count;
		public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.FromValue(Items[position]);
		public override long GetItemId(int position) => position;
		public void Clear() { Items.Clear(); NotifyDataSetChanged(); }

		public override View GetView(int position, View convertView, ViewGroup parent) => Row(resource, position, convertView, parent);
		public override View GetDropDownView(int position, View convertView, ViewGroup parent) => Row(dropDownResource, position, convertView, parent);

		// The row layout's root TextView, or its android:id/text1, shows the item's text.
		View Row(int res, int position, View convertView, ViewGroup parent)
		{
			var view = convertView ?? LayoutInflater.From(context).Inflate(res, parent, false);
			var text = view as TextView ?? view.FindViewById<TextView>(global::Android.Resource.Id.Text1)
				?? throw new InvalidOperationException("ArrayAdapter requires the resource ID to be a TextView");
			text.Text = Items[position]?.ToString();
			return view;
		}
	}

	public class ArrayAdapter<T> : ArrayAdapter
	{
		public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, objects.Cast<object>()) { }
		public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, objects.Cast<object>()) { }
		public new T GetItem(int position) => (T)Items[position];
		public void Add(T item) { Items.Add(item); NotifyDataSetChanged(); }
	}

	public interface IExpandableListAdapter : IJavaObject
	{
		int GroupCount { get; }
		int GetChildrenCount(int groupPosition);
		View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
		bool IsChildSelectable(int groupPosition, int childPosition);
	}

	public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
	{
		internal event Action Changed;
		public abstract int GroupCount { get; }
		public abstract int GetChildrenCount(int groupPosition);
		public abstract Java.Lang.Object GetGroup(int groupPosition);
		public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
		public abstract long GetGroupId(int groupPosition);
		public abstract long GetChildId(int groupPosition, int childPosition);
		public abstract bool HasStableIds { get; }
		public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
		public abstract bool IsChildSelectable(int groupPosition, int childPosition);
		public virtual void NotifyDataSetChanged() => Changed?.Invoke();
	}

	// A view whose rows come from an adapter. Rows are made on the layout pass (Refresh) and kept as children.
	public abstract class AdapterView : ViewGroup
	{
		protected AdapterView(Context context) : base(context) { }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public event EventHandler<ItemClickEventArgs> ItemClick;
		public event EventHandler<ItemSelectedEventArgs> ItemSelected;

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
		}
		public class ItemSelectedEventArgs : ItemClickEventArgs
		{
			public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
		}

		public interface IOnItemSelectedListener : IJavaObject
		{
			void OnItemSelected(AdapterView parent, View view, int position, long id);
			void OnNothingSelected(AdapterView parent);
		}

		internal abstract IAdapter RawAdapter { get; }
		public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);

		protected void AdapterChanged()
		{
			if (RawAdapter is BaseAdapter b) { b.Changed -= DataChanged; b.Changed += DataChanged; }
			newAdapter = true;
			AppHost.RequestLayout();
		}
		void DataChanged() { dataChanged = true; AppHost.RequestLayout(); }

		internal List<View> Rows = new List<View>();
		bool newAdapter = true, dataChanged;

		// The layout pass: as on a phone, rows come through the adapter's GetView only after setAdapter or
		// NotifyDataSetChanged (else the rows shown stay); a data change reuses the old row of the same view type,
		// a new adapter starts with none (setAdapter clears the recycler).
		internal virtual void Refresh()
		{
			var a = RawAdapter;
			if (!newAdapter && !dataChanged && a is BaseAdapter) return;
			var old = newAdapter ? new List<View>() : Rows;
			newAdapter = dataChanged = false;
			Rows = new List<View>();
			if (a == null) return;
			// A row is made for every item, however many there are, whereas Android's ListView
			// only creates rows that fit on screen.
			for (int i = 0; i < a.Count; i++)
			{
				// Only the old row at the same position is offered back, and only when its view
				// type matches, whereas Android's recycler can hand over any scrapped row of that
				// type.
				var convert = i < old.Count && (old[i].RowType == a.GetItemViewType(i)) ? old[i] : null;
				var v = a.GetView(i, convert, this);
				v.RowType = a.GetItemViewType(i);
				v.ParentGroup = this;
				Rows.Add(v);
			}
		}

		internal bool RowEnabled(int position) => !(RawAdapter is IListAdapter l) || l.IsEnabled(position);

		public virtual bool PerformItemClick(View view, int position, long id)
		{
			if (ItemClick == null) return false;
			ItemClick(this, new ItemClickEventArgs(this, view, position, id));
			return true;
		}


		internal void FireSelected(int position)
		{
			if (position < 0) return;
			var v = position < Rows.Count ? Rows[position] : null;
			var id = RawAdapter.GetItemId(position);
			ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, v, position, id));
		}

		public override View FindViewById(int id)
		{
			if (Id == id) return this;
			foreach (var r in Rows) if (r.FindViewById(id) is View v) return v;
			return null;
		}
	}

	public class ListView : AdapterView
	{
		IListAdapter adapter;
		public ListView(Context context) : base(context) { }
		public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public IListAdapter Adapter { get => adapter; set { adapter = value; AdapterChanged(); } }
		internal override IAdapter RawAdapter => adapter;
	}

	public class Spinner : AdapterView
	{
		ISpinnerAdapter adapter;
		int selected = -1, fired = -1;
		public Spinner(Context context) : base(context) { }
		public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ISpinnerAdapter Adapter
		{
			get => adapter;
			set { adapter = value; selected = value != null && value.Count > 0 ? 0 : -1; fired = -1; AdapterChanged(); }
		}
		internal override IAdapter RawAdapter => adapter;
		public int SelectedItemPosition => selected;
		public Java.Lang.Object SelectedItem => selected >= 0 && adapter != null && selected < adapter.Count ? adapter.GetItem(selected) : null;
		public void SetSelection(int position) { selected = position; AppHost.RequestLayout(); }
		public void SetSelection(int position, bool animate) => SetSelection(position);

		// The rows are the drop-down list; a change of selection is reported on the layout pass.
		internal override void Refresh()
		{
			var a = adapter;
			var old = Rows;
			Rows = new List<View>();
			if (a == null) return;
			if (selected >= a.Count) selected = a.Count - 1;
			if (selected < 0 && a.Count > 0) selected = 0;
			for (int i = 0; i < a.Count; i++)
			{
				// Every pass builds a drop-down row for each item, offering the old row at that
				// index whatever its view type, and GetView is never asked for the shown
				// selection, whereas Android builds drop-down rows only when the popup opens.
				var v = a.GetDropDownView(i, i < old.Count ? old[i] : null, this);
				v.ParentGroup = this;
				Rows.Add(v);
			}
			if (selected != fired) { fired = selected; FireSelected(selected); }
		}
	}

	public class ExpandableListView : ListView
	{
		IExpandableListAdapter adapter;
		readonly HashSet<int> expanded = new HashSet<int>();
		public ExpandableListView(Context context) : base(context) { }
		public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public void SetAdapter(IExpandableListAdapter a)
		{
			adapter = a;
			if (a is BaseExpandableListAdapter b) { b.Changed -= AppHost.RequestLayout; b.Changed += AppHost.RequestLayout; }
			AppHost.RequestLayout();
		}
		internal IExpandableListAdapter ExpandableAdapter => adapter;
		/// <summary>
		/// With no plain adapter, GetItemAtPosition gives null here, whereas Android returns the
		/// group or child at that position.
		/// </summary>
		internal override IAdapter RawAdapter => null;

		public event EventHandler<ChildClickEventArgs> ChildClick;
		public class ChildClickEventArgs : EventArgs
		{
			public ChildClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id)
			{ Handled = handled; Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; ChildPosition = childPosition; Id = id; }
			public bool Handled { get; set; }
			public ExpandableListView Parent { get; } public View ClickedView { get; }
			public int GroupPosition { get; } public int ChildPosition { get; } public long Id { get; }
		}

		// Flat rows: each group, then its children when the group is expanded.
		internal readonly List<(int group, int child)> Flat = new List<(int, int)>();

		internal override void Refresh()
		{
			Rows = new List<View>();
			Flat.Clear();
			if (adapter == null) return;
			for (int g = 0; g < adapter.GroupCount; g++)
			{
				// Group and child rows are made with no convert view on every pass, whereas
				// Android recycles them.
				var gv = adapter.GetGroupView(g, expanded.Contains(g), null, this);
				gv.ParentGroup = this; Rows.Add(gv); Flat.Add((g, -1));
				if (!expanded.Contains(g)) continue;
				int n = adapter.GetChildrenCount(g);
				for (int c = 0; c < n; c++)
				{
					var cv = adapter.GetChildView(g, c, c == n - 1, null, this);
					cv.ParentGroup = this; Rows.Add(cv); Flat.Add((g, c));
				}
			}
		}

		// A touch on a group row expands or collapses it; on a child row it fires ChildClick.
		public override bool PerformItemClick(View view, int position, long id)
		{
			var (g, c) = Flat[position];
			if (c < 0)
			{
				// A group touch toggles expansion directly, whereas Android first offers it to a
				// group click listener and raises expand and collapse events.
				if (!expanded.Remove(g)) expanded.Add(g);
				AppHost.RequestLayout();
				return true;
			}
			if (!adapter.IsChildSelectable(g, c)) return false;
			// Handled starts true, so with no ChildClick handler this still returns true, whereas
			// Android returns false when no child click listener is set.
			var e = new ChildClickEventArgs(true, this, view, g, c, id);
			ChildClick?.Invoke(this, e);
			return e.Handled;
		}
	}
}
