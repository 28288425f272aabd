/*
 * Lets managed code call a Java event-click listener, and lets Java reach a managed listener.
 * OnEventClick forwards managed calls to the Java object through JNI. The static n_ method takes
 * Java's raw handles, wraps them and calls the managed implementation.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Object = Java.Lang.Object;

namespace Com.Taltetix.Weekview {
	public partial class WeekView {

		internal partial class IEventClickListenerInvoker : global::Java.Lang.Object, global::Com.Taltetix.Weekview.WeekView.IEventClickListener {

			/// <summary>
			/// Resolved once, when the type is first initialized.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/taltetix/weekview/WeekView$EventClickListener");

			/// <summary>
			/// Looks up the onEventClick method ID the first time, then calls the Java method on
			/// this object's handle with both arguments packed as JValues.
			/// </summary>
			public unsafe void OnEventClick (global::Com.Taltetix.Weekview.WeekViewEvent p0, global::Android.Graphics.RectF p1)
			{
				if (id_onEventClick_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_ == IntPtr.Zero)
					id_onEventClick_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_ = JNIEnv.GetMethodID (class_ref, "onEventClick", "(Lcom/taltetix/weekview/WeekViewEvent;Landroid/graphics/RectF;)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_onEventClick_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_, __args);
			}

			/// <summary>
			/// Entry point for calls from Java. The handles belong to the JNI frame, so they are
			/// wrapped with DoNotTransfer and not released here.
			/// </summary>
			static void n_OnEventClick_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Taltetix.Weekview.WeekView.IEventClickListener __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEventClickListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Taltetix.Weekview.WeekViewEvent p0 = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Android.Graphics.RectF p1 = global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnEventClick (p0, p1);
			}

		}
	}
}
