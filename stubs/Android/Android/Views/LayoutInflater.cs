// Stands in for Android.Views.LayoutInflater, MenuInflater, IMenu and IMenuItem of Mono.Android, and for
// Android.Util.IAttributeSet: layouts and menus are read from the app's Resources XML at run time; views are made
// by element name (framework, androidx and material names, or the app's own class names).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Runtime;
using Android.Util;

namespace Android.Util
{
	public interface IAttributeSet : IJavaObject
	{
		string GetAttributeValue(string namespaceUri, string name);
	}

	// The attributes of one layout element.
	sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
	{
		readonly XElement element;
		public XmlAttributeSet(XElement e) { element = e; }
		public string GetAttributeValue(string namespaceUri, string name) => (string)element.Attribute(XName.Get(name, namespaceUri ?? ""));
	}
}

namespace Android.Views
{
	public class LayoutInflater : Java.Lang.Object
	{
		static readonly ConcurrentDictionary<string, Type> types = new ConcurrentDictionary<string, Type>();
		readonly Context context;
		internal LayoutInflater(Context context) { this.context = context; }
		public static LayoutInflater From(Context context) => new LayoutInflater(context);

		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var xml = AppHost.Xml(resource, "layout");
			if (xml.Name.LocalName == "merge")
			{
				if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				// The root's FinishInflate runs again after the merged children are added, whereas
				// Android does not call onFinishInflate on a merge root.
				AddChildren(root, xml);
				return root;
			}
			var view = Create(xml);
			// A root passed with attachToRoot false plays no part here, whereas Android uses it to
			// build the returned view's layout params.
			if (root != null && attachToRoot) { root.AddView(view); return root; }
			return view;
		}

		View Create(XElement e)
		{
			var name = e.Name.LocalName;
			if (name == "include")
			{
				var layout = (string)e.Attribute("layout");
				var v = Inflate(AppHost.IdOf(layout), null, false);
				// Only the include's id overrides the included root here, whereas Android also
				// applies the include's visibility and layout_ attributes.
				if (View.Attr(e, "id") != null) v.Id = AppHost.IdOf(View.Attr(e, "id"));
				return v;
			}
			if (name == "view") name = (string)e.Attribute("class");
			var type = TypeOf(name);
			View view;
			var attrs = new XmlAttributeSet(e);
			var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
			if (ctor != null) view = (View)ctor.Invoke(new object[] { context, attrs });
			else view = (View)Activator.CreateInstance(type, context);
			view.Context ??= context;
			view.Apply(e);
			if (view is ViewGroup g) AddChildren(g, e);
			return view;
		}

		void AddChildren(ViewGroup g, XElement e)
		{
			foreach (var c in e.Elements())
			{
				if (c.Name.LocalName == "requestFocus") continue;
				// A nested merge is flattened into the group here, whereas Android throws because
				// merge must be the root element.
				if (c.Name.LocalName == "merge") { AddChildren(g, c); continue; }
				g.AddView(Create(c));
			}
			g.FinishInflate();
		}

		internal static Type TypeOf(string name) => types.GetOrAdd(name, n =>
		{
			var assemblies = AppDomain.CurrentDomain.GetAssemblies();
			if (!n.Contains('.'))
			{
				foreach (var ns in new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." })
					if (typeof(View).Assembly.GetType(ns + n) is Type t) return t;
				throw new InflateException("Binary XML file: Error inflating class " + n);
			}
			var views = assemblies.SelectMany(SafeTypes).Where(t => typeof(View).IsAssignableFrom(t)).ToList();
			var java = n.Replace('.', '/');
			return views.FirstOrDefault(t => t.FullName == n)
				?? views.FirstOrDefault(t => t.GetCustomAttributes(false).Any(a => a.GetType().Name == "RegisterAttribute" && (a.GetType().GetProperty("Name")?.GetValue(a) as string) == java))
				?? views.FirstOrDefault(t => string.Equals(t.FullName, n, StringComparison.OrdinalIgnoreCase))
				?? views.FirstOrDefault(t => n.StartsWith("com.") && string.Equals(t.FullName, n.Substring(4), StringComparison.OrdinalIgnoreCase))
				?? throw new InflateException("Binary XML file: Error inflating class " + n);
		});

		static IEnumerable<Type> SafeTypes(Assembly a)
		{
			try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
		}
	}

	public class InflateException : Exception { public InflateException(string message) : base(message) { } }

	public interface IMenu : IJavaObject
	{
		IMenuItem FindItem(int id);
		int Size();
		IMenuItem GetItem(int index);
	}

	public interface IMenuItem : IJavaObject
	{
		int ItemId { get; }
		View ActionView { get; }
		IMenuItem SetIcon(int iconRes);
		IMenuItem SetIcon(Drawable icon);
		IMenuItem SetTitle(string title);
		IMenuItem SetVisible(bool visible);
	}

	sealed class Menu : Java.Lang.Object, IMenu
	{
		internal readonly List<MenuItem> Items = new List<MenuItem>();
		public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
		public int Size() => Items.Count;
		public IMenuItem GetItem(int index) => Items[index];
	}

	sealed class MenuItem : Java.Lang.Object, IMenuItem
	{
		public int ItemId { get; internal set; }
		public View ActionView { get; internal set; }
		public string TitleText { get; private set; }
		public bool IsVisible { get; private set; } = true;
		public Drawable Icon { get; private set; }
		public IMenuItem SetIcon(int iconRes) { Icon = AppHost.Drawable(iconRes); return this; }
		public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
		public IMenuItem SetTitle(string title) { TitleText = title; return this; }
		public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
	}

	public class MenuInflater : Java.Lang.Object
	{
		readonly Context context;
		internal MenuInflater(Context context) { this.context = context; }
		static readonly XNamespace App = "http://schemas.android.com/apk/res-auto";

		public void Inflate(int menuRes, IMenu menu) => Read(AppHost.Xml(menuRes, "menu"), (Menu)menu);

		void Read(XElement e, Menu menu)
		{
			foreach (var c in e.Elements())
			{
				if (c.Name.LocalName == "group") { Read(c, menu); continue; }
				if (c.Name.LocalName != "item") continue;
				var item = new MenuItem();
				if (View.Attr(c, "id") is string id) item.ItemId = AppHost.IdOf(id);
				item.SetTitle(AppHost.Text(View.Attr(c, "title")));
				if (View.Attr(c, "visible") == "false") item.SetVisible(false);
				// Icons that name framework drawables are dropped here, so such items keep no
				// icon, whereas Android would load them.
				if (View.Attr(c, "icon") is string icon && !icon.StartsWith("@android:")) item.SetIcon(AppHost.IdOf(icon));
				var actionClass = (string)c.Attribute(App + "actionViewClass") ?? View.Attr(c, "actionViewClass");
				if (actionClass != null)
				{
					var v = (View)Activator.CreateInstance(LayoutInflater.TypeOf(actionClass), context);
					v.Id = item.ItemId;
					item.ActionView = v;
				}
				menu.Items.Add(item);
			}
		}
	}
}
