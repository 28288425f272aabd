/*
 * Exposes several properties of a Java week-view widget to C#: date bounds, hour-height bounds,
 * overlap minutes, the month-change listener, and new-event colour, icon, id and identifier. Each
 * property getter and setter looks up its JNI method ID once, caches it in a static field, and
 * calls into Java. A managed subclass is called nonvirtually on ThresholdClass so that Java's own
 * implementation runs. Each Get…Handler connector lazily builds and caches a delegate around an n_
 * callback. Java invokes that callback, which maps the raw handle back to the managed WeekView and
 * forwards to the virtual property, so C# overrides answer calls made from Java. The shared state
 * is class_ref, ThresholdType and ThresholdClass, plus the static id_ and cb_ caches.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Taltetix.Weekview {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']"
	public partial class WeekView : global::Android.Views.View {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getMaxDate' and count(parameter)=0]"
        public unsafe virtual global::Java.Util.Calendar? MaxDate
        {
            // The Register attribute ties this getter to the Java method getMaxDate with JNI
            // signature ()Ljava/util/Calendar;, meaning no arguments and a Calendar result. It
            // also names the connector method that supplies the delegate Java uses to reach a
            // managed override.
            [Register("getMaxDate", "()Ljava/util/Calendar;", "GetGetMaxDateHandler")]
            get
            {
                // The method ID is resolved against class_ref on first use and stored in a static
                // field, so later calls skip the lookup once the field is no longer IntPtr.Zero.
                // The ID depends only on the class, name and signature, so a repeated lookup
                // yields the same value.
                if (id_getMaxDate == IntPtr.Zero)
                    id_getMaxDate = JNIEnv.GetMethodID(class_ref, "getMaxDate", "()Ljava/util/Calendar;");

                // The finally block stays empty in a getter because no managed argument is passed
                // to Java that would need to be kept reachable; compare the setter below.
                try
                {
                    // When the runtime type is exactly the bound type, an ordinary virtual JNI
                    // call is made. For a managed subclass the call is nonvirtual on
                    // ThresholdClass, so Java runs its own getMaxDate instead of dispatching back
                    // into the subclass override, which would loop if that override calls
                    // base.MaxDate. The else branch resolves its method ID against ThresholdClass
                    // on each call. TransferLocalRef hands the returned local reference to the new
                    // Calendar wrapper, which then owns it.
                    if (GetType() == ThresholdType)
                        return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_getMaxDate), JniHandleOwnership.TransferLocalRef);
                    else
                        return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar>(JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getMaxDate", "()Ljava/util/Calendar;")), JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
            // Binds the setter to setMaxDate with signature (Ljava/util/Calendar;)V: one Calendar
            // argument, no result.
            [Register ("setMaxDate", "(Ljava/util/Calendar;)V", "GetSetMaxDate_Ljava_util_Calendar_Handler")]
            set
            {
                // The setter keeps its own cached method ID, separate from the getter's, and fills
                // it the same lazy way.
                if (id_setMaxDate_Ljava_util_Calendar_ == IntPtr.Zero)
                    id_setMaxDate_Ljava_util_Calendar_ = JNIEnv.GetMethodID(class_ref, "setMaxDate", "(Ljava/util/Calendar;)V");

                try
                {
                    // The single JNI argument lives in a stack-allocated JValue array, which is
                    // why the property is declared unsafe. Nothing is allocated on the managed
                    // heap per call.
                    JValue* __args = stackalloc JValue[1];
                    // JValue carries the Calendar as a JNI object reference taken from its managed
                    // wrapper.
                    __args[0] = new JValue(value);
                    // Dispatch follows the same rule as the getter: a virtual call for the exact
                    // bound type, a nonvirtual call on ThresholdClass for subclasses.
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setMaxDate_Ljava_util_Calendar_, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setMaxDate", "(Ljava/util/Calendar;)V"), __args);
                }
                finally
                {
                    // GC.KeepAlive keeps the managed Calendar wrapper reachable until the Java
                    // call has finished, so its JNI handle held in __args cannot be released by
                    // collection mid-call. Placing it in finally keeps that guarantee whether or
                    // not the call throws.
                    GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// This connector is named by the getMaxHourHeight Register attribute. On the first request
        /// it creates the delegate for n_GetMaxHourHeight; afterwards it returns the cached
        /// instance, so every request sees one delegate and the static field keeps it reachable
        /// while native code refers to it.
        /// </summary>
        static Delegate GetGetMaxHourHeightHandler ()
        {
            if (cb_getMaxHourHeight == null)
                cb_getMaxHourHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMaxHourHeight);
            // Later requests skip creation and return the same delegate.
            return cb_getMaxHourHeight;
        }

        /// <summary>
        /// Java enters here when getMaxHourHeight is called on an object backed by a managed
        /// instance. The raw handle is mapped back to its WeekView, and the virtual property is
        /// read, so a C# override of MaxHourHeight supplies Java's answer.
        /// </summary>
        static int n_GetMaxHourHeight (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer is used because native__this belongs to the current JNI call frame;
            // the lookup must neither take ownership of that reference nor delete it.
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // A primitive int needs no marshalling and goes straight back to Java.
            return __this.MaxHourHeight;
        }

        /// <summary>
        /// Connector for setMaxHourHeight, cached in its own static field in the same way as the
        /// getter's connector.
        /// </summary>
        static Delegate GetSetMaxHourHeight_IHandler ()
        {
            // The Action shape has no result and one int after the two JNI parameters, matching
            // (I)V.
            if (cb_setMaxHourHeight_I == null)
                cb_setMaxHourHeight_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMaxHourHeight_I);
            return cb_setMaxHourHeight_I;
        }

        /// <summary>
        /// Java's int argument arrives as p0. For example, a Java call setMaxHourHeight(250)
        /// arrives here with p0 = 250, which is then assigned through the virtual setter.
        /// </summary>
        static void n_SetMaxHourHeight_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Assigning through the property rather than calling Java directly lets a managed
            // override intercept the value.
            __this.MaxHourHeight = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getMaxHourHeight' and count(parameter)=0]"
        public unsafe virtual int MaxHourHeight
        {
            // Getter bound to getMaxHourHeight, signature ()I: no arguments, int result.
            [Register("getMaxHourHeight", "()I", "GetGetMaxHourHeightHandler")]
            get
            {
                // Lazily cached method ID, filled once and reused thereafter.
                if (id_getMaxHourHeight == IntPtr.Zero)
                    id_getMaxHourHeight = JNIEnv.GetMethodID(class_ref, "getMaxHourHeight", "()I");

                try
                {
                    // CallIntMethod returns the number directly, so there is no local reference to
                    // hand over and no GetObject wrapping, unlike the Calendar getters. The
                    // virtual/nonvirtual choice mirrors MaxDate.
                    if (GetType() == ThresholdType)
                        return JNIEnv.CallIntMethod(((global::Java.Lang.Object)this).Handle, id_getMaxHourHeight);
                    else
                        return JNIEnv.CallNonvirtualIntMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getMaxHourHeight", "()I"));
                }
                finally
                {
                }
            }
            // Setter bound to setMaxHourHeight, signature (I)V.
            [Register("setMaxHourHeight", "(I)V", "GetSetMaxHourHeight_IHandler")]
            set
            {
                if (id_setMaxHourHeight_I == IntPtr.Zero)
                    id_setMaxHourHeight_I = JNIEnv.GetMethodID(class_ref, "setMaxHourHeight", "(I)V");

                // The finally block is empty because an int argument is held by value inside the
                // JValue, so there is no managed object whose lifetime must be extended.
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    // For example, MaxHourHeight = 300 stores 300 in __args[0], and the Java
                    // setter receives 300 as its int parameter.
                    __args[0] = new JValue(value);
                    // A subclass again takes the nonvirtual route, so Java's own setter runs
                    // rather than a Java-side override that would re-enter managed code.
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setMaxHourHeight_I, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setMaxHourHeight", "(I)V"), __args);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector for getMinDate. It creates the Func delegate around n_GetMinDate once and
        /// hands back the cached one afterwards.
        /// </summary>
        static Delegate GetGetMinDateHandler ()
        {
            if (cb_getMinDate == null)
                cb_getMinDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMinDate);
            return cb_getMinDate;
        }

        /// <summary>
        /// Java's getMinDate on a managed-backed instance ends here. The Calendar from the managed
        /// property must be turned back into a raw JNI handle for the return.
        /// </summary>
        static IntPtr n_GetMinDate (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle yields a fresh local reference for Java to receive, separate from
            // the reference the managed wrapper keeps for itself.
            return JNIEnv.ToLocalJniHandle (__this.MinDate);
        }

        /// <summary>
        /// Connector for setMinDate; the delegate takes three IntPtrs: environment, target object
        /// and the Calendar argument.
        /// </summary>
        static Delegate GetSetMinDate_Ljava_util_Calendar_Handler ()
        {
            if (cb_setMinDate_Ljava_util_Calendar_ == null)
                cb_setMinDate_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMinDate_Ljava_util_Calendar_);
            return cb_setMinDate_Ljava_util_Calendar_;
        }

        /// <summary>
        /// Both the target and the argument are references owned by Java's call frame.
        /// </summary>
        static void n_SetMinDate_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The Calendar handle is wrapped with DoNotTransfer, like native__this, so neither
            // lookup frees a reference it does not own.
            global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
            // The wrapped Calendar goes through the virtual MinDate setter, so an override
            // receives it.
            __this.MinDate = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getMinDate' and count(parameter)=0]"
        public unsafe virtual global::Java.Util.Calendar? MinDate
        {
            // Binds MinDate's getter to getMinDate with the same Calendar-returning signature as
            // MaxDate.
            [Register("getMinDate", "()Ljava/util/Calendar;", "GetGetMinDateHandler")]
            get
            {
                // Separate cached ID for getMinDate, resolved against class_ref.
                if (id_getMinDate == IntPtr.Zero)
                    id_getMinDate = JNIEnv.GetMethodID(class_ref, "getMinDate", "()Ljava/util/Calendar;");

                try
                {
                    // The returned local reference is owned by the new Calendar wrapper, and the
                    // same subclass check chooses virtual or nonvirtual dispatch.
                    if (GetType() == ThresholdType)
                        return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_getMinDate), JniHandleOwnership.TransferLocalRef);
                    else
                        return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar>(JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getMinDate", "()Ljava/util/Calendar;")), JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
            // Binds MinDate's setter to setMinDate(Calendar).
            [Register ("setMinDate", "(Ljava/util/Calendar;)V", "GetSetMinDate_Ljava_util_Calendar_Handler")]
            set
            {
                if (id_setMinDate_Ljava_util_Calendar_ == IntPtr.Zero)
                    id_setMinDate_Ljava_util_Calendar_ = JNIEnv.GetMethodID(class_ref, "setMinDate", "(Ljava/util/Calendar;)V");

                try
                {
                    JValue* __args = stackalloc JValue[1];
                    // The Calendar reference is packed as the only JNI argument.
                    __args[0] = new JValue(value);
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setMinDate_Ljava_util_Calendar_, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setMinDate", "(Ljava/util/Calendar;)V"), __args);
                }
                finally
                {
                    // KeepAlive appears only in setters that pass a reference type; the int
                    // setters leave their finally blocks empty.
                    GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// Connector for getMinHourHeight, cached after its first creation.
        /// </summary>
        static Delegate GetGetMinHourHeightHandler ()
        {
            if (cb_getMinHourHeight == null)
                cb_getMinHourHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMinHourHeight);
            return cb_getMinHourHeight;
        }

        /// <summary>
        /// Reads the managed MinHourHeight so that overrides apply, returning the int unchanged to
        /// Java.
        /// </summary>
        static int n_GetMinHourHeight (IntPtr jnienv, IntPtr native__this)
        {
            // The target handle is borrowed from the call frame, hence DoNotTransfer.
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.MinHourHeight;
        }

        /// <summary>
        /// Connector for setMinHourHeight, with an Action delegate taking one int.
        /// </summary>
        static Delegate GetSetMinHourHeight_IHandler ()
        {
            if (cb_setMinHourHeight_I == null)
                cb_setMinHourHeight_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMinHourHeight_I);
            return cb_setMinHourHeight_I;
        }

        /// <summary>
        /// Receives Java's int argument and forwards it through the virtual property.
        /// </summary>
        static void n_SetMinHourHeight_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.MinHourHeight = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getMinHourHeight' and count(parameter)=0]"
        public unsafe virtual int MinHourHeight
        {
            // Getter bound to getMinHourHeight, ()I.
            [Register("getMinHourHeight", "()I", "GetGetMinHourHeightHandler")]
            get
            {
                // The ID is cached after the first lookup.
                if (id_getMinHourHeight == IntPtr.Zero)
                    id_getMinHourHeight = JNIEnv.GetMethodID(class_ref, "getMinHourHeight", "()I");

                try
                {
                    // A primitive result is returned directly; only the dispatch mode depends on
                    // the runtime type.
                    if (GetType() == ThresholdType)
                        return JNIEnv.CallIntMethod(((global::Java.Lang.Object)this).Handle, id_getMinHourHeight);
                    else
                        return JNIEnv.CallNonvirtualIntMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getMinHourHeight", "()I"));
                }
                finally
                {
                }
            }
            // Setter bound to setMinHourHeight, (I)V.
            [Register("setMinHourHeight", "(I)V", "GetSetMinHourHeight_IHandler")]
            set
            {
                if (id_setMinHourHeight_I == IntPtr.Zero)
                    id_setMinHourHeight_I = JNIEnv.GetMethodID(class_ref, "setMinHourHeight", "(I)V");

                try
                {
                    // One-slot argument array on the stack.
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(value);
                    // A virtual call is made for the bound type, and a nonvirtual call on
                    // ThresholdClass for a managed subclass.
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setMinHourHeight_I, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setMinHourHeight", "(I)V"), __args);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector for getMinOverlappingMinutes, cached in cb_getMinOverlappingMinutes.
        /// </summary>
        static Delegate GetGetMinOverlappingMinutesHandler ()
        {
            if (cb_getMinOverlappingMinutes == null)
                cb_getMinOverlappingMinutes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMinOverlappingMinutes);
            return cb_getMinOverlappingMinutes;
        }

        /// <summary>
        /// Java's read of getMinOverlappingMinutes is answered by the managed property, so a
        /// subclass can supply its own value.
        /// </summary>
        static int n_GetMinOverlappingMinutes (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.MinOverlappingMinutes;
        }

        /// <summary>
        /// Connector for setMinOverlappingMinutes.
        /// </summary>
        static Delegate GetSetMinOverlappingMinutes_IHandler ()
        {
            if (cb_setMinOverlappingMinutes_I == null)
                cb_setMinOverlappingMinutes_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMinOverlappingMinutes_I);
            return cb_setMinOverlappingMinutes_I;
        }

        /// <summary>
        /// The int argument p0 passes unchanged into the managed setter.
        /// </summary>
        static void n_SetMinOverlappingMinutes_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.MinOverlappingMinutes = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getMinOverlappingMinutes' and count(parameter)=0]"
        public unsafe virtual int MinOverlappingMinutes
        {
            // Getter bound to getMinOverlappingMinutes, ()I.
            [Register("getMinOverlappingMinutes", "()I", "GetGetMinOverlappingMinutesHandler")]
            get
            {
                if (id_getMinOverlappingMinutes == IntPtr.Zero)
                    id_getMinOverlappingMinutes = JNIEnv.GetMethodID(class_ref, "getMinOverlappingMinutes", "()I");

                try
                {
                    // The result is an int, so no reference ownership is involved; the dispatch
                    // rule matches the other properties.
                    if (GetType() == ThresholdType)
                        return JNIEnv.CallIntMethod(((global::Java.Lang.Object)this).Handle, id_getMinOverlappingMinutes);
                    else
                        return JNIEnv.CallNonvirtualIntMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getMinOverlappingMinutes", "()I"));
                }
                finally
                {
                }
            }
            // Setter bound to setMinOverlappingMinutes, (I)V.
            [Register("setMinOverlappingMinutes", "(I)V", "GetSetMinOverlappingMinutes_IHandler")]
            set
            {
                if (id_setMinOverlappingMinutes_I == IntPtr.Zero)
                    id_setMinOverlappingMinutes_I = JNIEnv.GetMethodID(class_ref, "setMinOverlappingMinutes", "(I)V");

                try
                {
                    // An int argument in a stack JValue needs no KeepAlive afterwards.
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(value);
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setMinOverlappingMinutes_I, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setMinOverlappingMinutes", "(I)V"), __args);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector for getMonthChangeListener. Its Func returns an IntPtr because the result is
        /// an object reference.
        /// </summary>
        static Delegate GetGetMonthChangeListenerHandler ()
        {
            if (cb_getMonthChangeListener == null)
                cb_getMonthChangeListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMonthChangeListener);
            return cb_getMonthChangeListener;
        }

        /// <summary>
        /// Returns the managed listener to Java as a JNI handle.
        /// </summary>
        static IntPtr n_GetMonthChangeListener (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle gives Java a new local reference to the listener's Java peer.
            return JNIEnv.ToLocalJniHandle (__this.MonthChangeListener);
        }

        /// <summary>
        /// Connector for setMonthChangeListener; the long names encode the nested Java type
        /// MonthLoader$MonthChangeListener.
        /// </summary>
        static Delegate GetSetMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_Handler ()
        {
            if (cb_setMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_ == null)
                cb_setMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_);
            return cb_setMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_;
        }

        /// <summary>
        /// Java passes a raw listener handle, which must become a managed interface instance before
        /// the property can accept it.
        /// </summary>
        static void n_SetMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // GetObject with the interface type yields a managed object implementing
            // IMonthChangeListener for that Java handle. DoNotTransfer leaves the caller's
            // reference alone.
            global::Com.Taltetix.Weekview.MonthLoader.IMonthChangeListener p0 = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.MonthLoader.IMonthChangeListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            // Assigned through the virtual property, so an override of MonthChangeListener sees
            // listeners set from Java.
            __this.MonthChangeListener = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getMonthChangeListener' and count(parameter)=0]"
        public unsafe virtual global::Com.Taltetix.Weekview.MonthLoader.IMonthChangeListener? MonthChangeListener
        {
            // In the JNI signature, MonthLoader$MonthChangeListener is the nested type
            // MonthChangeListener declared inside MonthLoader.
            [Register("getMonthChangeListener", "()Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;", "GetGetMonthChangeListenerHandler")]
            get
            {
                if (id_getMonthChangeListener == IntPtr.Zero)
                    id_getMonthChangeListener = JNIEnv.GetMethodID(class_ref, "getMonthChangeListener", "()Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;");

                try
                {
                    // The returned local reference is wrapped as the listener interface, and the
                    // wrapper takes ownership of it.
                    if (GetType() == ThresholdType)
                        return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.MonthLoader.IMonthChangeListener>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_getMonthChangeListener), JniHandleOwnership.TransferLocalRef);
                    else
                        return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.MonthLoader.IMonthChangeListener>(JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getMonthChangeListener", "()Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;")), JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
            // Setter bound to setMonthChangeListener, which takes one listener and returns void.
            [Register("setMonthChangeListener", "(Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;)V", "GetSetMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_Handler")]
            set
            {
                if (id_setMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_ == IntPtr.Zero)
                    id_setMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_ = JNIEnv.GetMethodID(class_ref, "setMonthChangeListener", "(Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;)V");

                try
                {
                    JValue* __args = stackalloc JValue[1];
                    // The listener is passed by its JNI reference in the single argument slot.
                    __args[0] = new JValue(value);
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setMonthChangeListener", "(Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;)V"), __args);
                }
                finally
                {
                    // Keeps the listener's managed wrapper reachable until Java's setter has
                    // returned.
                    GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// Connector for getNewEventColor, whose Func returns an int.
        /// </summary>
        static Delegate GetGetNewEventColorHandler ()
        {
            if (cb_getNewEventColor == null)
                cb_getNewEventColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetNewEventColor);
            return cb_getNewEventColor;
        }

        /// <summary>
        /// The colour value travels as a plain Java int, so the managed property's value is
        /// returned as is.
        /// </summary>
        static int n_GetNewEventColor (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.NewEventColor;
        }

        /// <summary>
        /// Connector for setNewEventColor.
        /// </summary>
        static Delegate GetSetNewEventColor_IHandler ()
        {
            if (cb_setNewEventColor_I == null)
                cb_setNewEventColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetNewEventColor_I);
            return cb_setNewEventColor_I;
        }

        /// <summary>
        /// Java's int colour is assigned through the virtual NewEventColor setter.
        /// </summary>
        static void n_SetNewEventColor_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.NewEventColor = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getNewEventColor' and count(parameter)=0]"
        public unsafe virtual int NewEventColor
        {
            // Getter bound to getNewEventColor, ()I.
            [Register("getNewEventColor", "()I", "GetGetNewEventColorHandler")]
            get
            {
                if (id_getNewEventColor == IntPtr.Zero)
                    id_getNewEventColor = JNIEnv.GetMethodID(class_ref, "getNewEventColor", "()I");

                try
                {
                    // The same virtual/nonvirtual choice applies; the int result needs no
                    // wrapping.
                    if (GetType() == ThresholdType)
                        return JNIEnv.CallIntMethod(((global::Java.Lang.Object)this).Handle, id_getNewEventColor);
                    else
                        return JNIEnv.CallNonvirtualIntMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getNewEventColor", "()I"));
                }
                finally
                {
                }
            }
            // Setter bound to setNewEventColor, (I)V.
            [Register("setNewEventColor", "(I)V", "GetSetNewEventColor_IHandler")]
            set
            {
                if (id_setNewEventColor_I == IntPtr.Zero)
                    id_setNewEventColor_I = JNIEnv.GetMethodID(class_ref, "setNewEventColor", "(I)V");

                try
                {
                    JValue* __args = stackalloc JValue[1];
                    // For example, an int colour value such as 0 is placed in __args[0] unchanged
                    // for the Java setter.
                    __args[0] = new JValue(value);
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setNewEventColor_I, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setNewEventColor", "(I)V"), __args);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector for getNewEventIconDrawable; the result is an object handle, so the Func
        /// returns IntPtr.
        /// </summary>
        static Delegate GetGetNewEventIconDrawableHandler ()
        {
            if (cb_getNewEventIconDrawable == null)
                cb_getNewEventIconDrawable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNewEventIconDrawable);
            return cb_getNewEventIconDrawable;
        }

        /// <summary>
        /// Converts the managed Drawable from the property into a local JNI reference for Java.
        /// </summary>
        static IntPtr n_GetNewEventIconDrawable (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.NewEventIconDrawable);
        }

        /// <summary>
        /// Connector for setNewEventIconDrawable.
        /// </summary>
        static Delegate GetSetNewEventIconDrawable_Landroid_graphics_drawable_Drawable_Handler ()
        {
            if (cb_setNewEventIconDrawable_Landroid_graphics_drawable_Drawable_ == null)
                cb_setNewEventIconDrawable_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetNewEventIconDrawable_Landroid_graphics_drawable_Drawable_);
            return cb_setNewEventIconDrawable_Landroid_graphics_drawable_Drawable_;
        }

        /// <summary>
        /// Wraps the incoming Drawable handle without taking ownership, then assigns it through the
        /// virtual property.
        /// </summary>
        static void n_SetNewEventIconDrawable_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Graphics.Drawables.Drawable p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.NewEventIconDrawable = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getNewEventIconDrawable' and count(parameter)=0]"
        public unsafe virtual global::Android.Graphics.Drawables.Drawable? NewEventIconDrawable
        {
            // Getter bound to getNewEventIconDrawable, returning
            // android.graphics.drawable.Drawable.
            [Register("getNewEventIconDrawable", "()Landroid/graphics/drawable/Drawable;", "GetGetNewEventIconDrawableHandler")]
            get
            {
                if (id_getNewEventIconDrawable == IntPtr.Zero)
                    id_getNewEventIconDrawable = JNIEnv.GetMethodID(class_ref, "getNewEventIconDrawable", "()Landroid/graphics/drawable/Drawable;");

                try
                {
                    // The new Drawable wrapper owns the returned local reference.
                    if (GetType() == ThresholdType)
                        return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_getNewEventIconDrawable), JniHandleOwnership.TransferLocalRef);
                    else
                        return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable>(JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getNewEventIconDrawable", "()Landroid/graphics/drawable/Drawable;")), JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
            // Setter bound to setNewEventIconDrawable, taking one Drawable.
            [Register("setNewEventIconDrawable", "(Landroid/graphics/drawable/Drawable;)V", "GetSetNewEventIconDrawable_Landroid_graphics_drawable_Drawable_Handler")]
            set
            {
                if (id_setNewEventIconDrawable_Landroid_graphics_drawable_Drawable_ == IntPtr.Zero)
                    id_setNewEventIconDrawable_Landroid_graphics_drawable_Drawable_ = JNIEnv.GetMethodID(class_ref, "setNewEventIconDrawable", "(Landroid/graphics/drawable/Drawable;)V");

                try
                {
                    JValue* __args = stackalloc JValue[1];
                    // The Drawable travels to Java as a reference in the single JValue slot.
                    __args[0] = new JValue(value);
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setNewEventIconDrawable_Landroid_graphics_drawable_Drawable_, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setNewEventIconDrawable", "(Landroid/graphics/drawable/Drawable;)V"), __args);
                }
                finally
                {
                    // Keeps the Drawable wrapper alive for the duration of the Java call.
                    GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// The connectors and callbacks for NewEventId are marked Obsolete like the property. This
        /// is why reading or writing the obsolete NewEventId inside them does not raise
        /// obsolete-usage warnings.
        /// </summary>
        [Obsolete]
        static Delegate GetGetNewEventIdHandler ()
        {
            if (cb_getNewEventId == null)
                cb_getNewEventId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetNewEventId);
            return cb_getNewEventId;
        }

        /// <summary>
        /// Forwards Java's getNewEventId to the managed property, which is also marked obsolete.
        /// </summary>
        [Obsolete]
        static int n_GetNewEventId (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.NewEventId;
        }

        /// <summary>
        /// Connector for setNewEventId, cached like the others.
        /// </summary>
        [Obsolete]
        static Delegate GetSetNewEventId_IHandler ()
        {
            if (cb_setNewEventId_I == null)
                cb_setNewEventId_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetNewEventId_I);
            return cb_setNewEventId_I;
        }

        /// <summary>
        /// Passes Java's int through the obsolete NewEventId setter.
        /// </summary>
        [Obsolete]
        static void n_SetNewEventId_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.NewEventId = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getNewEventId' and count(parameter)=0]"
        [Obsolete("deprecated")]
        public unsafe virtual int NewEventId
        {
            // Getter bound to getNewEventId, ()I. C# callers of the property get an obsolete
            // warning with the message "deprecated".
            [Register("getNewEventId", "()I", "GetGetNewEventIdHandler")]
            get
            {
                if (id_getNewEventId == IntPtr.Zero)
                    id_getNewEventId = JNIEnv.GetMethodID(class_ref, "getNewEventId", "()I");

                try
                {
                    // The int result needs no wrapping; the dispatch rule is the same as for the
                    // other properties.
                    if (GetType() == ThresholdType)
                        return JNIEnv.CallIntMethod(((global::Java.Lang.Object)this).Handle, id_getNewEventId);
                    else
                        return JNIEnv.CallNonvirtualIntMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getNewEventId", "()I"));
                }
                finally
                {
                }
            }
            // Setter bound to setNewEventId, (I)V.
            [Register("setNewEventId", "(I)V", "GetSetNewEventId_IHandler")]
            set
            {
                if (id_setNewEventId_I == IntPtr.Zero)
                    id_setNewEventId_I = JNIEnv.GetMethodID(class_ref, "setNewEventId", "(I)V");

                try
                {
                    JValue* __args = stackalloc JValue[1];
                    // The int argument is held by value, so the finally block below stays empty.
                    __args[0] = new JValue(value);
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setNewEventId_I, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setNewEventId", "(I)V"), __args);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector for getNewEventIdentifier; its Func returns an IntPtr because a Java String is
        /// an object.
        /// </summary>
        static Delegate GetGetNewEventIdentifierHandler ()
        {
            if (cb_getNewEventIdentifier == null)
                cb_getNewEventIdentifier = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNewEventIdentifier);
            return cb_getNewEventIdentifier;
        }

        /// <summary>
        /// Answers Java's getNewEventIdentifier from the managed property.
        /// </summary>
        static IntPtr n_GetNewEventIdentifier (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // A .NET string has no Java peer, so NewString creates a java.lang.String from it and
            // returns that handle to Java.
            return JNIEnv.NewString (__this.NewEventIdentifier);
        }

        /// <summary>
        /// Connector for setNewEventIdentifier, taking a java.lang.String argument.
        /// </summary>
        static Delegate GetSetNewEventIdentifier_Ljava_lang_String_Handler ()
        {
            if (cb_setNewEventIdentifier_Ljava_lang_String_ == null)
                cb_setNewEventIdentifier_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetNewEventIdentifier_Ljava_lang_String_);
            return cb_setNewEventIdentifier_Ljava_lang_String_;
        }

        /// <summary>
        /// Receives the Java string handle as native_p0.
        /// </summary>
        static void n_SetNewEventIdentifier_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // GetString reads the Java string into a .NET string; DoNotTransfer leaves the
            // caller's reference untouched.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // Assigned through the virtual setter, so a managed override receives the identifier
            // set from Java.
            __this.NewEventIdentifier = p0;
        }
	}
}
