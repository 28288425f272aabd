// Stands in for Android.Views.View, ViewGroup, ViewStates, ViewTreeObserver, IViewParent and MotionEvent of
// Mono.Android: a view is an object with its state and events; the device fires the events as a touch would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	public interface IViewParent : IJavaObject { }

	public class ViewTreeObserver : Java.Lang.Object
	{
		public event EventHandler GlobalLayout;
		internal void DispatchGlobalLayout() => GlobalLayout?.Invoke(this, EventArgs.Empty);
	}

	public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

	public sealed class MotionEvent : Java.Lang.Object
	{
		public MotionEvent(MotionEventActions action, float x, float y) { Action = action; X = x; Y = y; }
		public MotionEventActions Action { get; }
		readonly float X, Y;
		public float GetX() => X;
		public float GetY() => Y;
	}

	public partial class View : Java.Lang.Object
	{
		ViewTreeObserver observer;
		internal ViewGroup ParentGroup;
		int width, height;
		internal int RowType = -1;

		public View(Context context) { Context = context; }
		public View(Context context, IAttributeSet attrs) : this(context) { }
		public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
		protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Context Context { get; internal set; }
		public virtual int Id { get; set; } = -1;
		public ViewStates Visibility { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public float Alpha { get; set; } = 1f;
		public Java.Lang.Object Tag { get; set; }
		internal Color? BackgroundColor { get; private set; }
		public IViewParent Parent => ParentGroup;
		public int Width => width;
		public int Height => height;
		public ViewTreeObserver ViewTreeObserver => ParentGroup != null ? ParentGroup.ViewTreeObserver : observer ??= new ViewTreeObserver();

		public event EventHandler Click;

		public virtual void SetBackgroundColor(Color color) { BackgroundColor = color; }

		internal virtual bool PerformClick()
		{
			if (Click == null) return false;
			Click(this, EventArgs.Empty);
			return true;
		}



		public virtual View FindViewById(int id) => Id == id ? this : null;
		public T FindViewById<T>(int resource) where T : View => (T)FindViewById(resource);

		/// <summary>
		/// Does nothing in this stub, so OnDraw is never reached through it, whereas on Android it
		/// schedules a redraw that calls onDraw.
		/// </summary>
		public void Invalidate() { }
		public virtual bool OnTouchEvent(MotionEvent e) => false;
		/// <summary>
		/// Goes straight to OnTouchEvent here, whereas Android first offers the event to a touch
		/// listener, and a ViewGroup routes it down to its children.
		/// </summary>
		internal bool DispatchTouchEvent(MotionEvent e) => OnTouchEvent(e);
		protected virtual void OnDraw(Canvas canvas) { }
		protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }

		// The host's layout pass: a shown view gets a size once.
		internal virtual void Layout(int w, int h)
		{
			if (width == w && height == h) return;
			int ow = width, oh = height;
			width = w; height = h;
			OnSizeChanged(w, h, ow, oh);
		}

		internal bool Shown
		{
			get
			{
				for (View v = this; v != null; v = v.ParentGroup)
					if (v.Visibility != ViewStates.Visible) return false;
				return true;
			}
		}

		// The attributes every view reads from its layout element.
		internal virtual void Apply(XElement e)
		{
			var id = Attr(e, "id");
			if (id != null) Id = AppHost.IdOf(id);
			switch (Attr(e, "visibility")) { case "gone": Visibility = ViewStates.Gone; break; case "invisible": Visibility = ViewStates.Invisible; break; }
			if (Attr(e, "enabled") == "false") Enabled = false;
			if (Attr(e, "alpha") is string a) Alpha = float.Parse(a, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static string Attr(XElement e, string name) => (string)e.Attribute(AppHost.Android + name);

		// What the screen print shows of this view after its id and type.
		internal virtual string Describe() => null;
	}

	public partial class ViewGroup : View, IViewParent
	{
		internal readonly List<View> Children = new List<View>();
		public ViewGroup(Context context) : base(context) { }
		public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public int ChildCount => Children.Count;
		public View GetChildAt(int index) => index >= 0 && index < Children.Count ? Children[index] : null;
		internal virtual void AddView(View child)
		{
			if (child.ParentGroup != null) throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
			child.ParentGroup = this;
			Children.Add(child);
		}
		internal void RemoveView(View child) { if (Children.Remove(child)) child.ParentGroup = null; }

		public override View FindViewById(int id)
		{
			if (Id == id) return this;
			foreach (var c in Children)
				if (c.FindViewById(id) is View v) return v;
			return null;
		}

		internal override void Layout(int w, int h)
		{
			base.Layout(w, h);
			// Each child gets the full width and an equal slice of the height, with no measuring
			// or layout params; for example, 3 children in a height of 300 get 100 each.
			foreach (var c in Children) c.Layout(w, Math.Max(1, h / Math.Max(1, Children.Count)));
		}
	}
}
