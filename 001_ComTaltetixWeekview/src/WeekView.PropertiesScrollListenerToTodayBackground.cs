/*
 * Exposes the Java WeekView's getters and setters as C# properties over JNI, and registers
 * callbacks so that Java calls to those methods can reach managed overrides. Each property looks
 * up its Java method ID once, stores it in a static field, and then calls through it with the
 * object's Handle. When the instance is a managed subclass, the property instead makes a
 * nonvirtual call on ThresholdClass. In the other direction, each Register attribute names a
 * handler factory that builds and caches a delegate to an n_ method. That method turns the raw JNI
 * pointers back into the managed WeekView and forwards to the same property.
 */
using System;
using Android.Runtime;

namespace Com.Taltetix.Weekview
{
	public partial class WeekView : global::Android.Views.View {
		/// <summary>
		/// Static caches for the JNI method IDs of getScrollListener and setScrollListener.
		/// IntPtr.Zero means the ID is not yet resolved; once filled, the ID is shared by every
		/// WeekView instance.
		/// </summary>
		static IntPtr id_getScrollListener;
		static IntPtr id_setScrollListener_Lcom_taltetix_weekview_WeekView_ScrollListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getScrollListener' and count(parameter)=0]"
		public virtual unsafe global::Com.Taltetix.Weekview.WeekView.IScrollListener ScrollListener {
			// Binds this getter to the Java method getScrollListener and its JNI signature. It
			// also names GetGetScrollListenerHandler as the factory that supplies the delegate
			// through which Java calls of that method enter managed code.
			[Register ("getScrollListener", "()Lcom/taltetix/weekview/WeekView$ScrollListener;", "GetGetScrollListenerHandler")]
			get {
				// The lookup against class_ref happens only while the cached ID is still zero, so
				// later calls go straight to the invocation.
				if (id_getScrollListener == IntPtr.Zero)
					id_getScrollListener = JNIEnv.GetMethodID (class_ref, "getScrollListener", "()Lcom/taltetix/weekview/WeekView$ScrollListener;");
				// When the runtime type is exactly ThresholdType, a normal virtual call is made.
				// For a managed subclass, the call is made nonvirtually on ThresholdClass, so the
				// JVM runs the base Java implementation. Dispatching virtually would re-enter the
				// subclass override, and that would loop whenever the override calls base. The
				// nonvirtual branch looks up its method ID on every call instead of caching it. In
				// both branches, TransferLocalRef gives the returned local reference to the
				// managed wrapper, which then takes charge of releasing it.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IScrollListener> (JNIEnv.CallObjectMethod  (Handle, id_getScrollListener), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IScrollListener> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getScrollListener", "()Lcom/taltetix/weekview/WeekView$ScrollListener;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setScrollListener' and count(parameter)=1 and parameter[1][@type='com.taltetix.weekview.WeekView.ScrollListener']]"
			[Register ("setScrollListener", "(Lcom/taltetix/weekview/WeekView$ScrollListener;)V", "GetSetScrollListener_Lcom_taltetix_weekview_WeekView_ScrollListener_Handler")]
			set {
				// The setter keeps its own cached ID because its signature, one listener argument
				// and a void return, differs from the getter's.
				if (id_setScrollListener_Lcom_taltetix_weekview_WeekView_ScrollListener_ == IntPtr.Zero)
					id_setScrollListener_Lcom_taltetix_weekview_WeekView_ScrollListener_ = JNIEnv.GetMethodID (class_ref, "setScrollListener", "(Lcom/taltetix/weekview/WeekView$ScrollListener;)V");
				// One JValue slot holds the single argument. stackalloc keeps that slot on the
				// stack only for the duration of this call, which is why the property is declared
				// unsafe.
				JValue* __args = stackalloc JValue [1];
				// The JValue carries the JNI handle of the listener's Java peer, not the managed
				// object itself.
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setScrollListener_Lcom_taltetix_weekview_WeekView_ScrollListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setScrollListener", "(Lcom/taltetix/weekview/WeekView$ScrollListener;)V"), __args);
				// Keeps the managed listener reachable until the JNI call has returned, so the
				// collector cannot reclaim the object whose handle __args passed to Java during
				// the call.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Holds the delegate built by GetGetScrollListenerHandler, so later requests reuse it and
		/// it stays referenced while native code may call through it.
		/// </summary>
		static Delegate cb_getScrollListener;
#pragma warning disable 0169
		/// <summary>
		/// Reached by name through the Register attribute on the getter.
		/// JNINativeWrapper.CreateDelegate wraps n_GetScrollListener in the (env, this) to
		/// object-handle shape that JNI expects.
		/// </summary>
		static Delegate GetGetScrollListenerHandler ()
		{
			if (cb_getScrollListener == null)
				cb_getScrollListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetScrollListener);
			return cb_getScrollListener;
		}

		/// <summary>
		/// Entry point for Java calls of getScrollListener. native__this is wrapped with
		/// DoNotTransfer because the reference belongs to the JNI caller and must not be released
		/// here.
		/// </summary>
		static IntPtr n_GetScrollListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reading ScrollListener dispatches virtually, so a subclass override decides the
			// result. ToLocalJniHandle then returns a fresh local reference for Java to own.
			return JNIEnv.ToLocalJniHandle (__this.ScrollListener);
		}

		/// <summary>
		/// Delegate cache for the setter callback, filled on the first request for it.
		/// </summary>
		static Delegate cb_setScrollListener_Lcom_taltetix_weekview_WeekView_ScrollListener_;
		/// <summary>
		/// Follows the same lazy pattern as the getter factory, but it builds an Action because the
		/// Java setter returns void and receives the listener as a third pointer.
		/// </summary>
		static Delegate GetSetScrollListener_Lcom_taltetix_weekview_WeekView_ScrollListener_Handler ()
		{
			if (cb_setScrollListener_Lcom_taltetix_weekview_WeekView_ScrollListener_ == null)
				cb_setScrollListener_Lcom_taltetix_weekview_WeekView_ScrollListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetScrollListener_Lcom_taltetix_weekview_WeekView_ScrollListener_);
			return cb_setScrollListener_Lcom_taltetix_weekview_WeekView_ScrollListener_;
		}

