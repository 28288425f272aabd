/*
 * Adapts a .NET EventHandler to the Java scroll listener interface. When Java calls
 * OnFirstVisibleDayChanged with two Calendar objects, it raises Handler with the stored sender and
 * a ScrollEventArgs that holds both Calendars in the order received.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Object = Java.Lang.Object;

namespace Com.Taltetix.Weekview {
	public partial class WeekView {

		[global::Android.Runtime.RegisterAttribute ("mono/com/taltetix/weekview/WeekView_ScrollListenerImplementor")]
		internal sealed partial class IScrollListenerImplementor : global::Java.Lang.Object, global::Com.Taltetix.Weekview.WeekView.IScrollListener {
			/// <summary>
			/// Reported as the source of each ScrollEventArgs event.
			/// </summary>
			object sender;

			/// <summary>
			/// Creates the Java peer through its no-argument constructor, and only then records the
			/// sender.
			/// </summary>
			public IScrollListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/taltetix/weekview/WeekView_ScrollListenerImplementor", "()V"), 
				JniHandleOwnership.TransferLocalRef) {
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

			public EventHandler<ScrollEventArgs> Handler;
			public void OnFirstVisibleDayChanged (global::Java.Util.Calendar p0, global::Java.Util.Calendar p1)
			{
				// The handler is read once into a local, so a change to Handler after the null
				// check cannot cause a null call.
				EventHandler<ScrollEventArgs> handler = Handler;
				if (handler != null)
					handler (sender, new ScrollEventArgs (p0, p1));
			}

			/// <summary>
			/// Returns true when the handler list is empty.
			/// </summary>
			internal static bool __IsEmpty (IScrollListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		/// <summary>
		/// Exposes the two Calendar arguments as P0 and P1 in the order Java passed them.
		/// </summary>
		public class ScrollEventArgs : EventArgs
		{
					public ScrollEventArgs (global::Java.Util.Calendar p0, global::Java.Util.Calendar p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}
			global::Java.Util.Calendar p0;
			public global::Java.Util.Calendar P0 {
				get { return p0; }
			}
			global::Java.Util.Calendar p1;
			public global::Java.Util.Calendar P1 {
				get { return p1; }
			}
		}
	}
}
