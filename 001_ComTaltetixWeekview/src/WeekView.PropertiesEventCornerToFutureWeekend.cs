/*
 * Exposes a Java week-view widget's settings as managed properties on WeekView: event styling,
 * first day of week, first visible day and hour, future and weekend background colors, and a
 * long-press listener. It also lets Java call into managed overrides of those same properties. For
 * managed-to-Java calls, each getter or setter finds a JNI method ID once and caches it in a
 * static id_ field. It then calls the Java method virtually when the object's exact type is
 * ThresholdType, and nonvirtually on ThresholdClass otherwise. For Java-to-managed calls, each
 * Get…Handler builds its delegate once into a static cb_ field around an n_ method. That n_ method
 * turns the raw JNI this-pointer back into the managed WeekView and reads or writes the property.
 */
using System;
using Android.Runtime;

namespace Com.Taltetix.Weekview
{
    public partial class WeekView : global::Android.Views.View {
        // This field applies to getEventCornerRadius and its corresponding setEventCornerRadius.
        // Metadata.xml XPath field reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/attribute[@name='eventCornerRadius']"
        public virtual unsafe int EventCornerRadius {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getEventCornerRadius' and count(parameter)=0]"
            [Register ("getEventCornerRadius", "()I", "GetGetEventCornerRadiusHandler")]
            get {
                // The ID is looked up only while the static field still holds IntPtr.Zero,
                // resolved against class_ref; every later read reuses the cached value.
                if (id_getEventCornerRadius == IntPtr.Zero)
                    id_getEventCornerRadius = JNIEnv.GetMethodID (class_ref, "getEventCornerRadius", "()I");
                // When the exact runtime type equals ThresholdType, a plain virtual JNI call is
                // made. Any other type, such as a managed subclass, calls the Java implementation
                // on ThresholdClass nonvirtually instead. Otherwise a managed override that calls
                // the base property would be routed through Java back into itself.
                if (((object) this).GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod (Handle, id_getEventCornerRadius);
                else
                    return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getEventCornerRadius", "()I"));
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setEventCornerRadius' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register ("setEventCornerRadius", "(I)V", "GetSetEventCornerRadius_IHandler")]
            set {
                // The setter keeps its own ID field with the _I suffix because "(I)V" (one int in,
                // nothing back) names a different JNI method than the "()I" getter.
                if (id_setEventCornerRadius_I == IntPtr.Zero)
                    id_setEventCornerRadius_I = JNIEnv.GetMethodID (class_ref, "setEventCornerRadius", "(I)V");
                // A one-slot argument array is placed on the stack. It lasts only for this setter
                // call, and both JNI calls below return before the setter does.
                JValue* __args = stackalloc JValue [1];
                // The int is wrapped as given. Nothing here checks its range, so a value like -4
                // reaches the Java setter unchanged.
                __args [0] = new JValue (value);
                // Dispatch follows the same rule as the getter: a virtual call with the cached ID,
                // or a nonvirtual call on ThresholdClass for any other runtime type.
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (  Handle, id_setEventCornerRadius_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEventCornerRadius", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Caches the delegate that Java's getEventLongPressListener is bound to. It stays null
        /// until the first request, and from then on the same delegate object is returned.
        /// </summary>
        static Delegate? cb_getEventLongPressListener;
#pragma warning disable 0169
        /// <summary>
        /// This name is the third argument of the Register attribute on the EventLongPressListener
        /// getter. The runtime finds the handler through that attribute rather than through a
        /// direct call.
        /// </summary>
        static Delegate GetGetEventLongPressListenerHandler ()
        {
            // The Func shape (env, this, returned handle) matches a JNI native that takes two
            // pointers and returns an object reference as an IntPtr.
            if (cb_getEventLongPressListener == null)
                cb_getEventLongPressListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEventLongPressListener);
            return cb_getEventLongPressListener;
        }

        /// <summary>
        /// Called from Java: jnienv is the calling thread's JNI environment and native__this is the
        /// Java peer. The listener goes back as a JNI handle, not as a managed object.
        /// </summary>
        static IntPtr n_GetEventLongPressListener (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer leaves the this-reference with the JNI caller, so the lookup neither
            // takes nor releases it. The ! only quiets the compiler's null warning.
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Reading the property goes through managed virtual dispatch, so a subclass override
            // supplies the listener. ToLocalJniHandle then turns it into a local reference that
            // Java receives as the return value.
            return JNIEnv.ToLocalJniHandle (__this.EventLongPressListener);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the delegate for Java's setEventLongPressListener. The long suffix spells out the
        /// JNI parameter type, so each overload gets a distinct field.
        /// </summary>
        static Delegate? cb_setEventLongPressListener_Lcom_taltetix_weekview_WeekView_EventLongPressListener_;
#pragma warning disable 0169
        static Delegate GetSetEventLongPressListener_Lcom_taltetix_weekview_WeekView_EventLongPressListener_Handler ()
        {
            // Action<IntPtr, IntPtr, IntPtr> carries env, this and the listener reference, and
            // returns nothing, matching the "(…)V" descriptor.
            if (cb_setEventLongPressListener_Lcom_taltetix_weekview_WeekView_EventLongPressListener_ == null)
                cb_setEventLongPressListener_Lcom_taltetix_weekview_WeekView_EventLongPressListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetEventLongPressListener_Lcom_taltetix_weekview_WeekView_EventLongPressListener_);
            return cb_setEventLongPressListener_Lcom_taltetix_weekview_WeekView_EventLongPressListener_;
        }

        /// <summary>
        /// Java calls this when setEventLongPressListener is invoked on the peer of a managed
        /// WeekView.
        /// </summary>
        static void n_SetEventLongPressListener_Lcom_taltetix_weekview_WeekView_EventLongPressListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // The peer is resolved without taking ownership, as in the getter callback.
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The argument reference also belongs to Java, hence DoNotTransfer. p0 is nullable
            // because Java may pass null, and that null is assigned as is.
            global::Com.Taltetix.Weekview.WeekView.IEventLongPressListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEventLongPressListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            // Assigning through the managed property lets an override run. Without one, the setter
            // forwards to Java nonvirtually, so control does not return here.
            __this.EventLongPressListener = p0;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getEventLongPressListener' and count(parameter)=0]"
        public virtual unsafe global::Com.Taltetix.Weekview.WeekView.IEventLongPressListener EventLongPressListener {
            // Register binds this getter to getEventLongPressListener with a descriptor that
            // returns the nested type WeekView$EventLongPressListener, where $ separates the outer
            // class from the nested one. It names GetGetEventLongPressListenerHandler as the
            // factory for the reverse call.
            [Register ("getEventLongPressListener", "()Lcom/taltetix/weekview/WeekView$EventLongPressListener;", "GetGetEventLongPressListenerHandler")]
            get {
                // The ID is resolved from class_ref once and then kept in the static field for all
                // instances.
                if (id_getEventLongPressListener == IntPtr.Zero)
                    id_getEventLongPressListener = JNIEnv.GetMethodID (class_ref, "getEventLongPressListener", "()Lcom/taltetix/weekview/WeekView$EventLongPressListener;");
                // CallObjectMethod returns a local reference, and TransferLocalRef gives it to
                // GetObject, which releases it once the wrapper is built. The trailing ! removes
                // only the compiler warning, so a null from Java still comes back as null.
                if (((object) this).GetType () == ThresholdType)
                    return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEventLongPressListener> (JNIEnv.CallObjectMethod (Handle, id_getEventLongPressListener), JniHandleOwnership.TransferLocalRef)!;
                else
                    return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEventLongPressListener> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getEventLongPressListener", "()Lcom/taltetix/weekview/WeekView$EventLongPressListener;")), JniHandleOwnership.TransferLocalRef)!;
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setEventLongPressListener' and count(parameter)=1 and parameter[1][@type='com.taltetix.weekview.WeekView.EventLongPressListener']]"
            [Register ("setEventLongPressListener", "(Lcom/taltetix/weekview/WeekView$EventLongPressListener;)V", "GetSetEventLongPressListener_Lcom_taltetix_weekview_WeekView_EventLongPressListener_Handler")]
            set {
                // The setter ID is cached separately from the getter's because its descriptor
                // takes one EventLongPressListener argument and returns void.
                if (id_setEventLongPressListener_Lcom_taltetix_weekview_WeekView_EventLongPressListener_ == IntPtr.Zero)
                    id_setEventLongPressListener_Lcom_taltetix_weekview_WeekView_EventLongPressListener_ = JNIEnv.GetMethodID (class_ref, "setEventLongPressListener", "(Lcom/taltetix/weekview/WeekView$EventLongPressListener;)V");
                // One stack slot is enough for the single listener argument.
                JValue* __args = stackalloc JValue [1];
                // new JValue(value) carries the listener's Java handle, which is what the JNI call
                // passes on.
                __args [0] = new JValue (value);
                // The exact-type test picks between the cached virtual call and the nonvirtual
                // call on ThresholdClass.
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (  Handle, id_setEventLongPressListener_Lcom_taltetix_weekview_WeekView_EventLongPressListener_, __args);
                else {
                    // Unlike the cached ID above, the ThresholdClass method ID is looked up again
                    // on every call made through this branch.
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEventLongPressListener", "(Lcom/taltetix/weekview/WeekView$EventLongPressListener;)V"), __args);
                }
                // The managed listener is kept reachable until either call has returned, so it
                // cannot be collected while Java is still taking the reference from __args.
                GC.KeepAlive (value);
            }
        }

        // This field applies to getEventMarginVertical and its corresponding setEventMarginVertical.
        // Metadata.xml XPath field reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/attribute[@name='eventMarginVertical']"
        public virtual unsafe int EventMarginVertical {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getEventMarginVertical' and count(parameter)=0]"
            [Register ("getEventMarginVertical", "()I", "GetGetEventMarginVerticalHandler")]
            get {
                // The first read of EventMarginVertical resolves "()I", a method with no
                // parameters that returns an int, and caches its ID.
                if (id_getEventMarginVertical == IntPtr.Zero)
                    id_getEventMarginVertical = JNIEnv.GetMethodID (class_ref, "getEventMarginVertical", "()I");
                // For an exact-type instance the cached ID is used. A managed subclass reaches
                // Java's own getter nonvirtually, so the result is whatever Java returns.
                if (((object) this).GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod (Handle, id_getEventMarginVertical);
                else
                    return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getEventMarginVertical", "()I"));
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setEventMarginVertical' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register ("setEventMarginVertical", "(I)V", "GetSetEventMarginVertical_IHandler")]
            set {
                // The margin setter's ID is cached on first use, just as the getter's is.
                if (id_setEventMarginVertical_I == IntPtr.Zero)
                    id_setEventMarginVertical_I = JNIEnv.GetMethodID (class_ref, "setEventMarginVertical", "(I)V");
                // The stack slot holds the single int argument for the duration of the call.
                JValue* __args = stackalloc JValue [1];
                // A margin of 0 or less is packed exactly as given; this setter does no clamping.
                __args [0] = new JValue (value);
                // Subclass instances take the nonvirtual path and skip any Java override of
                // setEventMarginVertical.
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (  Handle, id_setEventMarginVertical_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEventMarginVertical", "(I)V"), __args);
            }
        }
        /// <summary>
        /// Holds the getter callback delegate for EventMarginVertical, created on first request.
        /// </summary>
        static Delegate? cb_getEventMarginVertical;
#pragma warning disable 0169
        /// <summary>
        /// The runtime looks this factory up by the name given in the getter's Register attribute.
        /// </summary>
        static Delegate GetGetEventMarginVerticalHandler ()
        {
            // Because the Java method returns a primitive int, the delegate returns int directly.
            // No handle conversion is needed, unlike the listener callback.
            if (cb_getEventMarginVertical == null)
                cb_getEventMarginVertical = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetEventMarginVertical);
            return cb_getEventMarginVertical;
        }

        /// <summary>
        /// Java enters here when getEventMarginVertical is called on the peer of a managed object.
        /// </summary>
        static int n_GetEventMarginVertical (IntPtr jnienv, IntPtr native__this)
        {
            // The Java caller keeps ownership of native__this.
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The managed getter runs virtually, so a subclass override decides the value Java
            // receives.
            return __this.EventMarginVertical;
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the setter callback delegate for EventMarginVertical.
        /// </summary>
        static Delegate? cb_setEventMarginVertical_I;
#pragma warning disable 0169
        static Delegate GetSetEventMarginVertical_IHandler ()
        {
            // Action<IntPtr, IntPtr, int> maps env, this and the new margin, with no result.
            if (cb_setEventMarginVertical_I == null)
                cb_setEventMarginVertical_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetEventMarginVertical_I);
            return cb_setEventMarginVertical_I;
        }

        /// <summary>
        /// Java calls this with the new margin as p0.
        /// </summary>
        static void n_SetEventMarginVertical_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Writing the managed property lets an override react before or instead of the Java
            // setter.
            __this.EventMarginVertical = p0;
        }
#pragma warning restore 0169

        // This field applies to getEventPadding and its corresponding setEventPadding.
        // Metadata.xml XPath field reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/attribute[@name='eventPadding']"
        public virtual unsafe int EventPadding {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getEventPadding' and count(parameter)=0]"
            [Register ("getEventPadding", "()I", "GetGetEventPaddingHandler")]
            get {
                // The EventPadding getter follows the same lazy lookup: the first read stores the
                // ID and later reads skip GetMethodID.
                if (id_getEventPadding == IntPtr.Zero)
                    id_getEventPadding = JNIEnv.GetMethodID (class_ref, "getEventPadding", "()I");
                // Exact type ThresholdType uses a virtual call, and any other type uses the
                // nonvirtual call on ThresholdClass.
                if (((object) this).GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod (Handle, id_getEventPadding);
                else
                    return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getEventPadding", "()I"));
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setEventPadding' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register ("setEventPadding", "(I)V", "GetSetEventPadding_IHandler")]
            set {
                // The padding setter resolves "(I)V" once and reuses it afterwards.
                if (id_setEventPadding_I == IntPtr.Zero)
                    id_setEventPadding_I = JNIEnv.GetMethodID (class_ref, "setEventPadding", "(I)V");
                JValue* __args = stackalloc JValue [1];
                // If the padding is set to 12, JValue(12) is the one argument passed to
                // setEventPadding.
                __args [0] = new JValue (value);
                // The branch mirrors the getter, so a subclass reaches the Java implementation
                // directly.
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (  Handle, id_setEventPadding_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEventPadding", "(I)V"), __args);
            }
        }
        /// <summary>
        /// Delegate cache for Java's getEventPadding, built on first request.
        /// </summary>
        static Delegate? cb_getEventPadding;
#pragma warning disable 0169
        static Delegate GetGetEventPaddingHandler ()
        {
            if (cb_getEventPadding == null)
                cb_getEventPadding = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetEventPadding);
            return cb_getEventPadding;
        }

        /// <summary>
        /// Returns the padding as a primitive int straight to Java.
        /// </summary>
        static int n_GetEventPadding (IntPtr jnienv, IntPtr native__this)
        {
            // The peer lookup does not take ownership of the caller's reference.
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // A managed override of EventPadding answers here, because this is a virtual property
            // read.
            return __this.EventPadding;
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for Java's setEventPadding.
        /// </summary>
        static Delegate? cb_setEventPadding_I;
#pragma warning disable 0169
        static Delegate GetSetEventPadding_IHandler ()
        {
            // The Action has three parameters: env, this and the int value.
            if (cb_setEventPadding_I == null)
                cb_setEventPadding_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetEventPadding_I);
            return cb_setEventPadding_I;
        }

        /// <summary>
        /// Java enters here with the padding it was asked to set.
        /// </summary>
        static void n_SetEventPadding_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The value goes through the managed setter, so overrides see every change Java makes.
            __this.EventPadding = p0;
        }
#pragma warning restore 0169

        // This field applies to getEventTextColor and its corresponding setEventTextColor.
        // Metadata.xml XPath field reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/attribute[@name='eventTextColor']"
        public virtual unsafe int EventTextColor {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getEventTextColor' and count(parameter)=0]"
            [Register ("getEventTextColor", "()I", "GetGetEventTextColorHandler")]
            get {
                // The EventTextColor getter caches its "()I" ID on first access.
                if (id_getEventTextColor == IntPtr.Zero)
                    id_getEventTextColor = JNIEnv.GetMethodID (class_ref, "getEventTextColor", "()I");
                // The color is returned as the raw int that Java produces; this code does not
                // interpret it.
                if (((object) this).GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod (Handle, id_getEventTextColor);
                else
                    return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getEventTextColor", "()I"));
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setEventTextColor' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register ("setEventTextColor", "(I)V", "GetSetEventTextColor_IHandler")]
            set {
                // The setter's ID for "(I)V" is cached in its own field.
                if (id_setEventTextColor_I == IntPtr.Zero)
                    id_setEventTextColor_I = JNIEnv.GetMethodID (class_ref, "setEventTextColor", "(I)V");
                JValue* __args = stackalloc JValue [1];
                // The color int is packed into JValue bit for bit, so negative values pass
                // unchanged.
                __args [0] = new JValue (value);
                // A subclass instance goes through ThresholdClass nonvirtually, as in the other
                // setters.
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (  Handle, id_setEventTextColor_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEventTextColor", "(I)V"), __args);
            }
        }
        /// <summary>
        /// Delegate cache for Java's getEventTextColor.
        /// </summary>
        static Delegate? cb_getEventTextColor;
#pragma warning disable 0169
        static Delegate GetGetEventTextColorHandler ()
        {
            // The delegate is created only while the field is null, so one instance serves every
            // later binding.
            if (cb_getEventTextColor == null)
                cb_getEventTextColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetEventTextColor);
            return cb_getEventTextColor;
        }

        /// <summary>
        /// Java calls this to read the text color from a managed object.
        /// </summary>
        static int n_GetEventTextColor (IntPtr jnienv, IntPtr native__this)
        {
            // The JNI reference for this stays with Java.
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.EventTextColor;
        }
#pragma warning restore 0169

        static Delegate? cb_setEventTextColor_I;
#pragma warning disable 0169
        static Delegate GetSetEventTextColor_IHandler ()
        {
            if (cb_setEventTextColor_I == null)
                cb_setEventTextColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetEventTextColor_I);
            return cb_setEventTextColor_I;
        }

        /// <summary>
        /// Java calls this to store a new text color.
        /// </summary>
        static void n_SetEventTextColor_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Assigning the property lets a managed override run.
            __this.EventTextColor = p0;
        }
#pragma warning restore 0169

        // This field applies to getEventTextSize and its corresponding setEventTextSize.
        // Metadata.xml XPath field reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/attribute[@name='eventTextSize']"
        public virtual unsafe int EventTextSize {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getEventTextSize' and count(parameter)=0]"
            [Register ("getEventTextSize", "()I", "GetGetEventTextSizeHandler")]
            get {
                // EventTextSize is an int here; the getter caches its ID at the first read.
                if (id_getEventTextSize == IntPtr.Zero)
                    id_getEventTextSize = JNIEnv.GetMethodID (class_ref, "getEventTextSize", "()I");
                if (((object) this).GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod (Handle, id_getEventTextSize);
                else
                    return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getEventTextSize", "()I"));
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setEventTextSize' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register ("setEventTextSize", "(I)V", "GetSetEventTextSize_IHandler")]
            set {
                // The size setter resolves its ID once, keyed on the descriptor "(I)V".
                if (id_setEventTextSize_I == IntPtr.Zero)
                    id_setEventTextSize_I = JNIEnv.GetMethodID (class_ref, "setEventTextSize", "(I)V");
                JValue* __args = stackalloc JValue [1];
                // A size such as 14 is passed as the single int argument, with no conversion or
                // check.
                __args [0] = new JValue (value);
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (  Handle, id_setEventTextSize_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEventTextSize", "(I)V"), __args);
            }
        }
        /// <summary>
        /// Delegate cache for Java's getEventTextSize.
        /// </summary>
        static Delegate? cb_getEventTextSize;
#pragma warning disable 0169
        static Delegate GetGetEventTextSizeHandler ()
        {
            if (cb_getEventTextSize == null)
                cb_getEventTextSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetEventTextSize);
            return cb_getEventTextSize;
        }

        /// <summary>
        /// Returns the managed value of EventTextSize to Java as an int.
        /// </summary>
        static int n_GetEventTextSize (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The virtual read lets a subclass decide the size.
            return __this.EventTextSize;
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for Java's setEventTextSize.
        /// </summary>
        static Delegate? cb_setEventTextSize_I;
#pragma warning disable 0169
        static Delegate GetSetEventTextSize_IHandler ()
        {
            if (cb_setEventTextSize_I == null)
                cb_setEventTextSize_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetEventTextSize_I);
            return cb_setEventTextSize_I;
        }

        /// <summary>
        /// Java calls this with the new size in p0.
        /// </summary>
        static void n_SetEventTextSize_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Any override of the setter runs before a base call would reach Java.
            __this.EventTextSize = p0;
        }
#pragma warning restore 0169

        // This field applies to getFirstDayOfWeek and its corresponding setFirstDayOfWeek.
        // Metadata.xml XPath field reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/attribute[@name='firstDayOfWeek']"
        public virtual unsafe int FirstDayOfWeek {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getFirstDayOfWeek' and count(parameter)=0]"
            [Register ("getFirstDayOfWeek", "()I", "GetGetFirstDayOfWeekHandler")]
            get {
                // The FirstDayOfWeek getter caches its ID at the first call.
                if (id_getFirstDayOfWeek == IntPtr.Zero)
                    id_getFirstDayOfWeek = JNIEnv.GetMethodID (class_ref, "getFirstDayOfWeek", "()I");
                // With the exact type the call is virtual; otherwise it is nonvirtual on
                // ThresholdClass.
                if (((object) this).GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod (Handle, id_getFirstDayOfWeek);
                else
                    return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFirstDayOfWeek", "()I"));
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setFirstDayOfWeek' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register ("setFirstDayOfWeek", "(I)V", "GetSetFirstDayOfWeek_IHandler")]
            set {
                // The setter's ID is looked up once and kept for all instances.
                if (id_setFirstDayOfWeek_I == IntPtr.Zero)
                    id_setFirstDayOfWeek_I = JNIEnv.GetMethodID (class_ref, "setFirstDayOfWeek", "(I)V");
                JValue* __args = stackalloc JValue [1];
                // The day value is passed as a plain int, without mapping or validation here.
                __args [0] = new JValue (value);
                // The same exact-type test chooses between the virtual and the nonvirtual Java
                // call.
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (  Handle, id_setFirstDayOfWeek_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFirstDayOfWeek", "(I)V"), __args);
            }
        }
        /// <summary>
        /// Delegate cache for Java's getFirstDayOfWeek.
        /// </summary>
        static Delegate? cb_getFirstDayOfWeek;
#pragma warning disable 0169
        static Delegate GetGetFirstDayOfWeekHandler ()
        {
            if (cb_getFirstDayOfWeek == null)
                cb_getFirstDayOfWeek = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFirstDayOfWeek);
            return cb_getFirstDayOfWeek;
        }

        /// <summary>
        /// Java calls this to read the first day of the week from a managed object.
        /// </summary>
        static int n_GetFirstDayOfWeek (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The managed getter supplies the int, including any override.
            return __this.FirstDayOfWeek;
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for Java's setFirstDayOfWeek.
        /// </summary>
        static Delegate? cb_setFirstDayOfWeek_I;
#pragma warning disable 0169
        static Delegate GetSetFirstDayOfWeek_IHandler ()
        {
            if (cb_setFirstDayOfWeek_I == null)
                cb_setFirstDayOfWeek_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetFirstDayOfWeek_I);
            return cb_setFirstDayOfWeek_I;
        }

        /// <summary>
        /// Java calls this to change the first day of the week on a managed object.
        /// </summary>
        static void n_SetFirstDayOfWeek_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The value from Java is stored through the managed setter.
            __this.FirstDayOfWeek = p0;
        }
#pragma warning restore 0169

        // This field applies to getFirstVisibleDay.
        // Metadata.xml XPath field reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/attribute[@name='firstVisibleDay']"
        public virtual global::Java.Util.Calendar FirstVisibleDay {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getFirstVisibleDay' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getFirstVisibleDay", "()Ljava/util/Calendar;", "GetGetFirstVisibleDayHandler")]
            get {
                // FirstVisibleDay is read-only here, so only the getter ID for
                // "()Ljava/util/Calendar;" is cached.
                if (id_getFirstVisibleDay == IntPtr.Zero)
                    id_getFirstVisibleDay = JNIEnv.GetMethodID (class_ref, "getFirstVisibleDay", "()Ljava/util/Calendar;");
                // The local reference from Java is transferred into a Calendar wrapper. There is
                // no ! here, so the nullable result is returned as is.
                if (((object) this).GetType () == ThresholdType)
                    return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (JNIEnv.CallObjectMethod (Handle, id_getFirstVisibleDay), JniHandleOwnership.TransferLocalRef);
                else
                    return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFirstVisibleDay", "()Ljava/util/Calendar;")), JniHandleOwnership.TransferLocalRef);
            }
        }
        /// <summary>
        /// Delegate cache for the one callback of this read-only property.
        /// </summary>
        static Delegate? cb_getFirstVisibleDay;
#pragma warning disable 0169
        static Delegate GetGetFirstVisibleDayHandler ()
        {
            // The Func returns an IntPtr because the Java method returns an object reference.
            if (cb_getFirstVisibleDay == null)
                cb_getFirstVisibleDay = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFirstVisibleDay);
            return cb_getFirstVisibleDay;
        }

        /// <summary>
        /// Java calls this to get the Calendar from a managed WeekView.
        /// </summary>
        static IntPtr n_GetFirstVisibleDay (IntPtr jnienv, IntPtr native__this)
        {
            // The peer is looked up without taking ownership of the caller's reference.
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The Calendar from the managed getter is turned into a new local JNI reference for
            // Java.
            return JNIEnv.ToLocalJniHandle (__this.FirstVisibleDay);
        }
#pragma warning restore 0169

        // This field applies to getFirstVisibleHour.
        // Metadata.xml XPath field reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/attribute[@name='firstVisibleHour']"
        public virtual double FirstVisibleHour {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getFirstVisibleHour' and count(parameter)=0]"
            [Register ("getFirstVisibleHour", "()D", "GetGetFirstVisibleHourHandler")]
            get {
                // FirstVisibleHour uses descriptor "()D", no arguments and a double result, so it
                // has its own cached ID.
                if (id_getFirstVisibleHour == IntPtr.Zero)
                    id_getFirstVisibleHour = JNIEnv.GetMethodID (class_ref, "getFirstVisibleHour", "()D");
                // CallDoubleMethod and CallNonvirtualDoubleMethod return the double directly; no
                // object reference is involved.
                if (((object) this).GetType () == ThresholdType)
                    return JNIEnv.CallDoubleMethod (Handle, id_getFirstVisibleHour);
                else
                    return JNIEnv.CallNonvirtualDoubleMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFirstVisibleHour", "()D"));
            }
        }
        /// <summary>
        /// Delegate cache for Java's getFirstVisibleHour.
        /// </summary>
        static Delegate? cb_getFirstVisibleHour;
#pragma warning disable 0169
        static Delegate GetGetFirstVisibleHourHandler ()
        {
            // Func<IntPtr, IntPtr, double> matches the double result of the Java method.
            if (cb_getFirstVisibleHour == null)
                cb_getFirstVisibleHour = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetFirstVisibleHour);
            return cb_getFirstVisibleHour;
        }

        /// <summary>
        /// Java calls this to read the visible hour from a managed object.
        /// </summary>
        static double n_GetFirstVisibleHour (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // A fractional hour such as 8.5 is returned unchanged as a double.
            return __this.FirstVisibleHour;
        }
#pragma warning restore 0169

        // This field applies to getFutureBackgroundColor and its corresponding setFutureBackgroundColor.
        // Metadata.xml XPath field reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/attribute[@name='futureBackgroundColor']"
        public virtual unsafe int FutureBackgroundColor {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getFutureBackgroundColor' and count(parameter)=0]"
            [Register ("getFutureBackgroundColor", "()I", "GetGetFutureBackgroundColorHandler")]
            get {
                // The FutureBackgroundColor getter caches its "()I" ID on first access.
                if (id_getFutureBackgroundColor == IntPtr.Zero)
                    id_getFutureBackgroundColor = JNIEnv.GetMethodID (class_ref, "getFutureBackgroundColor", "()I");
                if (((object) this).GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod (Handle, id_getFutureBackgroundColor);
                else
                    return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFutureBackgroundColor", "()I"));
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setFutureBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register ("setFutureBackgroundColor", "(I)V", "GetSetFutureBackgroundColor_IHandler")]
            set {
                // The setter's ID is resolved once against class_ref.
                if (id_setFutureBackgroundColor_I == IntPtr.Zero)
                    id_setFutureBackgroundColor_I = JNIEnv.GetMethodID (class_ref, "setFutureBackgroundColor", "(I)V");
                JValue* __args = stackalloc JValue [1];
                // The color int is packed unchanged into the single argument slot.
                __args [0] = new JValue (value);
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (  Handle, id_setFutureBackgroundColor_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFutureBackgroundColor", "(I)V"), __args);
            }
        }
        /// <summary>
        /// Delegate cache for Java's getFutureBackgroundColor.
        /// </summary>
        static Delegate? cb_getFutureBackgroundColor;
#pragma warning disable 0169
        static Delegate GetGetFutureBackgroundColorHandler ()
        {
            if (cb_getFutureBackgroundColor == null)
                cb_getFutureBackgroundColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFutureBackgroundColor);
            return cb_getFutureBackgroundColor;
        }

        /// <summary>
        /// Java calls this to read the future background color from a managed object.
        /// </summary>
        static int n_GetFutureBackgroundColor (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // A virtual read, so a subclass override decides the color.
            return __this.FutureBackgroundColor;
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for Java's setFutureBackgroundColor.
        /// </summary>
        static Delegate? cb_setFutureBackgroundColor_I;
#pragma warning disable 0169
        static Delegate GetSetFutureBackgroundColor_IHandler ()
        {
            if (cb_setFutureBackgroundColor_I == null)
                cb_setFutureBackgroundColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetFutureBackgroundColor_I);
            return cb_setFutureBackgroundColor_I;
        }

        /// <summary>
        /// Java calls this with the new color in p0.
        /// </summary>
        static void n_SetFutureBackgroundColor_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The color is stored through the managed setter, so overrides run.
            __this.FutureBackgroundColor = p0;
        }
#pragma warning restore 0169

        // This field applies to getFutureWeekendBackgroundColor and its corresponding setFutureWeekendBackgroundColor.
        // Metadata.xml XPath field reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/attribute[@name='futureWeekendBackgroundColor']"
        public virtual unsafe int FutureWeekendBackgroundColor {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getFutureWeekendBackgroundColor' and count(parameter)=0]"
            [Register ("getFutureWeekendBackgroundColor", "()I", "GetGetFutureWeekendBackgroundColorHandler")]
            get {
                // FutureWeekendBackgroundColor has its own ID field, separate from
                // FutureBackgroundColor's, because it is a different Java method.
                if (id_getFutureWeekendBackgroundColor == IntPtr.Zero)
                    id_getFutureWeekendBackgroundColor = JNIEnv.GetMethodID (class_ref, "getFutureWeekendBackgroundColor", "()I");
                if (((object) this).GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod (Handle, id_getFutureWeekendBackgroundColor);
                else
                    return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFutureWeekendBackgroundColor", "()I"));
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setFutureWeekendBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register ("setFutureWeekendBackgroundColor", "(I)V", "GetSetFutureWeekendBackgroundColor_IHandler")]
            set {
                // The setter ID is cached on the first write.
                if (id_setFutureWeekendBackgroundColor_I == IntPtr.Zero)
                    id_setFutureWeekendBackgroundColor_I = JNIEnv.GetMethodID (class_ref, "setFutureWeekendBackgroundColor", "(I)V");
                JValue* __args = stackalloc JValue [1];
                // The color int is passed to setFutureWeekendBackgroundColor as given.
                __args [0] = new JValue (value);
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (  Handle, id_setFutureWeekendBackgroundColor_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFutureWeekendBackgroundColor", "(I)V"), __args);
            }
        }
        /// <summary>
        /// Delegate cache for Java's getFutureWeekendBackgroundColor.
        /// </summary>
        static Delegate? cb_getFutureWeekendBackgroundColor;
#pragma warning disable 0169
        static Delegate GetGetFutureWeekendBackgroundColorHandler ()
        {
            if (cb_getFutureWeekendBackgroundColor == null)
                cb_getFutureWeekendBackgroundColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFutureWeekendBackgroundColor);
            return cb_getFutureWeekendBackgroundColor;
        }

        /// <summary>
        /// Java calls this to read the weekend color from a managed object.
        /// </summary>
        static int n_GetFutureWeekendBackgroundColor (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Any override of the property supplies the value.
            return __this.FutureWeekendBackgroundColor;
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for Java's setFutureWeekendBackgroundColor.
        /// </summary>
        static Delegate? cb_setFutureWeekendBackgroundColor_I;
#pragma warning disable 0169
        static Delegate GetSetFutureWeekendBackgroundColor_IHandler ()
        {
            if (cb_setFutureWeekendBackgroundColor_I == null)
                cb_setFutureWeekendBackgroundColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetFutureWeekendBackgroundColor_I);
            return cb_setFutureWeekendBackgroundColor_I;
        }

        /// <summary>
        /// Java calls this to store a new weekend color.
        /// </summary>
        static void n_SetFutureWeekendBackgroundColor_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The managed setter receives the value, so overrides see the change.
            __this.FutureWeekendBackgroundColor = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the getter callback delegate for HeaderColumnBackgroundColor, null until first
        /// requested.
        /// </summary>
        static Delegate? cb_getHeaderColumnBackgroundColor;
#pragma warning disable 0169
        /// <summary>
        /// The runtime calls this factory by name to bind the native getter for a managed subclass.
        /// </summary>
        static Delegate GetGetHeaderColumnBackgroundColorHandler ()
        {
            // Created once, this delegate wraps n_GetHeaderColumnBackgroundColor and returns an
            // int.
            if (cb_getHeaderColumnBackgroundColor == null)
                cb_getHeaderColumnBackgroundColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHeaderColumnBackgroundColor);
            return cb_getHeaderColumnBackgroundColor;
        }

        /// <summary>
        /// Java calls this to read the header column background color from a managed object.
        /// </summary>
        static int n_GetHeaderColumnBackgroundColor (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The managed property is read virtually, so an override determines the color.
            return __this.HeaderColumnBackgroundColor;
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the setter callback delegate for HeaderColumnBackgroundColor.
        /// </summary>
        static Delegate? cb_setHeaderColumnBackgroundColor_I;
#pragma warning disable 0169
        /// <summary>
        /// The runtime calls this factory by name when it binds the Java setter.
        /// </summary>
        static Delegate GetSetHeaderColumnBackgroundColor_IHandler ()
        {
            // The Action shape (env, this, int) matches a JNI native that takes one int and
            // returns void.
            if (cb_setHeaderColumnBackgroundColor_I == null)
                cb_setHeaderColumnBackgroundColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetHeaderColumnBackgroundColor_I);
            // The cached delegate is returned, so every request gets the same instance.
            return cb_setHeaderColumnBackgroundColor_I;
        }
#pragma warning restore 0169
    }
}