		/// <summary>
		/// Entry point for Java calls of setScrollListener. Both the view and the listener arrive
		/// as caller-owned references.
		/// </summary>
		static void n_SetScrollListener_Lcom_taltetix_weekview_WeekView_ScrollListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wrapped with DoNotTransfer like native__this, because the listener reference still
			// belongs to the JNI caller.
			global::Com.Taltetix.Weekview.WeekView.IScrollListener p0 = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IScrollListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Goes through the managed setter, so a subclass override sees the listener before any
			// call back to Java.
			__this.ScrollListener = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached IDs for the boolean pair isShowDistinctPastFutureColor and
		/// setShowDistinctPastFutureColor. The Java getter carries the "is" prefix, and the lookup
		/// uses that name.
		/// </summary>
		static IntPtr id_isShowDistinctPastFutureColor;
		static IntPtr id_setShowDistinctPastFutureColor_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='isShowDistinctPastFutureColor' and count(parameter)=0]"
		public virtual unsafe bool ShowDistinctPastFutureColor {
			// The ()Z signature marks a Java boolean return, which CallBooleanMethod hands back as
			// a C# bool.
			[Register ("isShowDistinctPastFutureColor", "()Z", "GetIsShowDistinctPastFutureColorHandler")]
			get {
				if (id_isShowDistinctPastFutureColor == IntPtr.Zero)
					id_isShowDistinctPastFutureColor = JNIEnv.GetMethodID (class_ref, "isShowDistinctPastFutureColor", "()Z");
				// Same split as ScrollListener: an exact WeekView gets a virtual call, and a
				// managed subclass gets a nonvirtual call so its override is not re-entered.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isShowDistinctPastFutureColor);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isShowDistinctPastFutureColor", "()Z"));
			}
			[Register ("setShowDistinctPastFutureColor", "(Z)V", "GetSetShowDistinctPastFutureColor_ZHandler")]
			set {
				if (id_setShowDistinctPastFutureColor_Z == IntPtr.Zero)
					id_setShowDistinctPastFutureColor_Z = JNIEnv.GetMethodID (class_ref, "setShowDistinctPastFutureColor", "(Z)V");
				// The bool is copied into the JValue, so unlike the object-typed setters there is
				// no peer whose lifetime needs GC.KeepAlive.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setShowDistinctPastFutureColor_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setShowDistinctPastFutureColor", "(Z)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of isShowDistinctPastFutureColor.
		/// </summary>
		static Delegate cb_isShowDistinctPastFutureColor;
#pragma warning disable 0169
		/// <summary>
		/// The Func&lt;IntPtr, IntPtr, bool&gt; shape matches the JNI environment pointer, the
		/// object reference, and the boolean result.
		/// </summary>
		static Delegate GetIsShowDistinctPastFutureColorHandler ()
		{
			if (cb_isShowDistinctPastFutureColor == null)
				cb_isShowDistinctPastFutureColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsShowDistinctPastFutureColor);
			return cb_isShowDistinctPastFutureColor;
		}

		/// <summary>
		/// Resolves the calling Java object to its managed WeekView without taking ownership of the
		/// reference, then returns the property so any managed override supplies the value.
		/// </summary>
		static bool n_IsShowDistinctPastFutureColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ShowDistinctPastFutureColor;
		}

