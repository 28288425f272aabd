/*
 * Wraps the Java MonthLoader so it can be created, called and subclassed from .NET. Each outgoing
 * member resolves its Java method ID once into a static field against class_ref, then calls
 * through JNI. When the runtime type is a managed subclass, calls go nonvirtually to
 * ThresholdClass, so the Java implementation runs instead of re-entering the managed override. The
 * n_ methods are the reverse path: Java invokes them through cached delegates, and each looks up
 * the managed MonthLoader for the handle and calls its virtual member. MonthChange lets a delegate
 * act as the listener by creating one IMonthChangeListenerImplementor and installing it as
 * OnMonthChangeListener.
 */
using System;
using Android.Runtime;

namespace Com.Taltetix.Weekview
{
    /// <summary>
    /// This class provides methods to load events for a specific month.
    /// </summary>
    [global::Android.Runtime.Register("com/taltetix/weekview/MonthLoader", DoNotGenerateAcw=true)]
    public partial class MonthLoader : Java.Lang.Object, IWeekViewLoader
    {
        /// <summary>
        /// FindClass with a ref argument fills this on first use and returns the cached reference
        /// afterwards.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get { return JNIEnv.FindClass ("com/taltetix/weekview/MonthLoader", ref java_class_handle); }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override Type ThresholdType {
            get { return typeof (MonthLoader); }
        }

        /// <summary>
        /// Wraps an existing Java object instead of creating one; transfer says who owns the
        /// handle.
        /// </summary>
        protected MonthLoader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        static IntPtr id_ctor_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_;

        [global::Android.Runtime.Register(".ctor", "(Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;)V", "")]
        public unsafe MonthLoader (Com.Taltetix.Weekview.MonthLoader.IMonthChangeListener? p0)
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle means a Java peer already exists for this object, so creating a
            // second Java instance is skipped.
            if (Handle != IntPtr.Zero)
                return;

