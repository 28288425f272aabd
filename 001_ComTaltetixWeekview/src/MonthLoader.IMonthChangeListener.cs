/*
 * Connects the Java MonthChangeListener callback with .NET in both directions. The interface
 * declares onMonthChange, which takes two ints and returns a list of WeekViewEvent.
 * IMonthChangeListenerInvoker wraps a Java listener handle and forwards managed OnMonthChange
 * calls through JNI, turning the returned java.util.List into a managed IList. In the other
 * direction, Java calls n_OnMonthChange_II, which finds the managed listener for the handle, calls
 * it and converts the result back to a JNI handle. IMonthChangeListenerImplementor lets a plain
 * MonthChangeHandler delegate act as the listener.
 */
using System;
using Android.Runtime;

namespace Com.Taltetix.Weekview
{
    public partial class MonthLoader
    {
        [global::Android.Runtime.Register ("com/taltetix/weekview/MonthLoader$MonthChangeListener", "", "Com.Taltetix.Weekview.MonthLoader/IMonthChangeListenerInvoker")]
        public interface IMonthChangeListener : IJavaObject, IDisposable
        {
            /// <summary>
            /// The attribute maps the Java name and JNI signature (two int parameters, returns
            /// java.util.List) and names the connector method that supplies the native callback
            /// delegate.
            /// </summary>
            [global::Android.Runtime.Register ("onMonthChange", "(II)Ljava/util/List;", "GetOnMonthChange_IIHandler:Com.Taltetix.Weekview.MonthLoader/IMonthChangeListenerInvoker, BindingsWeekView")]
            System.Collections.Generic.IList<global::Com.Taltetix.Weekview.WeekViewEvent> OnMonthChange (int p0, int p1);
        }

        [global::Android.Runtime.Register ("com/taltetix/weekview/MonthLoader$MonthChangeListener", DoNotGenerateAcw=true)]
        internal class IMonthChangeListenerInvoker : Java.Lang.Object, IMonthChangeListener
        {
            /// <summary>
            /// Looked up once per type and used only by Validate to check that a handle really is a
            /// MonthChangeListener before it is wrapped.
            /// </summary>
            static IntPtr java_class_ref = Android.Runtime.JNIEnv.FindClass ("com/taltetix/weekview/MonthLoader$MonthChangeListener");

            /// <summary>
            /// Global reference to the wrapped object's runtime class; method IDs are resolved
            /// against it, and Dispose releases it.
            /// </summary>
            IntPtr class_ref;

            /// <summary>
            /// Returns the object's own Java class, not the interface class, so lookups hit the
            /// concrete implementation.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override Type ThresholdType {
                get { return typeof (IMonthChangeListenerInvoker); }
            }

            public static IMonthChangeListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<IMonthChangeListener> (handle, transfer);
            }

            static IntPtr Validate (IntPtr handle)
            {
                // Validate runs inside the base constructor call, so a handle of the wrong Java
                // type throws InvalidCastException before any wrapper state exists.
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                                JNIEnv.GetClassNameFromInstance (handle), "com.taltetix.weekview.MonthLoader.MonthChangeListener"));
                return handle;
            }

            protected override void Dispose (bool disposing)
            {
                // The zero check and reset make a second Dispose a no-op instead of deleting the
                // same global ref twice.
                if (class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (class_ref);
                class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            public IMonthChangeListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : 
                    base (Validate (handle), transfer)
            {
                // A local class reference is promoted to a global one so it outlives the current
                // JNI frame; the local copy is then deleted so it does not pile up.
                var cls = Android.Runtime.JNIEnv.GetObjectClass (Handle);
                class_ref = JNIEnv.NewGlobalRef (cls);
                Android.Runtime.JNIEnv.DeleteLocalRef (cls);
            }

            static Delegate? cb_onMonthChange_II;
            static Delegate GetOnMonthChange_IIHandler ()
            {
                // Created on first request and cached, so every registration gets the same
                // delegate instance.
                cb_onMonthChange_II ??= JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, IntPtr>) n_OnMonthChange_II);
                return cb_onMonthChange_II;
            }

            static IntPtr n_OnMonthChange_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
            {
                // DoNotTransfer because the handle still belongs to the Java caller.
                global::Com.Taltetix.Weekview.MonthLoader.IMonthChangeListener __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.MonthLoader.IMonthChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // The managed list is converted to a new local reference that becomes the Java
                // method's return value.
                return JavaList<global::Com.Taltetix.Weekview.WeekViewEvent>.ToLocalJniHandle (__this.OnMonthChange (p0, p1));
            }

            IntPtr id_onMonthChange_II;
            public unsafe System.Collections.Generic.IList<global::Com.Taltetix.Weekview.WeekViewEvent> OnMonthChange (int p0, int p1)
            {
                // Cached per instance rather than statically because the ID is looked up on this
                // object's own class_ref.
                if (id_onMonthChange_II == IntPtr.Zero)
                    id_onMonthChange_II = JNIEnv.GetMethodID (class_ref, "onMonthChange", "(II)Ljava/util/List;");
                var __args = stackalloc JValue[2];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (p1);
                // TransferLocalRef hands ownership of the local reference from CallObjectMethod to
                // the returned list wrapper.
                return global::Android.Runtime.JavaList<global::Com.Taltetix.Weekview.WeekViewEvent>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_onMonthChange_II, __args), JniHandleOwnership.TransferLocalRef)!;
            }
        }

        [global::Android.Runtime.Register("mono/com/taltetix/weekview/MonthLoader_MonthChangeListenerImplementor")]
        internal sealed class IMonthChangeListenerImplementor : Java.Lang.Object, IMonthChangeListener
        {
            /// <summary>
            /// When this is null, OnMonthChange returns null to Java instead of throwing.
            /// </summary>
            public MonthChangeHandler? Handler;

            /// <summary>
            /// The Java peer is made with its no-argument constructor; Handle is set between
            /// StartCreateInstance and FinishCreateInstance.
            /// </summary>
            public IMonthChangeListenerImplementor () : base (
                Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/taltetix/weekview/MonthLoader_MonthChangeListenerImplementor", "()V"),
                JniHandleOwnership.TransferLocalRef)
            {
                Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
            }

            public System.Collections.Generic.IList<global::Com.Taltetix.Weekview.WeekViewEvent>? OnMonthChange (int p0, int p1)
            {
                // Reading Handler once into a local means a change to the field between the null
                // check and the call cannot cause a null invocation.
                var __h = Handler;
                return __h != null ? __h (p0, p1) : default;
            }

            /// <summary>
            /// True when no delegate is attached.
            /// </summary>
            internal static bool __IsEmpty (IMonthChangeListenerImplementor value)
            {
                return value.Handler == null;
            }
        }

        /// <summary>
        /// Same parameters and return type as OnMonthChange, so a handler can stand in for a
        /// listener.
        /// </summary>
        public delegate System.Collections.Generic.IList<global::Com.Taltetix.Weekview.WeekViewEvent> MonthChangeHandler (int p0, int p1);
    }
}