		static Delegate cb_setShowDistinctPastFutureColor_Z;
		/// <summary>
		/// Builds the Action callback for setShowDistinctPastFutureColor once and returns the same
		/// delegate afterwards.
		/// </summary>
		static Delegate GetSetShowDistinctPastFutureColor_ZHandler ()
		{
			if (cb_setShowDistinctPastFutureColor_Z == null)
				cb_setShowDistinctPastFutureColor_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetShowDistinctPastFutureColor_Z);
			return cb_setShowDistinctPastFutureColor_Z;
		}

		/// <summary>
		/// The boolean arrives already converted by JNI and is passed straight to the managed
		/// setter.
		/// </summary>
		static void n_SetShowDistinctPastFutureColor_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowDistinctPastFutureColor = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Boolean pair isShowDistinctWeekendColor and setShowDistinctWeekendColor, bound with the
		/// same cached-ID, threshold-split and callback pattern as the past/future flag.
		/// </summary>
		static IntPtr id_isShowDistinctWeekendColor;
		static IntPtr id_setShowDistinctWeekendColor_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='isShowDistinctWeekendColor' and count(parameter)=0]"
		public virtual unsafe bool ShowDistinctWeekendColor {
			[Register ("isShowDistinctWeekendColor", "()Z", "GetIsShowDistinctWeekendColorHandler")]
			get {
				if (id_isShowDistinctWeekendColor == IntPtr.Zero)
					id_isShowDistinctWeekendColor = JNIEnv.GetMethodID (class_ref, "isShowDistinctWeekendColor", "()Z");
				// An exact WeekView uses the cached ID, while a managed subclass uses a per-call
				// lookup on ThresholdClass.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isShowDistinctWeekendColor);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isShowDistinctWeekendColor", "()Z"));
			}
			[Register ("setShowDistinctWeekendColor", "(Z)V", "GetSetShowDistinctWeekendColor_ZHandler")]
			set {
				if (id_setShowDistinctWeekendColor_Z == IntPtr.Zero)
					id_setShowDistinctWeekendColor_Z = JNIEnv.GetMethodID (class_ref, "setShowDistinctWeekendColor", "(Z)V");
				// Single-slot argument buffer holding the copied bool.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setShowDistinctWeekendColor_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setShowDistinctWeekendColor", "(Z)V"), __args);
			}
		}

		static Delegate cb_isShowDistinctWeekendColor;
