/*
 * Wraps a Java object that implements the long-press listener so managed code can call it. The
 * constructor checks the handle's Java type and keeps a global reference to the object's own
 * class. Dispose releases that reference. OnEventLongPress calls the Java method through a method
 * ID looked up on that class. The static delegate and n_ method carry calls the other way, from
 * Java into a managed listener.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Object = Java.Lang.Object;

namespace Com.Taltetix.Weekview {
	public partial class WeekView {

		[global::Android.Runtime.RegisterAttribute ("com/taltetix/weekview/WeekView$EventLongPressListener", DoNotGenerateAcw=true)]
		internal partial class IEventLongPressListenerInvoker : global::Java.Lang.Object, global::Com.Taltetix.Weekview.WeekView.IEventLongPressListener {

			/// <summary>
			/// Resolved once at type initialization and used only by Validate.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/taltetix/weekview/WeekView$EventLongPressListener");
			/// <summary>
			/// Global reference to the wrapped object's runtime class; it is owned by this instance
			/// and freed in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns the managed listener for a handle, either an existing wrapper or a new one,
			/// with the given ownership transfer.
			/// </summary>
			public static WeekView.IEventLongPressListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView.IEventLongPressListener> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the base constructor's argument list, so a handle that is not a
			/// long-press listener throws InvalidCastException before the wrapper takes it over.
			/// The message names the Java class that was actually found.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.taltetix.weekview.WeekView.EventLongPressListener"));
				return handle;
			}

			/// <summary>
			/// Zeroes class_ref after deleting it, so a second Dispose does not delete the same
			/// global reference twice.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// The local class reference would not outlive the current native frame, so it is
			/// promoted to a global reference and the local one is deleted at once.
			/// </summary>
			public IEventLongPressListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Uses the per-instance class, so lookups go against the object's concrete Java class
			/// and not the interface.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return this.class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IEventLongPressListenerInvoker); }
			}

			/// <summary>
			/// Per-instance cache, since the ID comes from this instance's class_ref.
			/// </summary>
			IntPtr id_onEventLongPress_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_;
			/// <summary>
			/// Looks up the method ID on first call, then invokes the Java method on the wrapped
			/// handle.
			/// </summary>
			public unsafe void OnEventLongPress (global::Com.Taltetix.Weekview.WeekViewEvent p0, global::Android.Graphics.RectF p1)
			{
				if (id_onEventLongPress_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_ == IntPtr.Zero)
					id_onEventLongPress_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_ = JNIEnv.GetMethodID (class_ref, "onEventLongPress", "(Lcom/taltetix/weekview/WeekViewEvent;Landroid/graphics/RectF;)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_onEventLongPress_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_, __args);
			}

			/// <summary>
			/// Holds the Java-callable delegate once it has been created, so every later request
			/// reuses the same one.
			/// </summary>
			static Delegate cb_onEventLongPress_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate lazily by wrapping n_OnEventLongPress with
			/// JNINativeWrapper.CreateDelegate.
			/// </summary>
			static Delegate GetOnEventLongPress_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_Handler ()
			{
				if (cb_onEventLongPress_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_ == null)
					cb_onEventLongPress_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnEventLongPress_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_);
				return cb_onEventLongPress_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_;
			}

			/// <summary>
			/// Wraps the Java handles without taking ownership and calls OnEventLongPress on the
			/// managed listener that the Java object maps to.
			/// </summary>
			static void n_OnEventLongPress_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Taltetix.Weekview.WeekView.IEventLongPressListener __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEventLongPressListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Taltetix.Weekview.WeekViewEvent p0 = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Android.Graphics.RectF p1 = global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnEventLongPress (p0, p1);
			}
#pragma warning restore 0169

		}
	}
}
