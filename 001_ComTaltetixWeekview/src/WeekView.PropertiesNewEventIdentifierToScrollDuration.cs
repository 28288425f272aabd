/*
 * Exposes a block of Java WeekView getters and setters to managed code as C# properties, and lets
 * Java call back into managed overrides of them. Each accessor looks up its Java method ID the
 * first time it is needed. It then calls the Java method virtually when the object's runtime type
 * is exactly ThresholdType, or nonvirtually on ThresholdClass for managed subclasses. For each int
 * property, static connector methods build and cache a delegate around an n_ method, which maps
 * the Java receiver to its managed WeekView and forwards to the property. Setters marshal their
 * one value into a one-element stack JValue array, and the string setter also creates and releases
 * a Java string reference.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Taltetix.Weekview
{
	public partial class WeekView
	{
        /// <summary>
        /// Wraps the Java string pair getNewEventIdentifier/setNewEventIdentifier; the property is
        /// marked unsafe because its setter builds the argument array with stackalloc.
        /// </summary>
        public virtual unsafe string NewEventIdentifier
        {
            // Register ties this getter to the Java method name and its JNI signature, no
            // arguments returning java.lang.String, and names the connector that supplies the
            // callback delegate when Java invokes the method on a managed subclass.
            [Register("getNewEventIdentifier", "()Ljava/lang/String;", "GetGetNewEventIdentifierHandler")]
            get
            {
                // The method ID is resolved against class_ref only while the cached field is still
                // zero; afterwards the stored ID is reused, so the lookup cost is paid once.
                if (id_getNewEventIdentifier == IntPtr.Zero)
                    id_getNewEventIdentifier = JNIEnv.GetMethodID(class_ref, "getNewEventIdentifier", "()Ljava/lang/String;");
                // For the exact ThresholdType a plain virtual JNI call is enough. A managed
                // subclass instead calls the Java implementation nonvirtually on ThresholdClass,
                // because a virtual call would reach the Java override that routes back into the
                // managed property and could loop. That branch resolves its method ID on every
                // call. The returned jstring is a local reference, and TransferLocalRef lets
                // GetString release it after copying the text into a .NET string.
                if (this.GetType() == ThresholdType)
                    return Android.Runtime.JNIEnv.GetString(Android.Runtime.JNIEnv.CallObjectMethod(this.Handle, id_getNewEventIdentifier), JniHandleOwnership.TransferLocalRef);
                else
                    return Android.Runtime.JNIEnv.GetString(Android.Runtime.JNIEnv.CallNonvirtualObjectMethod(this.Handle, this.ThresholdClass, Android.Runtime.JNIEnv.GetMethodID(this.ThresholdClass, "getNewEventIdentifier", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
            }
            // Signature "(Ljava/lang/String;)V": one java.lang.String argument and a void return.
            [Register("setNewEventIdentifier", "(Ljava/lang/String;)V", "GetSetNewEventIdentifier_Ljava_lang_String_Handler")]
            set
            {
                // The setter keeps its own cached ID, separate from the getter's, since the name
                // and signature differ.
                if (id_setNewEventIdentifier_Ljava_lang_String_ == IntPtr.Zero)
                    id_setNewEventIdentifier_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setNewEventIdentifier", "(Ljava/lang/String;)V");
                // NewString creates a Java string holding a copy of value as a local reference
                // that this method owns and must delete.
                IntPtr native_value = JNIEnv.NewString(value);
                // The try/finally makes sure the local reference is released even when the Java
                // call throws, so a failing set does not leave it behind.
                try
                {
                    // One JValue slot on the stack carries the single argument; the pointer is
                    // valid only until this method returns, which is enough because the JNI call
                    // completes before that.
                    JValue* __args = stackalloc JValue[1];
                    // The slot holds the Java string's reference handle, not the text, so
                    // native_value must stay live until the call below has finished.
                    __args[0] = new JValue(native_value);
                    // Same dispatch rule as the getter: the exact type calls virtually with the
                    // cached ID, subclasses call the Java base method nonvirtually.
                    if (this.GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(this.Handle, id_setNewEventIdentifier_Ljava_lang_String_, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(this.Handle, this.ThresholdClass, Android.Runtime.JNIEnv.GetMethodID(this.ThresholdClass, "setNewEventIdentifier", "(Ljava/lang/String;)V"), __args);
                }
                finally
                {
                    // Deleting the local reference does not free the string if the Java setter
                    // stored it, since Java then holds its own reference.
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getNewEventLengthInMinutes' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setNewEventLengthInMinutes' and count(parameter)=1 and parameter[1][@type='int']]"
        public virtual unsafe int NewEventLengthInMinutes
        {
            // Register maps this getter to getNewEventLengthInMinutes with signature "()I", no
            // arguments and an int result, and names GetGetNewEventLengthInMinutesHandler as the
            // connector for calls that start on the Java side.
            [Register("getNewEventLengthInMinutes", "()I", "GetGetNewEventLengthInMinutesHandler")]
            get
            {
                // A zero ID means the method has not been resolved yet; the first read fills the
                // cache.
                if (id_getNewEventLengthInMinutes == IntPtr.Zero)
                    id_getNewEventLengthInMinutes = JNIEnv.GetMethodID(class_ref, "getNewEventLengthInMinutes", "()I");

                // Virtual call for the exact bound type, nonvirtual call on ThresholdClass for
                // subclasses so the Java code runs instead of the override that forwards back
                // here. The jint result needs no conversion.
                if (GetType() == ThresholdType)
                    return JNIEnv.CallIntMethod(Handle, id_getNewEventLengthInMinutes);
                else
                    return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getNewEventLengthInMinutes", "()I"));
            }
            // Signature "(I)V": one int argument, void return.
            [Register("setNewEventLengthInMinutes", "(I)V", "GetSetNewEventLengthInMinutes_IHandler")]
            set
            {
                // Cached separately from the getter's ID because it names a different Java method.
                if (id_setNewEventLengthInMinutes_I == IntPtr.Zero)
                    id_setNewEventLengthInMinutes_I = JNIEnv.GetMethodID(class_ref, "setNewEventLengthInMinutes", "(I)V");

                // Unlike the string setter, an int creates no Java reference, so there is nothing
                // to release afterwards and no try/finally is needed.
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue (value);

                // Setting 60, for example, stores 60 in __args[0], and either branch passes it
                // unchanged to setNewEventLengthInMinutes.
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_setNewEventLengthInMinutes_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setNewEventLengthInMinutes", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Holds the delegate built on first request. A static field keeps it reachable for as long
        /// as native code may call it, and later requests return the same instance.
        /// </summary>
        static Delegate cb_getNewEventLengthInMinutes;
        /// <summary>
        /// Connector named in the getter's Register attribute; it wraps
        /// n_GetNewEventLengthInMinutes with JNINativeWrapper.CreateDelegate on first use and then
        /// returns the cached delegate.
        /// </summary>
        static Delegate GetGetNewEventLengthInMinutesHandler()
        {
            if (cb_getNewEventLengthInMinutes == null)
                cb_getNewEventLengthInMinutes = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetNewEventLengthInMinutes);
            return cb_getNewEventLengthInMinutes;
        }

        /// <summary>
        /// Runs when Java calls getNewEventLengthInMinutes on a WeekView whose managed type is
        /// being called back; jnienv is the JNI environment pointer and native__this the Java
        /// receiver.
        /// </summary>
        static int n_GetNewEventLengthInMinutes(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer because the receiver reference belongs to the calling Java frame;
            // GetObject finds or creates the managed peer and must not release that reference.
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Reads through the virtual property, so a subclass override runs; an override that
            // calls base reaches Java again through the nonvirtual branch.
            return __this.NewEventLengthInMinutes;
        }

        /// <summary>
        /// Cached setter callback, created once and then reused.
        /// </summary>
        static Delegate cb_setNewEventLengthInMinutes_I;
        /// <summary>
        /// Connector named in the setter's Register attribute; Action&lt;IntPtr, IntPtr, int&gt;
        /// matches "(I)V" plus the environment and receiver pointers.
        /// </summary>
        static Delegate GetSetNewEventLengthInMinutes_IHandler()
        {
            if (cb_setNewEventLengthInMinutes_I == null)
                cb_setNewEventLengthInMinutes_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetNewEventLengthInMinutes_I);
            return cb_setNewEventLengthInMinutes_I;
        }

        /// <summary>
        /// Java-to-managed setter callback carrying the int Java passed.
        /// </summary>
        static void n_SetNewEventLengthInMinutes_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Assigning through the property lets a managed override see the value first, and
            // decide whether the Java setter runs at all.
            __this.NewEventLengthInMinutes = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getNewEventTimeResolutionInMinutes' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setNewEventTimeResolutionInMinutes' and count(parameter)=1 and parameter[1][@type='int']]"
        public virtual unsafe int NewEventTimeResolutionInMinutes
        {
            // Same lookup and dispatch as NewEventLengthInMinutes; the int goes through as is, so
            // any range rule can only live in the Java methods.
            [Register("getNewEventTimeResolutionInMinutes", "()I", "GetGetNewEventTimeResolutionInMinutesHandler")]
            get
            {
                if (id_getNewEventTimeResolutionInMinutes == IntPtr.Zero)
                    id_getNewEventTimeResolutionInMinutes = JNIEnv.GetMethodID(class_ref, "getNewEventTimeResolutionInMinutes", "()I");

                // A managed subclass of WeekView takes the else branch, which resolves the method
                // ID against ThresholdClass again on every read.
                if (GetType() == ThresholdType)
                    return JNIEnv.CallIntMethod(Handle, id_getNewEventTimeResolutionInMinutes);
                else
                    return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getNewEventTimeResolutionInMinutes", "()I"));
            }
            // Setter registration; its connector below supplies the callback for Java-side calls.
            [Register("setNewEventTimeResolutionInMinutes", "(I)V", "GetSetNewEventTimeResolutionInMinutes_IHandler")]
            set
            {
                if (id_setNewEventTimeResolutionInMinutes_I == IntPtr.Zero)
                    id_setNewEventTimeResolutionInMinutes_I = JNIEnv.GetMethodID(class_ref, "setNewEventTimeResolutionInMinutes", "(I)V");

                // One stack slot, filled with the new resolution value.
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue (value);

                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_setNewEventTimeResolutionInMinutes_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setNewEventTimeResolutionInMinutes", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Delegate cache for the getter callback; stays null until the connector is first asked
        /// for it.
        /// </summary>
        static Delegate cb_getNewEventTimeResolutionInMinutes;
        /// <summary>
        /// Builds the wrapped delegate once, then returns the same instance.
        /// </summary>
        static Delegate GetGetNewEventTimeResolutionInMinutesHandler()
        {
            if (cb_getNewEventTimeResolutionInMinutes == null)
                cb_getNewEventTimeResolutionInMinutes = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetNewEventTimeResolutionInMinutes);
            return cb_getNewEventTimeResolutionInMinutes;
        }

        /// <summary>
        /// Resolves the managed WeekView for the Java receiver and returns its property value to
        /// Java as a jint.
        /// </summary>
        static int n_GetNewEventTimeResolutionInMinutes(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.NewEventTimeResolutionInMinutes;
        }

        static Delegate cb_setNewEventTimeResolutionInMinutes_I;
        /// <summary>
        /// Same lazy-creation rule as the getter's connector, for the setter callback.
        /// </summary>
        static Delegate GetSetNewEventTimeResolutionInMinutes_IHandler()
        {
            if (cb_setNewEventTimeResolutionInMinutes_I == null)
                cb_setNewEventTimeResolutionInMinutes_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetNewEventTimeResolutionInMinutes_I);
            return cb_setNewEventTimeResolutionInMinutes_I;
        }

        /// <summary>
        /// Forwards the int Java supplied into the managed setter.
        /// </summary>
        static void n_SetNewEventTimeResolutionInMinutes_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.NewEventTimeResolutionInMinutes = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getNowLineColor' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setNowLineColor' and count(parameter)=1 and parameter[1][@type='int']]"
        public virtual unsafe int NowLineColor
        {
            // Wraps get/setNowLineColor; the value crosses JNI as a plain int in both directions
            // with no conversion here.
            [Register("getNowLineColor", "()I", "GetGetNowLineColorHandler")]
            get
            {
                if (id_getNowLineColor == IntPtr.Zero)
                    id_getNowLineColor = JNIEnv.GetMethodID(class_ref, "getNowLineColor", "()I");

                // Exact type calls virtually with the cached ID; otherwise the ThresholdClass
                // implementation is called directly.
                if (GetType() == ThresholdType)
                    return JNIEnv.CallIntMethod(Handle, id_getNowLineColor);
                else
                    return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getNowLineColor", "()I"));
            }
            // Setter registration with signature "(I)V".
            [Register("setNowLineColor", "(I)V", "GetSetNowLineColor_IHandler")]
            set
            {
                if (id_setNowLineColor_I == IntPtr.Zero)
                    id_setNowLineColor_I = JNIEnv.GetMethodID(class_ref, "setNowLineColor", "(I)V");

                // The value is copied into the single stack slot before either call below.
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue (value);

                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_setNowLineColor_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setNowLineColor", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Cached getter callback delegate for NowLineColor.
        /// </summary>
        static Delegate cb_getNowLineColor;
        static Delegate GetGetNowLineColorHandler()
        {
            if (cb_getNowLineColor == null)
                cb_getNowLineColor = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetNowLineColor);
            return cb_getNowLineColor;
        }

        /// <summary>
        /// Callback from Java; the receiver reference is borrowed, not taken over.
        /// </summary>
        static int n_GetNowLineColor(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.NowLineColor;
        }

        static Delegate cb_setNowLineColor_I;
        /// <summary>
        /// Lazily creates and caches the setter callback delegate.
        /// </summary>
        static Delegate GetSetNowLineColor_IHandler()
        {
            if (cb_setNowLineColor_I == null)
                cb_setNowLineColor_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetNowLineColor_I);
            return cb_setNowLineColor_I;
        }

        /// <summary>
        /// Writes the color int through the managed property so any override sees it.
        /// </summary>
        static void n_SetNowLineColor_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.NowLineColor = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getNowLineThickness' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setNowLineThickness' and count(parameter)=1 and parameter[1][@type='int']]"
        public virtual unsafe int NowLineThickness
        {
            // Wraps get/setNowLineThickness with the same lazy ID cache and type-based dispatch.
            [Register("getNowLineThickness", "()I", "GetGetNowLineThicknessHandler")]
            get
            {
                if (id_getNowLineThickness == IntPtr.Zero)
                    id_getNowLineThickness = JNIEnv.GetMethodID(class_ref, "getNowLineThickness", "()I");

                // Returns the Java int unchanged; no unit conversion happens in this wrapper.
                if (GetType() == ThresholdType)
                    return JNIEnv.CallIntMethod(Handle, id_getNowLineThickness);
                else
                    return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getNowLineThickness", "()I"));
            }
            // Setter registration; the connector GetSetNowLineThickness_IHandler is defined below.
            [Register("setNowLineThickness", "(I)V", "GetSetNowLineThickness_IHandler")]
            set
            {
                if (id_setNowLineThickness_I == IntPtr.Zero)
                    id_setNowLineThickness_I = JNIEnv.GetMethodID(class_ref, "setNowLineThickness", "(I)V");

                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue (value);

                // The else branch looks up the method ID on ThresholdClass on each call rather
                // than using the cached one.
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_setNowLineThickness_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setNowLineThickness", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Stays null until Java first needs the getter callback.
        /// </summary>
        static Delegate cb_getNowLineThickness;
        static Delegate GetGetNowLineThicknessHandler()
        {
            if (cb_getNowLineThickness == null)
                cb_getNowLineThickness = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetNowLineThickness);
            return cb_getNowLineThickness;
        }

        /// <summary>
        /// Maps native__this to its managed peer and reads the thickness.
        /// </summary>
        static int n_GetNowLineThickness(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.NowLineThickness;
        }

        static Delegate cb_setNowLineThickness_I;
        /// <summary>
        /// Creates the setter callback on first request and reuses it after.
        /// </summary>
        static Delegate GetSetNowLineThickness_IHandler()
        {
            if (cb_setNowLineThickness_I == null)
                cb_setNowLineThickness_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetNowLineThickness_I);
            return cb_setNowLineThickness_I;
        }

        /// <summary>
        /// Passes the thickness from Java into the managed setter.
        /// </summary>
        static void n_SetNowLineThickness_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.NowLineThickness = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getNumberOfVisibleDays' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setNumberOfVisibleDays' and count(parameter)=1 and parameter[1][@type='int']]"
        public virtual unsafe int NumberOfVisibleDays
        {
            // Wraps get/setNumberOfVisibleDays; RealNumberOfVisibleDays below is a separate Java
            // getter, and this wrapper does not relate the two values.
            [Register("getNumberOfVisibleDays", "()I", "GetGetNumberOfVisibleDaysHandler")]
            get
            {
                if (id_getNumberOfVisibleDays == IntPtr.Zero)
                    id_getNumberOfVisibleDays = JNIEnv.GetMethodID(class_ref, "getNumberOfVisibleDays", "()I");

                // Exact type goes straight to the cached ID; subclasses call the Java method
                // nonvirtually.
                if (GetType() == ThresholdType)
                    return JNIEnv.CallIntMethod(Handle, id_getNumberOfVisibleDays);
                else
                    return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getNumberOfVisibleDays", "()I"));
            }
            // Setter registration for the visible day count.
            [Register("setNumberOfVisibleDays", "(I)V", "GetSetNumberOfVisibleDays_IHandler")]
            set
            {
                if (id_setNumberOfVisibleDays_I == IntPtr.Zero)
                    id_setNumberOfVisibleDays_I = JNIEnv.GetMethodID(class_ref, "setNumberOfVisibleDays", "(I)V");

                // The day count is placed in the one-element stack array.
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue (value);

                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_setNumberOfVisibleDays_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setNumberOfVisibleDays", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Cached getter callback for NumberOfVisibleDays.
        /// </summary>
        static Delegate cb_getNumberOfVisibleDays;
        static Delegate GetGetNumberOfVisibleDaysHandler()
        {
            if (cb_getNumberOfVisibleDays == null)
                cb_getNumberOfVisibleDays = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetNumberOfVisibleDays);
            return cb_getNumberOfVisibleDays;
        }

        /// <summary>
        /// Returns the managed property's value to the Java caller.
        /// </summary>
        static int n_GetNumberOfVisibleDays(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.NumberOfVisibleDays;
        }

        static Delegate cb_setNumberOfVisibleDays_I;
        /// <summary>
        /// Same once-only delegate creation for the setter.
        /// </summary>
        static Delegate GetSetNumberOfVisibleDays_IHandler()
        {
            if (cb_setNumberOfVisibleDays_I == null)
                cb_setNumberOfVisibleDays_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetNumberOfVisibleDays_I);
            return cb_setNumberOfVisibleDays_I;
        }

        /// <summary>
        /// Forwards the Java argument into NumberOfVisibleDays.
        /// </summary>
        static void n_SetNumberOfVisibleDays_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.NumberOfVisibleDays = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getOverlappingEventGap' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setOverlappingEventGap' and count(parameter)=1 and parameter[1][@type='int']]"
        public virtual unsafe int OverlappingEventGap
        {
            // Wraps get/setOverlappingEventGap with the same pattern as the properties above.
            [Register("getOverlappingEventGap", "()I", "GetGetOverlappingEventGapHandler")]
            get
            {
                if (id_getOverlappingEventGap == IntPtr.Zero)
                    id_getOverlappingEventGap = JNIEnv.GetMethodID(class_ref, "getOverlappingEventGap", "()I");

                // The getter's method ID is cached in id_getOverlappingEventGap after the first
                // lookup.
                if (GetType() == ThresholdType)
                    return JNIEnv.CallIntMethod(Handle, id_getOverlappingEventGap);
                else
                    return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getOverlappingEventGap", "()I"));
            }
            // Setter registration for the gap value.
            [Register("setOverlappingEventGap", "(I)V", "GetSetOverlappingEventGap_IHandler")]
            set
            {
                if (id_setOverlappingEventGap_I == IntPtr.Zero)
                    id_setOverlappingEventGap_I = JNIEnv.GetMethodID(class_ref, "setOverlappingEventGap", "(I)V");

                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue (value);

                // Both branches pass the same one-slot argument array.
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_setOverlappingEventGap_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setOverlappingEventGap", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Delegate cache for the getter callback.
        /// </summary>
        static Delegate cb_getOverlappingEventGap;
        static Delegate GetGetOverlappingEventGapHandler()
        {
            if (cb_getOverlappingEventGap == null)
                cb_getOverlappingEventGap = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetOverlappingEventGap);
            return cb_getOverlappingEventGap;
        }

        /// <summary>
        /// Reads the gap through the managed property.
        /// </summary>
        static int n_GetOverlappingEventGap(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.OverlappingEventGap;
        }

        static Delegate cb_setOverlappingEventGap_I;
        /// <summary>
        /// Builds the setter callback delegate on first use.
        /// </summary>
        static Delegate GetSetOverlappingEventGap_IHandler()
        {
            if (cb_setOverlappingEventGap_I == null)
                cb_setOverlappingEventGap_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetOverlappingEventGap_I);
            return cb_setOverlappingEventGap_I;
        }

        /// <summary>
        /// Writes the Java-supplied gap into the managed property.
        /// </summary>
        static void n_SetOverlappingEventGap_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OverlappingEventGap = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getPastBackgroundColor' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setPastBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
        public virtual unsafe int PastBackgroundColor
        {
            // Wraps get/setPastBackgroundColor; the color is passed as a raw int.
            [Register("getPastBackgroundColor", "()I", "GetGetPastBackgroundColorHandler")]
            get
            {
                if (id_getPastBackgroundColor == IntPtr.Zero)
                    id_getPastBackgroundColor = JNIEnv.GetMethodID(class_ref, "getPastBackgroundColor", "()I");

                // Dispatch chooses virtual or nonvirtual call by comparing the runtime type with
                // ThresholdType.
                if (GetType() == ThresholdType)
                    return JNIEnv.CallIntMethod(Handle, id_getPastBackgroundColor);
                else
                    return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getPastBackgroundColor", "()I"));
            }
            // Setter registration for the past background color.
            [Register("setPastBackgroundColor", "(I)V", "GetSetPastBackgroundColor_IHandler")]
            set
            {
                if (id_setPastBackgroundColor_I == IntPtr.Zero)
                    id_setPastBackgroundColor_I = JNIEnv.GetMethodID(class_ref, "setPastBackgroundColor", "(I)V");

                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue (value);

                // Same two-branch dispatch as the getter, with the value in __args.
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_setPastBackgroundColor_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setPastBackgroundColor", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Cached getter callback for PastBackgroundColor.
        /// </summary>
        static Delegate cb_getPastBackgroundColor;
        static Delegate GetGetPastBackgroundColorHandler()
        {
            if (cb_getPastBackgroundColor == null)
                cb_getPastBackgroundColor = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetPastBackgroundColor);
            return cb_getPastBackgroundColor;
        }

        /// <summary>
        /// Borrowed receiver reference, resolved to the managed WeekView.
        /// </summary>
        static int n_GetPastBackgroundColor(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.PastBackgroundColor;
        }

        static Delegate cb_setPastBackgroundColor_I;
        /// <summary>
        /// Creates the setter delegate once.
        /// </summary>
        static Delegate GetSetPastBackgroundColor_IHandler()
        {
            if (cb_setPastBackgroundColor_I == null)
                cb_setPastBackgroundColor_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetPastBackgroundColor_I);
            return cb_setPastBackgroundColor_I;
        }

        /// <summary>
        /// Forwards the color int into the managed setter.
        /// </summary>
        static void n_SetPastBackgroundColor_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.PastBackgroundColor = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getPastWeekendBackgroundColor' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setPastWeekendBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
        public virtual unsafe int PastWeekendBackgroundColor
        {
            // Wraps get/setPastWeekendBackgroundColor, a separate Java property from
            // PastBackgroundColor.
            [Register("getPastWeekendBackgroundColor", "()I", "GetGetPastWeekendBackgroundColorHandler")]
            get
            {
                if (id_getPastWeekendBackgroundColor == IntPtr.Zero)
                    id_getPastWeekendBackgroundColor = JNIEnv.GetMethodID(class_ref, "getPastWeekendBackgroundColor", "()I");

                // Exact type uses the cached ID; subclasses call ThresholdClass's method directly.
                if (GetType() == ThresholdType)
                    return JNIEnv.CallIntMethod(Handle, id_getPastWeekendBackgroundColor);
                else
                    return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getPastWeekendBackgroundColor", "()I"));
            }
            // Setter registration for the weekend color.
            [Register("setPastWeekendBackgroundColor", "(I)V", "GetSetPastWeekendBackgroundColor_IHandler")]
            set
            {
                if (id_setPastWeekendBackgroundColor_I == IntPtr.Zero)
                    id_setPastWeekendBackgroundColor_I = JNIEnv.GetMethodID(class_ref, "setPastWeekendBackgroundColor", "(I)V");

                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue (value);

                // The stack slot set just above is passed in either branch.
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_setPastWeekendBackgroundColor_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setPastWeekendBackgroundColor", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Cached getter callback for the weekend color.
        /// </summary>
        static Delegate cb_getPastWeekendBackgroundColor;
        static Delegate GetGetPastWeekendBackgroundColorHandler()
        {
            if (cb_getPastWeekendBackgroundColor == null)
                cb_getPastWeekendBackgroundColor = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetPastWeekendBackgroundColor);
            return cb_getPastWeekendBackgroundColor;
        }

        /// <summary>
        /// Returns the managed value of PastWeekendBackgroundColor to Java.
        /// </summary>
        static int n_GetPastWeekendBackgroundColor(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.PastWeekendBackgroundColor;
        }

        static Delegate cb_setPastWeekendBackgroundColor_I;
        /// <summary>
        /// Once-only creation of the setter callback delegate.
        /// </summary>
        static Delegate GetSetPastWeekendBackgroundColor_IHandler()
        {
            if (cb_setPastWeekendBackgroundColor_I == null)
                cb_setPastWeekendBackgroundColor_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetPastWeekendBackgroundColor_I);
            return cb_setPastWeekendBackgroundColor_I;
        }

        /// <summary>
        /// Writes the Java-supplied color into the managed property.
        /// </summary>
        static void n_SetPastWeekendBackgroundColor_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.PastWeekendBackgroundColor = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getRealNumberOfVisibleDays' and count(parameter)=0]"
        public virtual int RealNumberOfVisibleDays
        {
            // Read-only: only a getter and a getter callback exist, and the property is not unsafe
            // because it builds no argument array.
            [Register("getRealNumberOfVisibleDays", "()I", "GetGetRealNumberOfVisibleDaysHandler")]
            get
            {
                if (id_getRealNumberOfVisibleDays == IntPtr.Zero)
                    id_getRealNumberOfVisibleDays = JNIEnv.GetMethodID(class_ref, "getRealNumberOfVisibleDays", "()I");

                // Same dispatch as the other getters, with the result returned unchanged.
                if (GetType() == ThresholdType)
                    return JNIEnv.CallIntMethod(Handle, id_getRealNumberOfVisibleDays);
                else
                    return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getRealNumberOfVisibleDays", "()I"));
            }
        }

        /// <summary>
        /// Cached getter callback for RealNumberOfVisibleDays.
        /// </summary>
        static Delegate cb_getRealNumberOfVisibleDays;
        static Delegate GetGetRealNumberOfVisibleDaysHandler()
        {
            if (cb_getRealNumberOfVisibleDays == null)
                cb_getRealNumberOfVisibleDays = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetRealNumberOfVisibleDays);
            return cb_getRealNumberOfVisibleDays;
        }

        /// <summary>
        /// Reads the read-only property for the Java caller.
        /// </summary>
        static int n_GetRealNumberOfVisibleDays(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.RealNumberOfVisibleDays;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getScrollDuration' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setScrollDuration' and count(parameter)=1 and parameter[1][@type='int']]"
        public virtual unsafe int ScrollDuration
        {
            // Wraps get/setScrollDuration with the same lazy ID cache and dispatch rule.
            [Register("getScrollDuration", "()I", "GetGetScrollDurationHandler")]
            get
            {
                if (id_getScrollDuration == IntPtr.Zero)
                    id_getScrollDuration = JNIEnv.GetMethodID(class_ref, "getScrollDuration", "()I");

                // Virtual call for the exact type, nonvirtual on ThresholdClass for subclasses.
                if (GetType() == ThresholdType)
                    return JNIEnv.CallIntMethod(Handle, id_getScrollDuration);
                else
                    return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getScrollDuration", "()I"));
            }
            // Setter registration for the scroll duration.
            [Register("setScrollDuration", "(I)V", "GetSetScrollDuration_IHandler")]
            set
            {
                if (id_setScrollDuration_I == IntPtr.Zero)
                    id_setScrollDuration_I = JNIEnv.GetMethodID(class_ref, "setScrollDuration", "(I)V");

                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue (value);

                // The single int argument goes to setScrollDuration in either branch.
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_setScrollDuration_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setScrollDuration", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Cached getter callback for ScrollDuration.
        /// </summary>
        static Delegate cb_getScrollDuration;
        static Delegate GetGetScrollDurationHandler()
        {
            if (cb_getScrollDuration == null)
                cb_getScrollDuration = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetScrollDuration);
            return cb_getScrollDuration;
        }

        /// <summary>
        /// Resolves the receiver's managed peer and returns its duration.
        /// </summary>
        static int n_GetScrollDuration(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.ScrollDuration;
        }

        static Delegate cb_setScrollDuration_I;
        /// <summary>
        /// Creates the setter callback on first request.
        /// </summary>
        static Delegate GetSetScrollDuration_IHandler()
        {
            if (cb_setScrollDuration_I == null)
                cb_setScrollDuration_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetScrollDuration_I);
            return cb_setScrollDuration_I;
        }

        /// <summary>
        /// Final setter callback; it hands the Java int to the managed ScrollDuration setter.
        /// </summary>
        static void n_SetScrollDuration_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ScrollDuration = p0;
        }
    }
}