#pragma warning disable 0169
		/// <summary>
		/// Creates the Java-facing delegate for isShowDistinctWeekendColor on first use.
		/// </summary>
		static Delegate GetIsShowDistinctWeekendColorHandler ()
		{
			if (cb_isShowDistinctWeekendColor == null)
				cb_isShowDistinctWeekendColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsShowDistinctWeekendColor);
			return cb_isShowDistinctWeekendColor;
		}

		/// <summary>
		/// Forwards a Java read of isShowDistinctWeekendColor to the managed property of the same
		/// view.
		/// </summary>
		static bool n_IsShowDistinctWeekendColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ShowDistinctWeekendColor;
		}

		static Delegate cb_setShowDistinctWeekendColor_Z;
		/// <summary>
		/// Setter-side factory; its delegate takes the JNI environment, the view reference, and the
		/// new bool.
		/// </summary>
		static Delegate GetSetShowDistinctWeekendColor_ZHandler ()
		{
			if (cb_setShowDistinctWeekendColor_Z == null)
				cb_setShowDistinctWeekendColor_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetShowDistinctWeekendColor_Z);
			return cb_setShowDistinctWeekendColor_Z;
		}

		/// <summary>
		/// The view reference is borrowed from the caller, and the value goes through the managed
		/// setter.
		/// </summary>
		static void n_SetShowDistinctWeekendColor_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowDistinctWeekendColor = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// IDs for isShowFirstDayOfWeekFirst and setShowFirstDayOfWeekFirst, each resolved the
		/// first time its accessor runs.
		/// </summary>
		static IntPtr id_isShowFirstDayOfWeekFirst;
		static IntPtr id_setShowFirstDayOfWeekFirst_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='isShowFirstDayOfWeekFirst' and count(parameter)=0]"
		public virtual unsafe bool ShowFirstDayOfWeekFirst {
			[Register ("isShowFirstDayOfWeekFirst", "()Z", "GetIsShowFirstDayOfWeekFirstHandler")]
			get {
				if (id_isShowFirstDayOfWeekFirst == IntPtr.Zero)
					id_isShowFirstDayOfWeekFirst = JNIEnv.GetMethodID (class_ref, "isShowFirstDayOfWeekFirst", "()Z");
				// The getter has the same virtual versus nonvirtual choice as the other accessors
				// in this class.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isShowFirstDayOfWeekFirst);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isShowFirstDayOfWeekFirst", "()Z"));
			}
			[Register ("setShowFirstDayOfWeekFirst", "(Z)V", "GetSetShowFirstDayOfWeekFirst_ZHandler")]
			set {
				if (id_setShowFirstDayOfWeekFirst_Z == IntPtr.Zero)
					id_setShowFirstDayOfWeekFirst_Z = JNIEnv.GetMethodID (class_ref, "setShowFirstDayOfWeekFirst", "(Z)V");
				// Passes the flag as a JNI boolean argument.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setShowFirstDayOfWeekFirst_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setShowFirstDayOfWeekFirst", "(Z)V"), __args);
			}
		}

		static Delegate cb_isShowFirstDayOfWeekFirst;
