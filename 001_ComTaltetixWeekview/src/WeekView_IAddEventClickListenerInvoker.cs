/*
 * Wraps a Java object that implements WeekView's AddEventClickListener, so managed code can hold
 * it as an IAddEventClickListener. The constructor first checks the handle's Java class. It then
 * keeps that object's class under a global reference, which ThresholdClass hands to the runtime
 * and Dispose releases. GetObject resolves a handle through Java.Lang.Object's registry. The
 * handler getter builds the native-callable onAddEventClicked delegate only once.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Object = Java.Lang.Object;

namespace Com.Taltetix.Weekview {
	public partial class WeekView {

		[global::Android.Runtime.RegisterAttribute ("com/taltetix/weekview/WeekView$AddEventClickListener", DoNotGenerateAcw=true)]
		internal partial class IAddEventClickListenerInvoker : global::Java.Lang.Object, global::Com.Taltetix.Weekview.WeekView.IAddEventClickListener {

			IntPtr class_ref;

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IAddEventClickListenerInvoker); }
			}

			public static IAddEventClickListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IAddEventClickListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// A handle that is not an instance of the listener's class fails here, before the
				// base constructor takes it, so no wrapper is built around a wrong type.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.taltetix.weekview.WeekView.AddEventClickListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				// Zeroing the field after the delete makes a second Dispose call skip
				// DeleteGlobalRef, so the same reference is not freed twice.
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IAddEventClickListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that lives only for the current JNI
				// call. The global copy outlasts it, so the local reference is freed right away.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_onAddEventClicked_Ljava_util_Calendar_Ljava_util_Calendar_;
#pragma warning disable 0169
			static Delegate GetOnAddEventClicked_Ljava_util_Calendar_Ljava_util_Calendar_Handler ()
			{
				// The delegate is created on the first request and cached in the static field, so
				// every later call returns the same instance.
				if (cb_onAddEventClicked_Ljava_util_Calendar_Ljava_util_Calendar_ == null)
					cb_onAddEventClicked_Ljava_util_Calendar_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnAddEventClicked_Ljava_util_Calendar_Ljava_util_Calendar_);
				return cb_onAddEventClicked_Ljava_util_Calendar_Ljava_util_Calendar_;
			}
#pragma warning restore 0169

			IntPtr id_onAddEventClicked_Ljava_util_Calendar_Ljava_util_Calendar_;

		}
	}
}
