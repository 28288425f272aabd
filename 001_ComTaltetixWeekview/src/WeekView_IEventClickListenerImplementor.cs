/*
 * Adapts a .NET EventHandler to the Java event-click listener interface. When Java calls
 * OnEventClick, it raises Handler with the stored sender and an EventClickEventArgs that carries
 * the event and its rectangle.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Object = Java.Lang.Object;

namespace Com.Taltetix.Weekview {
	public partial class WeekView {

		[global::Android.Runtime.RegisterAttribute ("mono/com/taltetix/weekview/WeekView_EventClickListenerImplementor")]
		internal sealed partial class IEventClickListenerImplementor : global::Java.Lang.Object, global::Com.Taltetix.Weekview.WeekView.IEventClickListener {
			/// <summary>
			/// Passed as the source of every raised event; it is set once in the constructor.
			/// </summary>
			object sender;

			/// <summary>
			/// Creates the Java peer with its no-argument constructor before the sender is stored.
			/// </summary>
			public IEventClickListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/taltetix/weekview/WeekView_EventClickListenerImplementor", "()V"), 
				JniHandleOwnership.TransferLocalRef) {
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

			public EventHandler<EventClickEventArgs> Handler;
			public void OnEventClick (global::Com.Taltetix.Weekview.WeekViewEvent p0, global::Android.Graphics.RectF p1)
			{
				// Copies the delegate to a local first, so the null check and the call see the
				// same value even if Handler changes between them.
				EventHandler<EventClickEventArgs> handler = Handler;
				if (handler != null)
					handler (sender, new EventClickEventArgs (p0, p1));
			}

			/// <summary>
			/// Returns true once no handlers remain attached.
			/// </summary>
			internal static bool __IsEmpty (IEventClickListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		/// <summary>
		/// Holds the two values passed to OnEventClick unchanged, P0 being the event and P1 its
		/// rectangle.
		/// </summary>
		public class EventClickEventArgs : EventArgs
		{
					public EventClickEventArgs (global::Com.Taltetix.Weekview.WeekViewEvent p0, global::Android.Graphics.RectF p1)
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