#pragma warning disable 0169
		/// <summary>
		/// Delegate factory for Java calls of isShowFirstDayOfWeekFirst, cached in
		/// cb_isShowFirstDayOfWeekFirst.
		/// </summary>
		static Delegate GetIsShowFirstDayOfWeekFirstHandler ()
		{
			if (cb_isShowFirstDayOfWeekFirst == null)
				cb_isShowFirstDayOfWeekFirst = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsShowFirstDayOfWeekFirst);
			return cb_isShowFirstDayOfWeekFirst;
		}

		/// <summary>
		/// Returns the managed property value to Java, so an override in a subclass takes effect.
		/// </summary>
		static bool n_IsShowFirstDayOfWeekFirst (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ShowFirstDayOfWeekFirst;
		}

		static Delegate cb_setShowFirstDayOfWeekFirst_Z;
		/// <summary>
		/// Delegate factory for Java calls of setShowFirstDayOfWeekFirst.
		/// </summary>
		static Delegate GetSetShowFirstDayOfWeekFirst_ZHandler ()
		{
			if (cb_setShowFirstDayOfWeekFirst_Z == null)
				cb_setShowFirstDayOfWeekFirst_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetShowFirstDayOfWeekFirst_Z);
			return cb_setShowFirstDayOfWeekFirst_Z;
		}

		/// <summary>
		/// Applies a Java-side write through the managed setter on the same peer.
		/// </summary>
		static void n_SetShowFirstDayOfWeekFirst_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowFirstDayOfWeekFirst = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// IDs for isShowNowLine and setShowNowLine, following the same boolean pattern.
		/// </summary>
		static IntPtr id_isShowNowLine;
		static IntPtr id_setShowNowLine_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='isShowNowLine' and count(parameter)=0]"
		public virtual unsafe bool ShowNowLine {
			[Register ("isShowNowLine", "()Z", "GetIsShowNowLineHandler")]
			get {
				if (id_isShowNowLine == IntPtr.Zero)
					id_isShowNowLine = JNIEnv.GetMethodID (class_ref, "isShowNowLine", "()Z");
				// An exact WeekView takes the virtual path, and a managed subclass takes the
				// nonvirtual path.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isShowNowLine);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isShowNowLine", "()Z"));
			}
			[Register ("setShowNowLine", "(Z)V", "GetSetShowNowLine_ZHandler")]
			set {
				if (id_setShowNowLine_Z == IntPtr.Zero)
					id_setShowNowLine_Z = JNIEnv.GetMethodID (class_ref, "setShowNowLine", "(Z)V");
				// The flag is copied into a one-element stack buffer for the void setter.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setShowNowLine_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setShowNowLine", "(Z)V"), __args);
			}
		}

		static Delegate cb_isShowNowLine;
