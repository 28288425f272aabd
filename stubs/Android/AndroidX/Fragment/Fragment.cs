// Stands in for AndroidX.Fragment.App (Fragment, ListFragment, DialogFragment, FragmentActivity, FragmentManager,
// FragmentTransaction): fragments run their real lifecycle under their activity; transactions put their views in
// the container, keep a back stack and undo on pop.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace AndroidX.Fragment.App
{
	public class FragmentActivity : Android.App.Activity
	{
		public FragmentManager SupportFragmentManager => Fragments;
	}

	public partial class Fragment : Java.Lang.Object
	{
		internal enum State { None, Created, ViewCreated, Started, Resumed }
		internal State state;
		internal int ContainerId;
		internal FragmentManager Manager;
		bool created;

		public Fragment() { }

		public FragmentActivity Activity => Manager?.Host as FragmentActivity;
		public Context Context => Manager?.Host;
		public Bundle Arguments { get; set; }
		public View View { get; private set; }
		public string Tag { get; internal set; }
		public bool RetainInstance { get; set; }
		internal bool IsAdded => Manager != null && Manager.Active.Contains(this);
		public FragmentManager FragmentManager => Manager;
		public Android.Content.Res.Resources Resources => Android.Content.Res.Resources.Instance;
		public string GetString(int resId) => Resources.GetString(resId);

		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		internal virtual void OnViewCreated(View view) { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
		public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

		public void StartActivity(Intent intent) => AppHost.StartActivity(intent, Activity, -1, null);
		public void StartActivityForResult(Intent intent, int requestCode) => AppHost.StartActivity(intent, Activity, requestCode, this);

		// One step of the lifecycle at a time, up or down, as the fragment manager moves it.
		internal void MoveTo(State target)
		{
			while (state < target)
			{
				switch (state)
				{
					case State.None:
						state = State.Created;
						// OnCreate always gets a null bundle here; AndroidX passes the saved state
						// when it restores a fragment.
						if (!created) { created = true; OnCreate(null); }
						break;
					case State.Created:
						state = State.ViewCreated;
						CreateView();
						break;
					case State.ViewCreated: state = State.Started; StartDialog(); break;
					case State.Started: state = State.Resumed; OnResume(); AppHost.RequestLayout(); break;
				}
			}
			while (state > target)
			{
				switch (state)
				{
					case State.Resumed: state = State.Started; OnPause(); break;
					case State.Started: state = State.ViewCreated; break;
					case State.ViewCreated:
						state = State.Created;
						DestroyView();
						break;
					case State.Created:
						state = State.None;
						if (!RetainInstance) created = false;
						break;
				}
			}
		}

		internal virtual void CreateView()
		{
			var container = ContainerId == 0 ? null : Manager.Host.FindViewById(ContainerId) as ViewGroup
				?? throw new ArgumentException("No view found for id 0x" + ContainerId.ToString("x") + " (" + AppHost.IdName(ContainerId) + ") for fragment " + GetType().Name);
			View = OnCreateView(Activity.LayoutInflater, container, null);
			if (View != null)
			{
				container?.AddView(View);
				OnViewCreated(View);
			}
		}

		internal virtual void StartDialog() { }

		internal virtual void DestroyView()
		{
			if (View?.ParentGroup is ViewGroup g) g.RemoveView(View);
			View = null;
		}
	}

	public class ListFragment : Fragment
	{
		ListView list;
		IListAdapter adapter;
		public ListView ListView => list;
		public IListAdapter ListAdapter
		{
			get => adapter;
			set { adapter = value; if (list != null) list.Adapter = value; }
		}

		// The default view: a list whose row clicks go to OnListItemClick.
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The default view here is only a ListView with the framework list id; the AndroidX
			// ListFragment's default view also holds a progress indicator and an empty-text view.
			var l = new ListView(Context) { Id = Android.Resource.Id.List };
			return l;
		}

		internal override void OnViewCreated(View view)
		{
			list = view as ListView ?? view.FindViewById<ListView>(Android.Resource.Id.List);
			if (list == null) return;
			list.ItemClick += (s, e) => OnListItemClick(list, e.View, e.Position, e.Id);
			if (adapter != null) list.Adapter = adapter;
		}

		public virtual void OnListItemClick(ListView l, View v, int position, long id) { }

		internal override void DestroyView() { base.DestroyView(); list = null; }
	}

	public class DialogFragment : Fragment
	{
		internal Dialog Dialog { get; private set; }
		bool cancelable = true;
		public bool Cancelable { get => cancelable; set { cancelable = value; Dialog?.SetCancelable(value); } }


		public void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

		public virtual void Dismiss()
		{
			Dialog?.Dismiss();
			if (IsAdded) Manager.BeginTransaction().Remove(this).Commit();
		}

		internal override void CreateView()
		{
			Dialog = new Dialog(Activity);
			var view = OnCreateView(Activity.LayoutInflater, null, null);
			if (view != null) { Dialog.SetContentView(view); OnViewCreated(view); }
			Dialog.SetCancelable(Cancelable);
			Dialog.DismissEvent += (s, e) => { if (IsAdded) Manager.BeginTransaction().Remove(this).Commit(); };
		}

		internal override void StartDialog() => Dialog?.Show();

		internal override void DestroyView()
		{
			Dialog?.Dismiss();
			Dialog = null;
		}
	}

	public class FragmentManager : Java.Lang.Object
	{
		internal readonly Activity Host;
		internal readonly List<Fragment> Active = new List<Fragment>();
		readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();
		readonly Queue<FragmentTransaction> pending = new Queue<FragmentTransaction>();
		Fragment.State hostState;
		bool executing;

		internal FragmentManager(Activity host, Fragment parent) { Host = host; }

		public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
		internal int BackStackEntryCount => backStack.Count;
		public Fragment FindFragmentById(int id) => Active.LastOrDefault(f => f.ContainerId == id);

		internal void Enqueue(FragmentTransaction t)
		{
			pending.Enqueue(t);
			AppHost.Ui.Post(ExecutePending);
		}

		internal void ExecutePending()
		{
			if (executing) return;
			executing = true;
			try { while (pending.Count > 0) Run(pending.Dequeue()); }
			finally { executing = false; }
		}

		void Run(FragmentTransaction t)
		{
			foreach (var op in t.Ops)
			{
				switch (op.Kind)
				{
					case 'a': Attach(op.Fragment, op.Container, op.Tag); break;
					case 'r':
						op.Removed = Active.Where(f => f.ContainerId == op.Container).ToList();
						foreach (var f in op.Removed) Detach(f, t.OnBackStack);
						Attach(op.Fragment, op.Container, op.Tag);
						break;
					case 'd': op.Removed = new List<Fragment> { op.Fragment }; Detach(op.Fragment, t.OnBackStack); break;
				}
			}
			if (t.OnBackStack) backStack.Add(t);
			AppHost.RequestLayout();
		}

		void Attach(Fragment f, int container, string tag)
		{
			f.Manager = this; f.ContainerId = container; f.Tag = tag ?? f.Tag;
			Active.Add(f);
			f.MoveTo(hostState);
		}

		void Detach(Fragment f, bool keep)
		{
			Active.Remove(f);
			f.MoveTo(keep ? Fragment.State.Created : Fragment.State.None);
		}

		// Undoes the top transaction: what it added goes, what it removed comes back.
		void Pop(FragmentTransaction t)
		{
			backStack.Remove(t);
			foreach (var op in Enumerable.Reverse(t.Ops))
			{
				if (op.Kind != 'd') Detach(op.Fragment, false);
				if (op.Removed != null) foreach (var f in op.Removed) { Active.Add(f); f.MoveTo(hostState); }
			}
			AppHost.RequestLayout();
		}

		internal bool PopBackStackImmediate()
		{
			ExecutePending();
			if (backStack.Count == 0) return false;
			Pop(backStack[^1]);
			return true;
		}

		public void PopBackStack() => AppHost.Ui.Post(() => PopBackStackImmediate());

		const int PopBackStackInclusive = 1;

		// Pops down to the entry with that name (and that entry too with PopBackStackInclusive); an unknown name pops nothing.
		public void PopBackStack(string name, int flags) => AppHost.Ui.Post(() =>
		{
			ExecutePending();
			var i = backStack.FindLastIndex(t => t.Name == name);
			if (i < 0) return;
			if ((flags & PopBackStackInclusive) == 0) i++;
			while (backStack.Count > i) Pop(backStack[^1]);
		});

		internal void MoveTo(Fragment.State s)
		{
			hostState = s;
			ExecutePending();
			foreach (var f in Active.ToList()) f.MoveTo(s);
		}
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		internal sealed class Op { public char Kind; public Fragment Fragment; public int Container; public string Tag; public List<Fragment> Removed; }
		readonly FragmentManager manager;
		internal readonly List<Op> Ops = new List<Op>();
		internal bool OnBackStack;
		internal string Name;
		bool committed;
		internal FragmentTransaction(FragmentManager m) { manager = m; }

		public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
		public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { Ops.Add(new Op { Kind = 'a', Fragment = fragment, Container = containerViewId, Tag = tag }); return this; }
		public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
		public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
		public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) { Ops.Add(new Op { Kind = 'r', Fragment = fragment, Container = containerViewId, Tag = tag }); return this; }
		public FragmentTransaction Remove(Fragment fragment) { Ops.Add(new Op { Kind = 'd', Fragment = fragment }); return this; }
		public FragmentTransaction AddToBackStack(string name) { OnBackStack = true; Name = name; return this; }
		// Animations are not drawn; the resources must still exist.
		public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit)
		{
			foreach (var a in new[] { enter, exit, popEnter, popExit }) AppHost.ResourceName(a);
			return this;
		}
		public FragmentTransaction SetCustomAnimations(int enter, int exit) => SetCustomAnimations(enter, exit, enter, exit);

		public int Commit()
		{
			if (committed) throw new InvalidOperationException("commit already called");
			committed = true;
			manager.Enqueue(this);
			return OnBackStack ? manager.BackStackEntryCount : -1;
		}
	}
}