            const string __id = "(Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;)V";
            var __args = stackalloc JValue[1];
            __args [0] = new JValue (p0);
            try {
                // For a managed subclass, the instance is created from the subclass's own Java
                // peer type so its overrides can be reached from Java. A plain MonthLoader uses
                // the cached constructor ID on class_ref.
                if (GetType () != typeof (MonthLoader)) {
                    SetHandle (
                        global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), __id, __args),
                        JniHandleOwnership.TransferLocalRef);
                    global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, __id, __args);
                    return;
                }

                if (id_ctor_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_ == IntPtr.Zero)
                    id_ctor_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;)V");
                SetHandle (
                    global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_, __args),
                    JniHandleOwnership.TransferLocalRef);

                JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_, __args);
            } finally {
                // Only p0's raw handle sits in __args, so KeepAlive keeps the managed wrapper
                // reachable until the JNI calls have finished.
                GC.KeepAlive (p0);
            }
        }

        static Delegate? cb_getOnMonthChangeListener;
        static Delegate GetGetOnMonthChangeListenerHandler ()
        {
            cb_getOnMonthChangeListener ??= JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOnMonthChangeListener);
            return cb_getOnMonthChangeListener;
        }

        static IntPtr n_GetOnMonthChangeListener (IntPtr jnienv, IntPtr native__this)
        {
            // Java's getter call lands here; the managed property value is returned as a new local
            // reference.
            return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<Com.Taltetix.Weekview.MonthLoader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnMonthChangeListener);
        }

        static Delegate? cb_setOnMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_;
        static Delegate GetSetOnMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_Handler ()
        {
            cb_setOnMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_ ??= JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_);
            return cb_setOnMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_;
        }

        static void n_SetOnMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            Com.Taltetix.Weekview.MonthLoader __this = Java.Lang.Object.GetObject<Com.Taltetix.Weekview.MonthLoader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // DoNotTransfer because Java keeps ownership of the listener reference it passed in.
            Com.Taltetix.Weekview.MonthLoader.IMonthChangeListener p0 = Java.Lang.Object.GetObject<Com.Taltetix.Weekview.MonthLoader.IMonthChangeListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.OnMonthChangeListener = p0;
        }

        static IntPtr id_getOnMonthChangeListener;
        static IntPtr id_setOnMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_;

        /// <summary>
        /// Both accessors follow the dispatch rule: a virtual JNI call for an exact MonthLoader, a
        /// nonvirtual call on ThresholdClass for a subclass.
        /// </summary>
        public virtual unsafe Com.Taltetix.Weekview.MonthLoader.IMonthChangeListener? OnMonthChangeListener {
            [global::Android.Runtime.Register ("getOnMonthChangeListener", "()Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;", "GetGetOnMonthChangeListenerHandler")]
            get {
                if (id_getOnMonthChangeListener == IntPtr.Zero)
                    id_getOnMonthChangeListener = JNIEnv.GetMethodID (class_ref, "getOnMonthChangeListener", "()Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;");
                if (GetType () == ThresholdType)
                    return Java.Lang.Object.GetObject<Com.Taltetix.Weekview.MonthLoader.IMonthChangeListener> (JNIEnv.CallObjectMethod (Handle, id_getOnMonthChangeListener), JniHandleOwnership.TransferLocalRef);
                // In the subclass branch the method ID is looked up on ThresholdClass on every
                // call instead of being cached.
                return Java.Lang.Object.GetObject<Com.Taltetix.Weekview.MonthLoader.IMonthChangeListener> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOnMonthChangeListener", "()Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;")), JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setOnMonthChangeListener", "(Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;)V", "GetSetOnMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_Handler")]
            set {
                if (id_setOnMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_ == IntPtr.Zero)
                    id_setOnMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_ = JNIEnv.GetMethodID (class_ref, "setOnMonthChangeListener", "(Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;)V");
                var __args = stackalloc JValue[1];
                __args [0] = new JValue (value);
                try {
                    if (GetType () == ThresholdType)
                        JNIEnv.CallVoidMethod (Handle, id_setOnMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnMonthChangeListener", "(Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;)V"), __args);
                } finally {
                    // Keeps value alive until the JNI call that received its handle has returned.
                    GC.KeepAlive (value);
                }
            }
        }

        static Delegate? cb_onLoad_I;
        static Delegate GetOnLoad_IHandler ()
        {
            cb_onLoad_I ??= JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_OnLoad_I);
            return cb_onLoad_I;
        }

        /// <summary>
        /// Runs when Java calls onLoad on an object backed by a managed instance; the managed IList
        /// is turned into a Java list reference for the return value.
        /// </summary>
        static IntPtr n_OnLoad_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            return JavaList<global::Com.Taltetix.Weekview.WeekViewEvent>.ToLocalJniHandle (Java.Lang.Object.GetObject<Com.Taltetix.Weekview.MonthLoader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnLoad (p0));
        }

        static IntPtr id_onLoad_I;

        /// <summary>
        /// Passes p0 to Java onLoad and wraps the returned java.util.List, taking ownership of its
        /// local reference.
        /// </summary>
        [global::Android.Runtime.Register("onLoad", "(I)Ljava/util/List;", "GetOnLoad_IHandler")]
        public virtual unsafe global::System.Collections.Generic.IList<global::Com.Taltetix.Weekview.WeekViewEvent> OnLoad (int p0)
        {
            if (id_onLoad_I == IntPtr.Zero)
                id_onLoad_I = JNIEnv.GetMethodID (class_ref, "onLoad", "(I)Ljava/util/List;");
            var __args = stackalloc JValue[1];
            __args [0] = new JValue (p0);
            if (GetType () == ThresholdType)
                return global::Android.Runtime.JavaList<global::Com.Taltetix.Weekview.WeekViewEvent>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_onLoad_I, __args), JniHandleOwnership.TransferLocalRef)!;
            return global::Android.Runtime.JavaList<global::Com.Taltetix.Weekview.WeekViewEvent>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onLoad", "(I)Ljava/util/List;"), __args), JniHandleOwnership.TransferLocalRef)!;
        }

        static Delegate? cb_toWeekViewPeriodIndex_Ljava_util_Calendar_;
        static Delegate GetToWeekViewPeriodIndex_Ljava_util_Calendar_Handler ()
        {
            cb_toWeekViewPeriodIndex_Ljava_util_Calendar_ ??= JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, double>) n_ToWeekViewPeriodIndex_Ljava_util_Calendar_);
            return cb_toWeekViewPeriodIndex_Ljava_util_Calendar_;
        }

        /// <summary>
        /// The Calendar may be null; it is passed to the managed method as is.
        /// </summary>
        static double n_ToWeekViewPeriodIndex_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            Com.Taltetix.Weekview.MonthLoader __this = Java.Lang.Object.GetObject<Com.Taltetix.Weekview.MonthLoader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            Java.Util.Calendar? p0 = Java.Lang.Object.GetObject<Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.ToWeekViewPeriodIndex (p0);
        }

        static IntPtr id_toWeekViewPeriodIndex_Ljava_util_Calendar_;

        /// <summary>
        /// Returns the double from Java toWeekViewPeriodIndex, dispatched the same way as OnLoad.
        /// </summary>
        [global::Android.Runtime.Register ("toWeekViewPeriodIndex", "(Ljava/util/Calendar;)D", "GetToWeekViewPeriodIndex_Ljava_util_Calendar_Handler")]
        public virtual unsafe double ToWeekViewPeriodIndex (Java.Util.Calendar? p0)
        {
            if (id_toWeekViewPeriodIndex_Ljava_util_Calendar_ == IntPtr.Zero)
                id_toWeekViewPeriodIndex_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "toWeekViewPeriodIndex", "(Ljava/util/Calendar;)D");
            var __args = stackalloc JValue[1];
            __args [0] = new JValue (p0);
            try {
                return GetType () == ThresholdType ?
                    JNIEnv.CallDoubleMethod (Handle, id_toWeekViewPeriodIndex_Ljava_util_Calendar_, __args) :
                    JNIEnv.CallNonvirtualDoubleMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "toWeekViewPeriodIndex", "(Ljava/util/Calendar;)D"), __args);
            } finally {
                // Keeps the Calendar wrapper alive while its handle is in use by JNI.
                GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Weak reference, so this wrapper does not keep the implementor alive by itself.
        /// </summary>
        WeakReference? weak_implementor_MonthChange;
        WeakReference? weak_implementor___SetOnMonthChangeListener;

        global::Com.Taltetix.Weekview.MonthLoader.IMonthChangeListenerImplementor? ImplMonthChange {
            // Yields null if no implementor was ever set or if it has been collected;
            // MonthChange's setter then creates a new one.
            get { return weak_implementor_MonthChange == null || !weak_implementor_MonthChange.IsAlive ? null : (weak_implementor_MonthChange.Target as global::Com.Taltetix.Weekview.MonthLoader.IMonthChangeListenerImplementor); }
            // With trackResurrection true, the reference keeps tracking the target through
            // finalization.
            set { weak_implementor_MonthChange = new WeakReference (value, true); }
        }

        /// <summary>
        /// The getter returns the current implementor's handler, or null when there is none.
        /// </summary>
        public MonthLoader.MonthChangeHandler? MonthChange {
            get { return ImplMonthChange?.Handler; }
            set {
                // An existing implementor is reused, so assigning again only swaps the handler
                // without making or registering another Java object.
                var __v = ImplMonthChange;
                if (__v == null) {
                    __v = __CreateIMonthChangeListenerImplementor ();
                    ImplMonthChange = __v;
                    // The Java loader holds the implementor as its listener, which keeps it alive
                    // and has onMonthChange reach the handler.
                    OnMonthChangeListener = __v;
                }
                // Assigning null leaves the implementor installed with no handler, so Java
                // onMonthChange then gets null back.
                __v.Handler = value;
            }
        }

        /// <summary>
        /// Each call makes a new implementor and a new Java peer; MonthChange calls it only when no
        /// live implementor exists.
        /// </summary>
        global::Com.Taltetix.Weekview.MonthLoader.IMonthChangeListenerImplementor __CreateIMonthChangeListenerImplementor ()
        {
            return new global::Com.Taltetix.Weekview.MonthLoader.IMonthChangeListenerImplementor ();
        }
    }
}