#pragma warning disable 0169
		/// <summary>
		/// Lazily wraps n_IsShowNowLine for the runtime that services the getter's Register
		/// attribute.
		/// </summary>
		static Delegate GetIsShowNowLineHandler ()
		{
			if (cb_isShowNowLine == null)
				cb_isShowNowLine = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsShowNowLine);
			return cb_isShowNowLine;
		}

		/// <summary>
		/// Resolves the view without taking ownership and reports the managed ShowNowLine value.
		/// </summary>
		static bool n_IsShowNowLine (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ShowNowLine;
		}

		static Delegate cb_setShowNowLine_Z;
		/// <summary>
		/// Lazily wraps n_SetShowNowLine_Z as an Action taking the new flag.
		/// </summary>
		static Delegate GetSetShowNowLine_ZHandler ()
		{
			if (cb_setShowNowLine_Z == null)
				cb_setShowNowLine_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetShowNowLine_Z);
			return cb_setShowNowLine_Z;
		}

		/// <summary>
		/// Routes Java's setShowNowLine through the managed property.
		/// </summary>
		static void n_SetShowNowLine_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowNowLine = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// An object-typed pair like ScrollListener, but the Java type is the top-level
		/// TextColorPicker, surfaced in C# as ITextColorPicker.
		/// </summary>
		static IntPtr id_getTextColorPicker;
		static IntPtr id_setTextColorPicker_Lcom_taltetix_weekview_TextColorPicker_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getTextColorPicker' and count(parameter)=0]"
		public virtual unsafe global::Com.Taltetix.Weekview.ITextColorPicker TextColorPicker {
			[Register ("getTextColorPicker", "()Lcom/taltetix/weekview/TextColorPicker;", "GetGetTextColorPickerHandler")]
			get {
				if (id_getTextColorPicker == IntPtr.Zero)
					id_getTextColorPicker = JNIEnv.GetMethodID (class_ref, "getTextColorPicker", "()Lcom/taltetix/weekview/TextColorPicker;");
				// The returned local reference is wrapped as an ITextColorPicker, and
				// TransferLocalRef moves ownership of the reference to that wrapper.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.ITextColorPicker> (JNIEnv.CallObjectMethod  (Handle, id_getTextColorPicker), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.ITextColorPicker> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTextColorPicker", "()Lcom/taltetix/weekview/TextColorPicker;")), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setTextColorPicker", "(Lcom/taltetix/weekview/TextColorPicker;)V", "GetSetTextColorPicker_Lcom_taltetix_weekview_TextColorPicker_Handler")]
			set {
				if (id_setTextColorPicker_Lcom_taltetix_weekview_TextColorPicker_ == IntPtr.Zero)
					id_setTextColorPicker_Lcom_taltetix_weekview_TextColorPicker_ = JNIEnv.GetMethodID (class_ref, "setTextColorPicker", "(Lcom/taltetix/weekview/TextColorPicker;)V");
				// The argument slot receives the JNI handle of the picker's Java peer.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setTextColorPicker_Lcom_taltetix_weekview_TextColorPicker_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTextColorPicker", "(Lcom/taltetix/weekview/TextColorPicker;)V"), __args);
				// Keeps the picker alive until setTextColorPicker has returned, for the same
				// reason as the listener setter.
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getTextColorPicker;
#pragma warning disable 0169
		/// <summary>
		/// Delegate factory for Java calls of getTextColorPicker, cached after the first request.
		/// </summary>
		static Delegate GetGetTextColorPickerHandler ()
		{
			if (cb_getTextColorPicker == null)
				cb_getTextColorPicker = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTextColorPicker);
			return cb_getTextColorPicker;
		}

		/// <summary>
		/// Returns the managed property's picker as a new local reference that the Java caller
		/// owns.
		/// </summary>
		static IntPtr n_GetTextColorPicker (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.TextColorPicker);
		}

		static Delegate cb_setTextColorPicker_Lcom_taltetix_weekview_TextColorPicker_;
		/// <summary>
		/// Builds the setter callback, whose third pointer is the picker's JNI reference.
		/// </summary>
		static Delegate GetSetTextColorPicker_Lcom_taltetix_weekview_TextColorPicker_Handler ()
		{
			if (cb_setTextColorPicker_Lcom_taltetix_weekview_TextColorPicker_ == null)
				cb_setTextColorPicker_Lcom_taltetix_weekview_TextColorPicker_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTextColorPicker_Lcom_taltetix_weekview_TextColorPicker_);
			return cb_setTextColorPicker_Lcom_taltetix_weekview_TextColorPicker_;
		}

		/// <summary>
		/// Both references are borrowed from the JNI caller. The picker is mapped to its managed
		/// ITextColorPicker before the managed setter runs.
		/// </summary>
		static void n_SetTextColorPicker_Lcom_taltetix_weekview_TextColorPicker_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Taltetix.Weekview.ITextColorPicker p0 = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.ITextColorPicker> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TextColorPicker = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getTextSize;
		static IntPtr id_setTextSize_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getTextSize' and count(parameter)=0]"
		public virtual unsafe int TextSize {
			[Register ("getTextSize", "()I", "GetGetTextSizeHandler")]
			get {
				if (id_getTextSize == IntPtr.Zero)
					id_getTextSize = JNIEnv.GetMethodID (class_ref, "getTextSize", "()I");
				// For an int result, the exact-type path uses CallIntMethod with the cached ID,
				// and a subclass uses CallNonvirtualIntMethod.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getTextSize);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTextSize", "()I"));
			}
			[Register ("setTextSize", "(I)V", "GetSetTextSize_IHandler")]
			set {
				if (id_setTextSize_I == IntPtr.Zero)
					id_setTextSize_I = JNIEnv.GetMethodID (class_ref, "setTextSize", "(I)V");
				// The int is copied into the JValue, so no lifetime handling follows the call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setTextSize_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTextSize", "(I)V"), __args);
			}
		}

		static Delegate cb_getTextSize;
