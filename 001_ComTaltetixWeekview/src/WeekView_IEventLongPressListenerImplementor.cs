/*
 * Adapts a .NET EventHandler to the Java long-press listener interface. When Java calls
 * OnEventLongPress, it raises Handler with the stored sender and an EventLongPressEventArgs that
 * holds the pressed event and its rectangle.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Object = Java.Lang.Object;

namespace Com.Taltetix.Weekview {
	public partial class WeekView {

		[global::Android.Runtime.RegisterAttribute ("mono/com/taltetix/weekview/WeekView_EventLongPressListenerImplementor")]
		internal sealed partial class IEventLongPressListenerImplementor : global::Java.Lang.Object, global::Com.Taltetix.Weekview.WeekView.IEventLongPressListener {
			/// <summary>
			/// Used as the source of every raised event; it is set in the constructor.
			/// </summary>
			object sender;

			/// <summary>
			/// Creates the Java peer with its no-argument constructor, then stores the sender.
			/// </summary>
			public IEventLongPressListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/taltetix/weekview/WeekView_EventLongPressListenerImplementor", "()V"), 
				JniHandleOwnership.TransferLocalRef) {
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

			public EventHandler<EventLongPressEventArgs> Handler;
			public void OnEventLongPress (global::Com.Taltetix.Weekview.WeekViewEvent p0, global::Android.Graphics.RectF p1)
			{
				// A local copy keeps the check and the call on the same delegate if Handler is
				// replaced or cleared at the same time.
				EventHandler<EventLongPressEventArgs> handler = Handler;
				if (handler != null)
					handler (sender, new EventLongPressEventArgs (p0, p1));
			}

			/// <summary>
			/// Returns true when no handler is attached.
			/// </summary>
			internal static bool __IsEmpty (IEventLongPressListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		/// <summary>
		/// Carries the event and rectangle from OnEventLongPress without changing them.
		/// </summary>
		public class EventLongPressEventArgs : EventArgs
		{
					public EventLongPressEventArgs (global::Com.Taltetix.Weekview.WeekViewEvent p0, global::Android.Graphics.RectF p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}
			global::Com.Taltetix.Weekview.WeekViewEvent p0;
			public global::Com.Taltetix.Weekview.WeekViewEvent P0 {
				get { return p0; }
			}
			global::Android.Graphics.RectF p1;
			public global::Android.Graphics.RectF P1 {
				get { return p1; }
			}
		}
	}
}
