/*
 * Wraps the Java gesture listener nested in WeekView, which implements Android's scale gesture
 * listener interface. The Java class reference is looked up once and cached. The protected
 * constructor wraps an existing Java instance. A lazily created delegate lets Java's onScale call
 * reach the managed OnScale, and its bool result goes back to Java.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Object = Java.Lang.Object;

namespace Com.Taltetix.Weekview {
	public partial class WeekView {

		[global::Android.Runtime.RegisterAttribute ("com/taltetix/weekview/WeekView$WeekViewGestureListener", DoNotGenerateAcw=true)]
		public partial class WeekViewGestureListener : global::Java.Lang.Object, global::Android.Views.ScaleGestureDetector.IOnScaleGestureListener {

			/// <summary>
			/// Cache passed by ref to FindClass, so the class is resolved once.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/taltetix/weekview/WeekView$WeekViewGestureListener", ref java_class_handle);
				}
			}

			/// <summary>
			/// Reports the Java class and managed type of this wrapper to the Java.Lang.Object
			/// base.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (WeekViewGestureListener); }
			}

			/// <summary>
			/// Wraps an existing Java listener; transfer decides whether this wrapper owns the
			/// reference.
			/// </summary>
			protected WeekViewGestureListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static Delegate cb_onScale_Landroid_view_ScaleGestureDetector_;
#pragma warning disable 0169
			/// <summary>
			/// Builds the onScale delegate once and returns the same instance after that.
			/// </summary>
			static Delegate GetOnScale_Landroid_view_ScaleGestureDetector_Handler ()
			{
				if (cb_onScale_Landroid_view_ScaleGestureDetector_ == null)
					cb_onScale_Landroid_view_ScaleGestureDetector_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_OnScale_Landroid_view_ScaleGestureDetector_);
				return cb_onScale_Landroid_view_ScaleGestureDetector_;
			}

			/// <summary>
			/// Wraps the Java listener and detector handles without taking ownership, calls
			/// OnScale, and returns its bool unchanged to the Java caller.
			/// </summary>
			static bool n_OnScale_Landroid_view_ScaleGestureDetector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Taltetix.Weekview.WeekView.WeekViewGestureListener __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.WeekViewGestureListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.ScaleGestureDetector p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ScaleGestureDetector> (native_p0, JniHandleOwnership.DoNotTransfer);
				return __this.OnScale (p0);
			}

			static IntPtr id_onScale_Landroid_view_ScaleGestureDetector_;
			static Delegate cb_onScaleBegin_Landroid_view_ScaleGestureDetector_;
			static IntPtr id_onScaleBegin_Landroid_view_ScaleGestureDetector_;
			static Delegate cb_onScaleEnd_Landroid_view_ScaleGestureDetector_;
			static IntPtr id_onScaleEnd_Landroid_view_ScaleGestureDetector_;
#pragma warning restore 0169
		}
	}
}