#pragma warning disable 0169
		/// <summary>
		/// Delegate factory for Java calls of getTextSize.
		/// </summary>
		static Delegate GetGetTextSizeHandler ()
		{
			if (cb_getTextSize == null)
				cb_getTextSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTextSize);
			return cb_getTextSize;
		}

		/// <summary>
		/// Java reads of getTextSize are answered by the managed property, so an override controls
		/// the size reported.
		/// </summary>
		static int n_GetTextSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TextSize;
		}

		static Delegate cb_setTextSize_I;
		/// <summary>
		/// Delegate factory for Java calls of setTextSize.
		/// </summary>
		static Delegate GetSetTextSize_IHandler ()
		{
			if (cb_setTextSize_I == null)
				cb_setTextSize_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTextSize_I);
			return cb_setTextSize_I;
		}

		/// <summary>
		/// The int from Java is passed unchanged to the managed setter.
		/// </summary>
		static void n_SetTextSize_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TextSize = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// IDs for getTimeColumnResolution and setTimeColumnResolution. The value is a plain int,
		/// bound exactly like TextSize.
		/// </summary>
		static IntPtr id_getTimeColumnResolution;
		static IntPtr id_setTimeColumnResolution_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getTimeColumnResolution' and count(parameter)=0]"
		public virtual unsafe int TimeColumnResolution {
			[Register ("getTimeColumnResolution", "()I", "GetGetTimeColumnResolutionHandler")]
			get {
				if (id_getTimeColumnResolution == IntPtr.Zero)
					id_getTimeColumnResolution = JNIEnv.GetMethodID (class_ref, "getTimeColumnResolution", "()I");
				// The same virtual versus nonvirtual split is applied here with an int return.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getTimeColumnResolution);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTimeColumnResolution", "()I"));
			}
			[Register ("setTimeColumnResolution", "(I)V", "GetSetTimeColumnResolution_IHandler")]
			set {
				if (id_setTimeColumnResolution_I == IntPtr.Zero)
					id_setTimeColumnResolution_I = JNIEnv.GetMethodID (class_ref, "setTimeColumnResolution", "(I)V");
				// Copies the resolution into the single argument slot.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setTimeColumnResolution_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTimeColumnResolution", "(I)V"), __args);
			}
		}

		static Delegate cb_getTimeColumnResolution;
#pragma warning disable 0169
		/// <summary>
		/// Creates and caches the delegate for Java calls of getTimeColumnResolution.
		/// </summary>
		static Delegate GetGetTimeColumnResolutionHandler ()
		{
			if (cb_getTimeColumnResolution == null)
				cb_getTimeColumnResolution = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTimeColumnResolution);
			return cb_getTimeColumnResolution;
		}

		/// <summary>
		/// Returns the managed TimeColumnResolution value for the view that Java passed in.
		/// </summary>
		static int n_GetTimeColumnResolution (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TimeColumnResolution;
		}

		static Delegate cb_setTimeColumnResolution_I;
		/// <summary>
		/// Creates and caches the delegate for Java calls of setTimeColumnResolution.
		/// </summary>
		static Delegate GetSetTimeColumnResolution_IHandler ()
		{
			if (cb_setTimeColumnResolution_I == null)
				cb_setTimeColumnResolution_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTimeColumnResolution_I);
			return cb_setTimeColumnResolution_I;
		}

		/// <summary>
		/// Forwards the Java-supplied resolution into the managed setter.
		/// </summary>
		static void n_SetTimeColumnResolution_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TimeColumnResolution = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// IDs for getTodayBackgroundColor and setTodayBackgroundColor. The colour crosses JNI as a
		/// raw int, with no conversion to Android.Graphics.Color.
		/// </summary>
		static IntPtr id_getTodayBackgroundColor;
		static IntPtr id_setTodayBackgroundColor_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getTodayBackgroundColor' and count(parameter)=0]"
		public virtual unsafe int TodayBackgroundColor {
			[Register ("getTodayBackgroundColor", "()I", "GetGetTodayBackgroundColorHandler")]
			get {
				if (id_getTodayBackgroundColor == IntPtr.Zero)
					id_getTodayBackgroundColor = JNIEnv.GetMethodID (class_ref, "getTodayBackgroundColor", "()I");
				// The int result is returned exactly as Java produced it.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getTodayBackgroundColor);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTodayBackgroundColor", "()I"));
			}
			[Register ("setTodayBackgroundColor", "(I)V", "GetSetTodayBackgroundColor_IHandler")]
			set {
				if (id_setTodayBackgroundColor_I == IntPtr.Zero)
					id_setTodayBackgroundColor_I = JNIEnv.GetMethodID (class_ref, "setTodayBackgroundColor", "(I)V");
				// Copies the colour int into the single argument slot.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setTodayBackgroundColor_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTodayBackgroundColor", "(I)V"), __args);
			}
		}

		static Delegate cb_getTodayBackgroundColor;
