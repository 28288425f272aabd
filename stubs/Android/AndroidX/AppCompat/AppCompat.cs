// Stands in for AndroidX.AppCompat (AppCompatActivity, AlertDialog and its Builder, Toolbar, SearchView) and
// AndroidX.Core (ContextCompat, PackageInfoCompat): the same host behaviour as the framework classes they wrap.
using System;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.AppCompat.App
{
	public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity { }

	public class AlertDialog : Android.App.AlertDialog
	{
		AlertDialog(Context context) : base(context) { }

		public new class Builder : Java.Lang.Object
		{
			readonly AlertDialog dialog;
			readonly Android.App.AlertDialog.Builder b;
			public Builder(Context context) { dialog = new AlertDialog(context); b = new Android.App.AlertDialog.Builder(dialog); }
			public Builder SetTitle(string title) { b.SetTitle(title); return this; }
			public Builder SetMessage(string message) { b.SetMessage(message); return this; }
			public Builder SetCancelable(bool cancelable) { b.SetCancelable(cancelable); return this; }
			public Builder SetIcon(int iconId) { b.SetIcon(iconId); return this; }
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { b.SetPositiveButton(text, handler); return this; }
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { b.SetNegativeButton(text, handler); return this; }
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { b.SetNeutralButton(text, handler); return this; }
			/// <summary>
			/// Create and Show always return the one dialog made when the builder was constructed,
			/// where AndroidX builds a new dialog on each call.
			/// </summary>
			public AlertDialog Create() => dialog;
			public AlertDialog Show() { dialog.Show(); return dialog; }
		}
	}
}

namespace AndroidX.AppCompat.Widget
{
	public class Toolbar : ViewGroup
	{
		public Toolbar(Context context) : base(context) { }
		public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public string Title { get; set; }
		public IMenu Menu { get; } = new Android.Views.Menu();

		// The menu's items, and the action views they carry, become part of the toolbar.
		public void InflateMenu(int resId)
		{
			var m = (Android.Views.Menu)Menu;
			int before = m.Items.Count;
			new MenuInflater(Context).Inflate(resId, m);
			for (int i = before; i < m.Items.Count; i++)
				if (m.Items[i].ActionView != null) AddView(m.Items[i].ActionView);
		}

		public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
		public class MenuItemClickEventArgs : EventArgs
		{
			public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
			public bool Handled { get; set; }
			public IMenuItem Item { get; }
		}

		internal bool ClickItem(IMenuItem item)
		{
			if (MenuItemClick == null) return false;
			// A handler that sets Handled to false still counts as handled here; Mono.Android
			// returns the Handled value the handlers leave.
			MenuItemClick(this, new MenuItemClickEventArgs(true, item));
			return true;
		}

		internal override void Apply(XElement e)
		{
			base.Apply(e);
			if (Attr(e, "title") is string t) Title = AppHost.Text(t);
		}
		internal override string Describe() => Title == null ? null : TextView.Quote(Title);
	}

	public class SearchView : LinearLayout
	{
		public SearchView(Context context) : base(context) { }
		public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		internal string Query { get; private set; } = "";
		public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
		public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
		public class QueryTextChangeEventArgs : EventArgs
		{
			public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; }
			public bool Handled { get; set; }
			public string NewText { get; }
		}
		public class QueryTextSubmitEventArgs : EventArgs
		{
			public QueryTextSubmitEventArgs(bool handled, string query) { Handled = handled; Query = query; }
			public bool Handled { get; set; }
			public string Query { get; }
		}

		// Typing in the search field; the device submits with the Enter key of `type`.
		internal void SetQuery(string query, bool submit)
		{
			Query = query ?? "";
			QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(false, Query));
			if (submit) QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs(false, Query));
		}
		internal override string Describe() => TextView.Quote(Query);
	}
}

namespace AndroidX.Core.Content
{
	public static class ContextCompat
	{
		public static int GetColor(Context context, int id) => context.Resources.GetColor(id).ToArgb();
		public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
	}
}

namespace AndroidX.Core.Content.PM
{
	public static class PackageInfoCompat
	{
		public static long GetLongVersionCode(PackageInfo info) => info.LongVersionCode;
	}
}
