// Stands in for Google.Android.Material (TabLayout with its tabs and TabItem, FloatingActionButton): tabs are state
// with a selection event; the device selects a tab with `pick`.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Host;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.Tabs
{
	public class TabItem : View
	{
		public TabItem(Context context, IAttributeSet attrs) : base(context, attrs) { }
		internal string Text;
		internal override void Apply(XElement e) { base.Apply(e); Text = AppHost.Text(Attr(e, "text")); }
	}

	public class TabLayout : FrameLayout
	{
		readonly List<Tab> tabs = new List<Tab>();
		public TabLayout(Context context) : base(context) { }
		public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public int SelectedTabPosition { get; private set; } = -1;
		public Tab NewTab() => new Tab(this);
		public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;
		public void AddTab(Tab tab)
		{
			tab.Position = tabs.Count;
			tabs.Add(tab);
			if (SelectedTabPosition < 0) Select(tab);
		}

		// Static <TabItem> children become tabs.
		internal override void AddView(View child)
		{
			// Only the item's text is carried over; Material's TabLayout also takes its icon,
			// custom layout and content description.
			if (child is TabItem t) AddTab(NewTab().SetText(t.Text));
			else base.AddView(child);
		}

		internal void Select(Tab tab)
		{
			if (SelectedTabPosition == tab.Position) return;
			SelectedTabPosition = tab.Position;
			TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
		}

		public event EventHandler<TabSelectedEventArgs> TabSelected;
		public class TabSelectedEventArgs : EventArgs { public TabSelectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }

		internal IEnumerable<Tab> Tabs => tabs;
		internal override string Describe() => string.Join(" ", tabs.Select(t => (t.Position == SelectedTabPosition ? "[" : "") + t.Text + (t.Position == SelectedTabPosition ? "]" : "")));

		public class Tab : Java.Lang.Object
		{
			readonly TabLayout parent;
			internal Tab(TabLayout p) { parent = p; }
			public string Text { get; private set; }
			public int Position { get; internal set; } = -1;
			public Tab SetText(string text) { Text = text; return this; }
			public void Select() => parent.Select(this);
		}
	}
}

namespace Google.Android.Material.FloatingActionButton
{
	public class FloatingActionButton : ImageButton
	{
		public FloatingActionButton(Context context) : base(context) { }
		public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}
}
