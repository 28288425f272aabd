/*
 * Forwards a set of WeekView settings and actions from managed code to the Java object through
 * JNI, and lets Java reach managed overrides of the same members. Each shown accessor or method
 * resolves its Java method ID once from class_ref, packs any argument into a stack-allocated
 * JValue, then calls virtually when the object is exactly ThresholdType, or nonvirtually on
 * ThresholdClass for a managed subclass. In the other direction, each Get...Handler lazily wraps a
 * static n_ callback in a cached delegate, and the Register attributes tie Java names and
 * signatures to those handlers. Each n_ callback looks up the managed peer from the raw handle and
 * calls the virtual member, so an override runs.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Java.Lang;
using Java.Util;

namespace Com.Taltetix.Weekview {
	public partial class WeekView : global::Android.Views.View {
#pragma warning disable 0169
		/// <summary>
		/// WeekView is the managed peer of the Java class com/taltetix/weekview/WeekView.
		/// DoNotGenerateAcw means no Java wrapper is generated for it, because the Java class
		/// already exists. Each bound member pairs a managed entry point that calls into Java with
		/// a static n_ callback that Java uses to reach managed overrides.
		/// </summary>
		static void n_SetTodayHeaderTextColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// GetObject returns the managed peer for the Java handle; DoNotTransfer leaves the JNI
			// reference with the calling Java frame, so this callback must not release it.
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigning through the virtual property lets a managed subclass override receive the
			// int Java passed in.
			__this.TodayHeaderTextColor = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getTodayHeaderTextColor' and count(parameter)=0]"
		unsafe public virtual int TodayHeaderTextColor {
			// Maps this getter to Java getTodayHeaderTextColor with signature ()I, meaning no
			// arguments and an int result, and names the handler used to connect a managed
			// override to that Java method.
			[global::Android.Runtime.Register ("getTodayHeaderTextColor", "()I", "GetGetTodayHeaderTextColorHandler")]
			get {
				// The method ID is resolved on first use and kept in the field; IntPtr.Zero marks
				// it as not yet looked up.
				if (id_getTodayHeaderTextColor == IntPtr.Zero)
					id_getTodayHeaderTextColor = JNIEnv.GetMethodID (class_ref, "getTodayHeaderTextColor", "()I");
				// For the exact bound type a normal virtual call is enough. For a managed subclass
				// a virtual call would dispatch through Java back into the managed override and
				// recurse, so the Java body on ThresholdClass is called nonvirtually; that method
				// ID is looked up again on every such call rather than cached.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getTodayHeaderTextColor);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTodayHeaderTextColor", "()I"));
			}
			// Signature (I)V: one int argument and no result.
			[global::Android.Runtime.Register ("setTodayHeaderTextColor", "(I)V", "GetSetTodayHeaderTextColor_IHandler")]
			set {
				// The setter caches its own method ID, separate from the getter's.
				if (id_setTodayHeaderTextColor_I == IntPtr.Zero)
					id_setTodayHeaderTextColor_I = JNIEnv.GetMethodID (class_ref, "setTodayHeaderTextColor", "(I)V");
			// JNI takes arguments as an array of JValue; one slot is allocated on the stack, which
			// is why the property is unsafe, and it is valid only until the setter returns.
			JValue* __args = stackalloc JValue [1];
			// The color int is passed unchanged; nothing on the managed side checks its range.
			__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setTodayHeaderTextColor_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTodayHeaderTextColor", "(I)V"), __args);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// On first request wraps n_IsVerticalFlingEnabled with JNINativeWrapper and stores the
		/// delegate in a static field, so later lookups reuse one instance and it stays referenced
		/// while Java may call it.
		/// </summary>
		static Delegate GetIsVerticalFlingEnabledHandler ()
		{
			if (cb_isVerticalFlingEnabled == null)
				cb_isVerticalFlingEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsVerticalFlingEnabled);
			return cb_isVerticalFlingEnabled;
		}

		/// <summary>
		/// Java-to-managed entry for isVerticalFlingEnabled; the managed bool goes back to Java as
		/// the JNI boolean result.
		/// </summary>
		static bool n_IsVerticalFlingEnabled (IntPtr jnienv, IntPtr native__this)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reading the virtual property returns a subclass override's value when one exists.
			return __this.VerticalFlingEnabled;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// The Action shape matches the native callback: environment pointer, object handle and the
		/// boolean argument.
		/// </summary>
		static Delegate GetSetVerticalFlingEnabled_ZHandler ()
		{
			if (cb_setVerticalFlingEnabled_Z == null)
				cb_setVerticalFlingEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetVerticalFlingEnabled_Z);
			return cb_setVerticalFlingEnabled_Z;
		}

		static void n_SetVerticalFlingEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes the flag Java passed into the managed property, so an overriding setter sees
			// it.
			__this.VerticalFlingEnabled = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='isVerticalFlingEnabled' and count(parameter)=0]"
		unsafe public virtual bool VerticalFlingEnabled {
			// Signature ()Z: no arguments and a boolean result.
			[global::Android.Runtime.Register ("isVerticalFlingEnabled", "()Z", "GetIsVerticalFlingEnabledHandler")]
			get {
				if (id_isVerticalFlingEnabled == IntPtr.Zero)
					id_isVerticalFlingEnabled = JNIEnv.GetMethodID (class_ref, "isVerticalFlingEnabled", "()Z");
				// Same dispatch choice as the other accessors, here using the boolean call
				// variants.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isVerticalFlingEnabled);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isVerticalFlingEnabled", "()Z"));
			}
			// Signature (Z)V: one boolean argument and no result.
			[global::Android.Runtime.Register ("setVerticalFlingEnabled", "(Z)V", "GetSetVerticalFlingEnabled_ZHandler")]
			set {
				if (id_setVerticalFlingEnabled_Z == IntPtr.Zero)
					id_setVerticalFlingEnabled_Z = JNIEnv.GetMethodID (class_ref, "setVerticalFlingEnabled", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			// The flag is wrapped as a JNI boolean in the single argument slot.
			__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setVerticalFlingEnabled_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setVerticalFlingEnabled", "(Z)V"), __args);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// The delegate returns IntPtr because an object result crosses JNI as a reference, not as
		/// a managed object.
		/// </summary>
		static Delegate GetGetWeekViewLoaderHandler ()
		{
			if (cb_getWeekViewLoader == null)
				cb_getWeekViewLoader = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetWeekViewLoader);
			return cb_getWeekViewLoader;
		}

		static IntPtr n_GetWeekViewLoader (IntPtr jnienv, IntPtr native__this)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a new local reference to the loader's Java object; the
			// managed wrapper keeps its own reference.
			return JNIEnv.ToLocalJniHandle (__this.WeekViewLoader);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetSetWeekViewLoader_Lcom_taltetix_weekview_WeekViewLoader_Handler ()
		{
			if (cb_setWeekViewLoader_Lcom_taltetix_weekview_WeekViewLoader_ == null)
				cb_setWeekViewLoader_Lcom_taltetix_weekview_WeekViewLoader_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetWeekViewLoader_Lcom_taltetix_weekview_WeekViewLoader_);
			return cb_setWeekViewLoader_Lcom_taltetix_weekview_WeekViewLoader_;
		}

		static void n_SetWeekViewLoader_Lcom_taltetix_weekview_WeekViewLoader_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The loader argument arrives as a raw reference and is wrapped as IWeekViewLoader;
			// DoNotTransfer because that reference belongs to the Java caller.
			Com.Taltetix.Weekview.IWeekViewLoader p0 = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.IWeekViewLoader> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.WeekViewLoader = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getWeekViewLoader' and count(parameter)=0]"
		unsafe public virtual global::Com.Taltetix.Weekview.IWeekViewLoader WeekViewLoader {
			// The signature returns an object of type com/taltetix/weekview/WeekViewLoader, seen
			// in managed code as IWeekViewLoader.
			[global::Android.Runtime.Register ("getWeekViewLoader", "()Lcom/taltetix/weekview/WeekViewLoader;", "GetGetWeekViewLoaderHandler")]
			get {
				if (id_getWeekViewLoader == IntPtr.Zero)
					id_getWeekViewLoader = JNIEnv.GetMethodID (class_ref, "getWeekViewLoader", "()Lcom/taltetix/weekview/WeekViewLoader;");
				// CallObjectMethod yields a fresh local reference; TransferLocalRef hands it to
				// GetObject, which wraps or reuses the peer and takes over releasing that
				// reference, so repeated reads do not pile up local references.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.IWeekViewLoader> (JNIEnv.CallObjectMethod (Handle, id_getWeekViewLoader), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.IWeekViewLoader> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getWeekViewLoader", "()Lcom/taltetix/weekview/WeekViewLoader;")), JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setWeekViewLoader", "(Lcom/taltetix/weekview/WeekViewLoader;)V", "GetSetWeekViewLoader_Lcom_taltetix_weekview_WeekViewLoader_Handler")]
			set {
				if (id_setWeekViewLoader_Lcom_taltetix_weekview_WeekViewLoader_ == IntPtr.Zero)
					id_setWeekViewLoader_Lcom_taltetix_weekview_WeekViewLoader_ = JNIEnv.GetMethodID (class_ref, "setWeekViewLoader", "(Lcom/taltetix/weekview/WeekViewLoader;)V");
			JValue* __args = stackalloc JValue [1];
			// The JValue holds the loader's Java handle; Java sees the object only through that
			// handle during the call.
			__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setWeekViewLoader_Lcom_taltetix_weekview_WeekViewLoader_, __args);
				else {
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setWeekViewLoader", "(Lcom/taltetix/weekview/WeekViewLoader;)V"), __args);
					// Keeps the managed loader reachable until the nonvirtual call has returned,
					// so its handle stays valid while Java reads it.
					GC.KeepAlive (value);
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for getXScrollingSpeed; the delegate returns a float that maps directly to a JNI
		/// float.
		/// </summary>
		static Delegate GetGetXScrollingSpeedHandler ()
		{
			if (cb_getXScrollingSpeed == null)
				cb_getXScrollingSpeed = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetXScrollingSpeed);
			return cb_getXScrollingSpeed;
		}

		static float n_GetXScrollingSpeed (IntPtr jnienv, IntPtr native__this)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed property's value, which is an override's when a subclass
			// supplies one.
			return __this.XScrollingSpeed;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Handler for setXScrollingSpeed, taking the float argument after the environment and
		/// object handles.
		/// </summary>
		static Delegate GetSetXScrollingSpeed_FHandler ()
		{
			if (cb_setXScrollingSpeed_F == null)
				cb_setXScrollingSpeed_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetXScrollingSpeed_F);
			return cb_setXScrollingSpeed_F;
		}

		static void n_SetXScrollingSpeed_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.XScrollingSpeed = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getXScrollingSpeed' and count(parameter)=0]"
		unsafe public virtual float XScrollingSpeed {
			// Signature ()F: no arguments and a float result.
			[global::Android.Runtime.Register ("getXScrollingSpeed", "()F", "GetGetXScrollingSpeedHandler")]
			get {
				if (id_getXScrollingSpeed == IntPtr.Zero)
					id_getXScrollingSpeed = JNIEnv.GetMethodID (class_ref, "getXScrollingSpeed", "()F");
				// Exact bound type calls virtually; a managed subclass calls the ThresholdClass
				// body nonvirtually so it does not loop back into its own override.
				if (GetType () == ThresholdType)
					return JNIEnv.CallFloatMethod  (Handle, id_getXScrollingSpeed);
				else
					return JNIEnv.CallNonvirtualFloatMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getXScrollingSpeed", "()F"));
			}
			[global::Android.Runtime.Register ("setXScrollingSpeed", "(F)V", "GetSetXScrollingSpeed_FHandler")]
			set {
				if (id_setXScrollingSpeed_F == IntPtr.Zero)
					id_setXScrollingSpeed_F = JNIEnv.GetMethodID (class_ref, "setXScrollingSpeed", "(F)V");
			JValue* __args = stackalloc JValue [1];
			// The speed is passed as a JNI float with no clamping here, so zero or negative values
			// reach Java unchanged.
			__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setXScrollingSpeed_F, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setXScrollingSpeed", "(F)V"), __args);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for getZoomFocusPoint, cached in its static field after the first request.
		/// </summary>
		static Delegate GetGetZoomFocusPointHandler ()
		{
			if (cb_getZoomFocusPoint == null)
				cb_getZoomFocusPoint = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetZoomFocusPoint);
			return cb_getZoomFocusPoint;
		}

		static float n_GetZoomFocusPoint (IntPtr jnienv, IntPtr native__this)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads ZoomFocusPoint through the virtual property so a managed override is honoured.
			return __this.ZoomFocusPoint;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Handler for setZoomFocusPoint; the float parameter mirrors the (F)V Java signature.
		/// </summary>
		static Delegate GetSetZoomFocusPoint_FHandler ()
		{
			if (cb_setZoomFocusPoint_F == null)
				cb_setZoomFocusPoint_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetZoomFocusPoint_F);
			return cb_setZoomFocusPoint_F;
		}

		static void n_SetZoomFocusPoint_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ZoomFocusPoint = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getZoomFocusPoint' and count(parameter)=0]"
		unsafe public virtual float ZoomFocusPoint {
			[global::Android.Runtime.Register ("getZoomFocusPoint", "()F", "GetGetZoomFocusPointHandler")]
			get {
				// Method ID is resolved from class_ref once and reused on later reads.
				if (id_getZoomFocusPoint == IntPtr.Zero)
					id_getZoomFocusPoint = JNIEnv.GetMethodID (class_ref, "getZoomFocusPoint", "()F");
				if (GetType () == ThresholdType)
					return JNIEnv.CallFloatMethod  (Handle, id_getZoomFocusPoint);
				else
					return JNIEnv.CallNonvirtualFloatMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getZoomFocusPoint", "()F"));
			}
			[global::Android.Runtime.Register ("setZoomFocusPoint", "(F)V", "GetSetZoomFocusPoint_FHandler")]
			set {
				if (id_setZoomFocusPoint_F == IntPtr.Zero)
					id_setZoomFocusPoint_F = JNIEnv.GetMethodID (class_ref, "setZoomFocusPoint", "(F)V");
			JValue* __args = stackalloc JValue [1];
			// The focus point float goes into the single argument slot unchanged.
			__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setZoomFocusPoint_F, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setZoomFocusPoint", "(F)V"), __args);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for isZoomFocusPointEnabled, returning the JNI boolean through a Func delegate.
		/// </summary>
		static Delegate GetIsZoomFocusPointEnabledHandler ()
		{
			if (cb_isZoomFocusPointEnabled == null)
				cb_isZoomFocusPointEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsZoomFocusPointEnabled);
			return cb_isZoomFocusPointEnabled;
		}

		static bool n_IsZoomFocusPointEnabled (IntPtr jnienv, IntPtr native__this)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ZoomFocusPointEnabled;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetSetZoomFocusPointEnabled_ZHandler ()
		{
			if (cb_setZoomFocusPointEnabled_Z == null)
				cb_setZoomFocusPointEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetZoomFocusPointEnabled_Z);
			return cb_setZoomFocusPointEnabled_Z;
		}

		static void n_SetZoomFocusPointEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Passes the enabled flag from Java to the managed virtual property.
			__this.ZoomFocusPointEnabled = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='isZoomFocusPointEnabled' and count(parameter)=0]"
		unsafe public virtual bool ZoomFocusPointEnabled {
			// Signature ()Z: no arguments and a boolean result.
			[global::Android.Runtime.Register ("isZoomFocusPointEnabled", "()Z", "GetIsZoomFocusPointEnabledHandler")]
			get {
				if (id_isZoomFocusPointEnabled == IntPtr.Zero)
					id_isZoomFocusPointEnabled = JNIEnv.GetMethodID (class_ref, "isZoomFocusPointEnabled", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isZoomFocusPointEnabled);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isZoomFocusPointEnabled", "()Z"));
			}
			[global::Android.Runtime.Register ("setZoomFocusPointEnabled", "(Z)V", "GetSetZoomFocusPointEnabled_ZHandler")]
			set {
				if (id_setZoomFocusPointEnabled_Z == IntPtr.Zero)
					id_setZoomFocusPointEnabled_Z = JNIEnv.GetMethodID (class_ref, "setZoomFocusPointEnabled", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			// The flag is wrapped as a JNI boolean for the one-argument call.
			__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setZoomFocusPointEnabled_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setZoomFocusPointEnabled", "(Z)V"), __args);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// The Func takes the environment, the object handle and the Calendar reference, and
		/// returns the boolean result.
		/// </summary>
		static Delegate GetDateIsValid_Ljava_util_Calendar_Handler ()
		{
			if (cb_dateIsValid_Ljava_util_Calendar_ == null)
				cb_dateIsValid_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_DateIsValid_Ljava_util_Calendar_);
			return cb_dateIsValid_Ljava_util_Calendar_;
		}

		static bool n_DateIsValid_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Calendar argument is wrapped as Java.Util.Calendar from its raw reference; the
			// wrapper does not take ownership of it.
			Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The result of the managed DateIsValid, possibly an override, becomes the boolean
			// Java receives.
			return __this.DateIsValid (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='dateIsValid' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
		[global::Android.Runtime.Register ("dateIsValid", "(Ljava/util/Calendar;)Z", "GetDateIsValid_Ljava_util_Calendar_Handler")]
		unsafe public virtual bool DateIsValid (global::Java.Util.Calendar p0)
		{
			// The ID is looked up with the full signature (Ljava/util/Calendar;)Z: one Calendar
			// argument and a boolean result.
			if (id_dateIsValid_Ljava_util_Calendar_ == IntPtr.Zero)
				id_dateIsValid_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "dateIsValid", "(Ljava/util/Calendar;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The result is held in __ret so GC.KeepAlive can run after the call in either branch
			// before returning.
			bool __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod  (Handle, id_dateIsValid_Ljava_util_Calendar_, __args);
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "dateIsValid", "(Ljava/util/Calendar;)Z"), __args);
			// Keeps the Calendar wrapper reachable across whichever JNI call ran, so its handle
			// stays valid for the whole call.
			GC.KeepAlive (p0);
			return __ret;
		}

#pragma warning disable 0169
		/// <summary>
		/// The Action takes only the environment and object handles because disableDropListener has
		/// no parameters.
		/// </summary>
		static Delegate GetDisableDropListenerHandler ()
		{
			if (cb_disableDropListener == null)
				cb_disableDropListener = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DisableDropListener);
			return cb_disableDropListener;
		}

		static void n_DisableDropListener (IntPtr jnienv, IntPtr native__this)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method, so a managed override runs when Java invokes
			// disableDropListener.
			__this.DisableDropListener ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='disableDropListener' and count(parameter)=0]"
		[global::Android.Runtime.Register ("disableDropListener", "()V", "GetDisableDropListenerHandler")]
		public virtual void DisableDropListener ()
		{
			// With no arguments no JValue array is built, which is why this method needs no unsafe
			// context.
			if (id_disableDropListener == IntPtr.Zero)
				id_disableDropListener = JNIEnv.GetMethodID (class_ref, "disableDropListener", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_disableDropListener);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "disableDropListener", "()V"));
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for enableDropListener, built once and cached like the others.
		/// </summary>
		static Delegate GetEnableDropListenerHandler ()
		{
			if (cb_enableDropListener == null)
				cb_enableDropListener = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_EnableDropListener);
			return cb_enableDropListener;
		}

		static void n_EnableDropListener (IntPtr jnienv, IntPtr native__this)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableDropListener ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='enableDropListener' and count(parameter)=0]"
		[global::Android.Runtime.Register ("enableDropListener", "()V", "GetEnableDropListenerHandler")]
		public virtual void EnableDropListener ()
		{
			// The ID is cached from class_ref on first call; the virtual or nonvirtual choice
			// below works as in DisableDropListener.
			if (id_enableDropListener == IntPtr.Zero)
				id_enableDropListener = JNIEnv.GetMethodID (class_ref, "enableDropListener", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_enableDropListener);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enableDropListener", "()V"));
		}

#pragma warning disable 0169
		/// <summary>
		/// The delegate's third IntPtr is the Calendar reference passed by Java.
		/// </summary>
		static Delegate GetGoToDate_Ljava_util_Calendar_Handler ()
		{
			if (cb_goToDate_Ljava_util_Calendar_ == null)
				cb_goToDate_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_GoToDate_Ljava_util_Calendar_);
			return cb_goToDate_Ljava_util_Calendar_;
		}

		static void n_GoToDate_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The target date is wrapped from its raw reference without taking ownership.
			Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.GoToDate (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='goToDate' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
		[global::Android.Runtime.Register ("goToDate", "(Ljava/util/Calendar;)V", "GetGoToDate_Ljava_util_Calendar_Handler")]
		unsafe public virtual void GoToDate (global::Java.Util.Calendar p0)
		{
			if (id_goToDate_Ljava_util_Calendar_ == IntPtr.Zero)
				id_goToDate_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "goToDate", "(Ljava/util/Calendar;)V");
			JValue* __args = stackalloc JValue [1];
			// The Calendar's Java handle fills the single argument slot.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_goToDate_Ljava_util_Calendar_, __args);
			else {
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "goToDate", "(Ljava/util/Calendar;)V"), __args);
				// Keeps the Calendar wrapper alive until the nonvirtual call has returned.
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for goToHour; the double parameter matches the D in the (D)V signature.
		/// </summary>
		static Delegate GetGoToHour_DHandler ()
		{
			if (cb_goToHour_D == null)
				cb_goToHour_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double>) n_GoToHour_D);
			return cb_goToHour_D;
		}

		static void n_GoToHour_D (IntPtr jnienv, IntPtr native__this, double p0)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the hour to the managed virtual GoToHour so an override receives it.
			__this.GoToHour (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='goToHour' and count(parameter)=1 and parameter[1][@type='double']]"
		[global::Android.Runtime.Register ("goToHour", "(D)V", "GetGoToHour_DHandler")]
		unsafe public virtual void GoToHour (double p0)
		{
			if (id_goToHour_D == IntPtr.Zero)
				id_goToHour_D = JNIEnv.GetMethodID (class_ref, "goToHour", "(D)V");
			JValue* __args = stackalloc JValue [1];
			// The hour travels as a Java double, so a fractional value such as 9.5 reaches Java as
			// 9.5; no range is enforced here.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_goToHour_D, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "goToHour", "(D)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for goToToday, taking only the environment and object handles.
		/// </summary>
		static Delegate GetGoToTodayHandler ()
		{
			if (cb_goToToday == null)
				cb_goToToday = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_GoToToday);
			return cb_goToToday;
		}

		static void n_GoToToday (IntPtr jnienv, IntPtr native__this)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Invokes the virtual GoToToday so a subclass override runs.
			__this.GoToToday ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='goToToday' and count(parameter)=0]"
		[global::Android.Runtime.Register ("goToToday", "()V", "GetGoToTodayHandler")]
		public virtual void GoToToday ()
		{
			// No arguments are needed, so the call goes straight to the cached or freshly
			// looked-up method ID.
			if (id_goToToday == IntPtr.Zero)
				id_goToToday = JNIEnv.GetMethodID (class_ref, "goToToday", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_goToToday);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "goToToday", "()V"));
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for notifyDatasetChanged, cached in its static delegate field after the first
		/// request.
		/// </summary>
		static Delegate GetNotifyDatasetChangedHandler ()
		{
			if (cb_notifyDatasetChanged == null)
				cb_notifyDatasetChanged = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_NotifyDatasetChanged);
			return cb_notifyDatasetChanged;
		}

		static void n_NotifyDatasetChanged (IntPtr jnienv, IntPtr native__this)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method, so an override can react when Java signals a dataset
			// change.
			__this.NotifyDatasetChanged ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='notifyDatasetChanged' and count(parameter)=0]"
		[global::Android.Runtime.Register ("notifyDatasetChanged", "()V", "GetNotifyDatasetChangedHandler")]
		public virtual void NotifyDatasetChanged ()
		{
			// Same lazy ID lookup and dispatch choice as the other parameterless methods.
			if (id_notifyDatasetChanged == IntPtr.Zero)
				id_notifyDatasetChanged = JNIEnv.GetMethodID (class_ref, "notifyDatasetChanged", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_notifyDatasetChanged);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "notifyDatasetChanged", "()V"));
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for setAutoLimitTime, taking the boolean after the environment and object
		/// handles.
		/// </summary>
		static Delegate GetSetAutoLimitTime_ZHandler ()
		{
			if (cb_setAutoLimitTime_Z == null)
				cb_setAutoLimitTime_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetAutoLimitTime_Z);
			return cb_setAutoLimitTime_Z;
		}

		static void n_SetAutoLimitTime_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The flag from Java goes to the managed virtual SetAutoLimitTime, which a subclass
			// may override.
			__this.SetAutoLimitTime (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setAutoLimitTime' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("setAutoLimitTime", "(Z)V", "GetSetAutoLimitTime_ZHandler")]
		unsafe public virtual void SetAutoLimitTime (bool p0)
		{
			// The ID is resolved with signature (Z)V: one boolean argument and no result.
			if (id_setAutoLimitTime_Z == IntPtr.Zero)
				id_setAutoLimitTime_Z = JNIEnv.GetMethodID (class_ref, "setAutoLimitTime", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The flag in the stack slot is passed to either the virtual call or the
			// ThresholdClass body, depending on the runtime type.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setAutoLimitTime_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAutoLimitTime", "(Z)V"), __args);
		}
	}
}
