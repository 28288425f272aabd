/*
 * Lets managed code hold a Java object of type com/taltetix/weekview/DateTimeInterpreter through
 * IDateTimeInterpreter. When no managed class wraps such an object, IDateTimeInterpreterInvoker is
 * built around its raw JNI handle. The constructor first checks the handle against a class found
 * once per type, then keeps a global reference to the instance's own class, which ThresholdClass
 * returns. Dispose releases that reference before the base object is torn down.
 */
using System;
using Android.Runtime;

namespace Com.Taltetix.Weekview {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.taltetix.weekview']/interface[@name='DateTimeInterpreter']"
	[Register ("com/taltetix/weekview/DateTimeInterpreter", "", "Com.Taltetix.Weekview.IDateTimeInterpreterInvoker")]
	public partial interface IDateTimeInterpreter : IJavaObject, IDisposable {

	}

	[global::Android.Runtime.Register ("com/taltetix/weekview/DateTimeInterpreter", DoNotGenerateAcw=true)]
	internal partial class IDateTimeInterpreterInvoker : global::Java.Lang.Object, IDateTimeInterpreter {

		static IntPtr java_class_ref = JNIEnv.FindClass ("com/taltetix/weekview/DateTimeInterpreter");

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IDateTimeInterpreterInvoker); }
		}

		IntPtr class_ref;

		public static IDateTimeInterpreter GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IDateTimeInterpreter> (handle, transfer);
		}

		/// <summary>
		/// Validate runs inside the base(...) argument, so a handle of the wrong Java type is
		/// rejected with InvalidCastException before the base object takes ownership of it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.taltetix.weekview.DateTimeInterpreter"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IDateTimeInterpreterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

	}
}
