/*
 * Wraps a Java scroll listener so managed code can call onFirstVisibleDayChanged on it. The
 * constructor first checks that the handle implements the Java interface, then keeps a global
 * reference to the object's concrete class, which Dispose frees. Calls going out use a method ID
 * cached per instance. Calls from Java come in through a lazily created static delegate that
 * unwraps the handles and dispatches to the managed listener.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Object = Java.Lang.Object;

namespace Com.Taltetix.Weekview {
	public partial class WeekView {

		[global::Android.Runtime.RegisterAttribute ("com/taltetix/weekview/WeekView$ScrollListener", DoNotGenerateAcw=true)]
		internal partial class IScrollListenerInvoker : global::Java.Lang.Object, global::Com.Taltetix.Weekview.WeekView.IScrollListener {

			/// <summary>
			/// Interface class used by Validate; it is resolved once for the type.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/taltetix/weekview/WeekView$ScrollListener");
			IntPtr class_ref;

			/// <summary>
			/// Maps a raw handle to its managed IScrollListener with the given ownership transfer.
			/// </summary>
			public static WeekView.IScrollListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView.IScrollListener> (handle, transfer);
			}

			/// <summary>
			/// Throws InvalidCastException, naming the actual Java class, when the handle is not a
			/// scroll listener. Because it runs in the base constructor's arguments, no wrapper is
			/// built around a wrong object.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.taltetix.weekview.WeekView.ScrollListener"));
				return handle;
			}

			/// <summary>
			/// Frees the class reference once and zeroes it, so repeated disposal is harmless, then
			/// lets the base release the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Keeps a global reference to the runtime class; the temporary local reference is
			/// deleted right after promotion.
			/// </summary>
			public IScrollListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Returns the instance's concrete class, so the base and the method lookup use it.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return this.class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IScrollListenerInvoker); }
			}

			/// <summary>
			/// Filled on first call and reused; it is per instance because it depends on class_ref.
			/// </summary>
			IntPtr id_onFirstVisibleDayChanged_Ljava_util_Calendar_Ljava_util_Calendar_;
			/// <summary>
			/// Passes both Calendars as JValues to the Java onFirstVisibleDayChanged on the wrapped
			/// object.
			/// </summary>
			public unsafe void OnFirstVisibleDayChanged (global::Java.Util.Calendar p0, global::Java.Util.Calendar p1)
			{
				if (id_onFirstVisibleDayChanged_Ljava_util_Calendar_Ljava_util_Calendar_ == IntPtr.Zero)
					id_onFirstVisibleDayChanged_Ljava_util_Calendar_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "onFirstVisibleDayChanged", "(Ljava/util/Calendar;Ljava/util/Calendar;)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_onFirstVisibleDayChanged_Ljava_util_Calendar_Ljava_util_Calendar_, __args);
			}

			/// <summary>
			/// Cached native-callable delegate, built once and then shared.
			/// </summary>
			static Delegate cb_onFirstVisibleDayChanged_Ljava_util_Calendar_Ljava_util_Calendar_;
#pragma warning disable 0169
			/// <summary>
			/// Creates the delegate on first request with JNINativeWrapper.CreateDelegate, then
			/// returns the same instance.
			/// </summary>
			static Delegate GetOnFirstVisibleDayChanged_Ljava_util_Calendar_Ljava_util_Calendar_Handler ()
			{
				if (cb_onFirstVisibleDayChanged_Ljava_util_Calendar_Ljava_util_Calendar_ == null)
					cb_onFirstVisibleDayChanged_Ljava_util_Calendar_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnFirstVisibleDayChanged_Ljava_util_Calendar_Ljava_util_Calendar_);
				return cb_onFirstVisibleDayChanged_Ljava_util_Calendar_Ljava_util_Calendar_;
			}

			/// <summary>
			/// Java owns the incoming references, so each is wrapped with DoNotTransfer before the
			/// call reaches the managed listener.
			/// </summary>
			static void n_OnFirstVisibleDayChanged_Ljava_util_Calendar_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Taltetix.Weekview.WeekView.IScrollListener __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IScrollListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Java.Util.Calendar p1 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnFirstVisibleDayChanged (p0, p1);
			}
#pragma warning restore 0169

		}
	}
}
