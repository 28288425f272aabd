/*
 * Connects the Java WeekViewLoader callback to managed code in both directions. Calls from C# on a
 * Java-side loader go through the invoker. Each invoker method looks up its Java method ID from
 * class_ref on first use, packs its argument into a stack JValue and calls through JNI, converting
 * the result back. Calls from Java on a managed loader arrive at the static n_ methods, whose
 * delegates are built lazily by the handler methods named in the interface's Register attributes.
 * Those methods find the managed peer, call its implementation and return the result as a JNI
 * value.
 */
using System;
using Android.Runtime;

namespace Com.Taltetix.Weekview {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.taltetix.weekview']/interface[@name='WeekViewLoader']"
	[Register ("com/taltetix/weekview/WeekViewLoader", "", "Com.Taltetix.Weekview.IWeekViewLoaderInvoker")]
	public partial interface IWeekViewLoader : IJavaObject, IDisposable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/interface[@name='WeekViewLoader']/method[@name='onLoad' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onLoad", "(I)Ljava/util/List;", "GetOnLoad_IHandler:Com.Taltetix.Weekview.IWeekViewLoaderInvoker, BindingsWeekView")]
		global::System.Collections.Generic.IList<global::Com.Taltetix.Weekview.WeekViewEvent> OnLoad (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/interface[@name='WeekViewLoader']/method[@name='toWeekViewPeriodIndex' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
		[Register ("toWeekViewPeriodIndex", "(Ljava/util/Calendar;)D", "GetToWeekViewPeriodIndex_Ljava_util_Calendar_Handler:Com.Taltetix.Weekview.IWeekViewLoaderInvoker, BindingsWeekView")]
		double ToWeekViewPeriodIndex (global::Java.Util.Calendar p0);

	}

	[global::Android.Runtime.Register ("com/taltetix/weekview/WeekViewLoader", DoNotGenerateAcw=true)]
	internal partial class IWeekViewLoaderInvoker : global::Java.Lang.Object, IWeekViewLoader {

		static IntPtr java_class_ref = JNIEnv.FindClass ("com/taltetix/weekview/WeekViewLoader");

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IWeekViewLoaderInvoker); }
		}

		IntPtr class_ref;

		public static IWeekViewLoader GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IWeekViewLoader> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.taltetix.weekview.WeekViewLoader"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs before the base constructor stores the handle. The body then promotes the
		/// object's class to a global reference, because the local one from GetObjectClass only
		/// lives for the current JNI frame, and it frees the local one at once.
		/// </summary>
		public IWeekViewLoaderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Holds one delegate for Java's onLoad, so every call reuses it instead of building a new
		/// native wrapper.
		/// </summary>
		static Delegate cb_onLoad_I;
#pragma warning disable 0169
		static Delegate GetOnLoad_IHandler ()
		{
			if (cb_onLoad_I == null)
				cb_onLoad_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_OnLoad_I);
			return cb_onLoad_I;
		}

		/// <summary>
		/// The incoming handle belongs to the Java caller, hence DoNotTransfer: only the managed
		/// peer is looked up. The IList that OnLoad returns is turned into a new local JNI handle,
		/// which Java receives as its java.util.List.
		/// </summary>
		static IntPtr n_OnLoad_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.IWeekViewLoader __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.IWeekViewLoader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<global::Com.Taltetix.Weekview.WeekViewEvent>.ToLocalJniHandle (__this.OnLoad (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// This field is per instance rather than static, so each invoker resolves the ID once
		/// against its own class_ref, the runtime class of the wrapped object.
		/// </summary>
		IntPtr id_onLoad_I;
		public unsafe global::System.Collections.Generic.IList<global::Com.Taltetix.Weekview.WeekViewEvent> OnLoad (int p0)
		{
			if (id_onLoad_I == IntPtr.Zero)
				id_onLoad_I = JNIEnv.GetMethodID (class_ref, "onLoad", "(I)Ljava/util/List;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The list reference that CallObjectMethod returns is handed over with
			// TransferLocalRef, so the JavaList wrapper owns it and this method must not delete
			// it.
			return global::Android.Runtime.JavaList<global::Com.Taltetix.Weekview.WeekViewEvent>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_onLoad_I, __args), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_toWeekViewPeriodIndex_Ljava_util_Calendar_;
#pragma warning disable 0169
		static Delegate GetToWeekViewPeriodIndex_Ljava_util_Calendar_Handler ()
		{
			if (cb_toWeekViewPeriodIndex_Ljava_util_Calendar_ == null)
				cb_toWeekViewPeriodIndex_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, double>) n_ToWeekViewPeriodIndex_Ljava_util_Calendar_);
			return cb_toWeekViewPeriodIndex_Ljava_util_Calendar_;
		}

		static double n_ToWeekViewPeriodIndex_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Taltetix.Weekview.IWeekViewLoader __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.IWeekViewLoader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Calendar argument is wrapped without taking ownership, since Java keeps the
			// reference for the length of the call.
			global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.ToWeekViewPeriodIndex (p0);
		}
#pragma warning restore 0169

		IntPtr id_toWeekViewPeriodIndex_Ljava_util_Calendar_;
		public unsafe double ToWeekViewPeriodIndex (global::Java.Util.Calendar p0)
		{
			if (id_toWeekViewPeriodIndex_Ljava_util_Calendar_ == IntPtr.Zero)
				id_toWeekViewPeriodIndex_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "toWeekViewPeriodIndex", "(Ljava/util/Calendar;)D");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// A double comes back by value, so unlike OnLoad there is no reference to convert or
			// release.
			return JNIEnv.CallDoubleMethod (((global::Java.Lang.Object) this).Handle, id_toWeekViewPeriodIndex_Ljava_util_Calendar_, __args);
		}

	}
}
