/*
 * Wraps a Java object of type com/taltetix/weekview/TextColorPicker as an ITextColorPicker for
 * managed code. ITextColorPickerInvoker is built around a JNI handle when no managed
 * implementation owns it. Validate rejects handles of other Java types. The constructor turns a
 * local reference to the object's class into a global one kept in class_ref, and Dispose deletes
 * that global reference.
 */
using System;
using Android.Runtime;

namespace Com.Taltetix.Weekview {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.taltetix.weekview']/interface[@name='TextColorPicker']"
	[Register ("com/taltetix/weekview/TextColorPicker", "", "Com.Taltetix.Weekview.ITextColorPickerInvoker")]
	public partial interface ITextColorPicker : IJavaObject, IDisposable {

	}

	[global::Android.Runtime.Register ("com/taltetix/weekview/TextColorPicker", DoNotGenerateAcw=true)]
	internal partial class ITextColorPickerInvoker : global::Java.Lang.Object, ITextColorPicker {

		static IntPtr java_class_ref = JNIEnv.FindClass ("com/taltetix/weekview/TextColorPicker");

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ITextColorPickerInvoker); }
		}

		IntPtr class_ref;

		public static ITextColorPicker GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ITextColorPicker> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.taltetix.weekview.TextColorPicker"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// class_ref is zero after a first Dispose, so this test keeps the global reference
			// from being deleted twice when Dispose runs again.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ITextColorPickerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

	}
}