#pragma warning disable 0169
		/// <summary>
		/// Creates and caches the delegate for Java calls of getTodayBackgroundColor.
		/// </summary>
		static Delegate GetGetTodayBackgroundColorHandler ()
		{
			if (cb_getTodayBackgroundColor == null)
				cb_getTodayBackgroundColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTodayBackgroundColor);
			return cb_getTodayBackgroundColor;
		}

		/// <summary>
		/// Answers a Java read of getTodayBackgroundColor with the managed property of the same
		/// view.
		/// </summary>
		static int n_GetTodayBackgroundColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TodayBackgroundColor;
		}

		static Delegate cb_setTodayBackgroundColor_I;
		/// <summary>
		/// Creates and caches the delegate for Java calls of setTodayBackgroundColor.
		/// </summary>
		static Delegate GetSetTodayBackgroundColor_IHandler ()
		{
			if (cb_setTodayBackgroundColor_I == null)
				cb_setTodayBackgroundColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTodayBackgroundColor_I);
			return cb_setTodayBackgroundColor_I;
		}

		/// <summary>
		/// Passes the int colour from Java straight to the managed setter.
		/// </summary>
		static void n_SetTodayBackgroundColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TodayBackgroundColor = p0;
		}
#pragma warning restore 0169


		/// <summary>
		/// Callback plumbing for getTodayHeaderTextColor, built the same way as the other int-typed
		/// getters.
		/// </summary>
		static Delegate cb_getTodayHeaderTextColor;
#pragma warning disable 0169
		/// <summary>
		/// Wraps n_GetTodayHeaderTextColor as a Func&lt;IntPtr, IntPtr, int&gt; on first request
		/// and reuses it after that.
		/// </summary>
		static Delegate GetGetTodayHeaderTextColorHandler ()
		{
			if (cb_getTodayHeaderTextColor == null)
				cb_getTodayHeaderTextColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTodayHeaderTextColor);
			return cb_getTodayHeaderTextColor;
		}

		/// <summary>
		/// Resolves the caller-owned view reference and returns its managed TodayHeaderTextColor,
		/// so a subclass override supplies the colour.
		/// </summary>
		static int n_GetTodayHeaderTextColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TodayHeaderTextColor;
		}

		static Delegate cb_setTodayHeaderTextColor_I;
		/// <summary>
		/// Wraps n_SetTodayHeaderTextColor_I as an Action taking the JNI environment, the view
		/// reference, and the new int colour.
		/// </summary>
		static Delegate GetSetTodayHeaderTextColor_IHandler ()
		{
			if (cb_setTodayHeaderTextColor_I == null)
				cb_setTodayHeaderTextColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTodayHeaderTextColor_I);
			return cb_setTodayHeaderTextColor_I;
		}
#pragma warning restore 0169

	}
}
