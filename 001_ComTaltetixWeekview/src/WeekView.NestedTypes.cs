/*
 * Lets .NET code use the WeekView's Java listener interfaces, its Direction enum and its
 * DragListener class through JNI. Each listener has up to three cooperating types. An invoker
 * wraps a Java object that implements the interface, so managed calls go out to Java. An
 * implementor is a Java-backed object whose callbacks raise a plain .NET EventHandler with an
 * EventArgs holding the same arguments. The static n_ methods are the entry points Java calls:
 * they map raw JNI pointers to managed wrappers and forward to the managed implementation. Class,
 * method and field IDs are looked up lazily on first use and kept in fields.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Util;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using Java.Util;
using Android.Views.Animations;
using Com.Taltetix.Weekview;

namespace Com.Taltetix.Weekview
{
	public partial class WeekView : global::Android.Views.View {
	
		internal partial class IAddEventClickListenerInvoker : global::Java.Lang.Object, IAddEventClickListener {

			/// <summary>
			/// Resolved by JNIEnv.FindClass when the type is first initialized, so a Java class
			/// that cannot be found fails type initialization rather than a later call.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/taltetix/weekview/WeekView$AddEventClickListener");

			// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='WeekView.AddEventClickListener']/method[@name='onAddEventClicked' and count(parameter)=2 and parameter[1][@type='java.util.Calendar'] and parameter[2][@type='java.util.Calendar']]"
			public unsafe void OnAddEventClicked (global::Java.Util.Calendar p0, global::Java.Util.Calendar p1)
			{
				// IntPtr.Zero means the method ID has not been resolved yet; the lookup happens on
				// the first call and the ID is reused afterwards.
				if (id_onAddEventClicked_Ljava_util_Calendar_Ljava_util_Calendar_ == IntPtr.Zero)
					id_onAddEventClicked_Ljava_util_Calendar_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "onAddEventClicked", "(Ljava/util/Calendar;Ljava/util/Calendar;)V");
				// The argument block lives on the stack, which is enough because CallVoidMethod
				// finishes before this frame returns; two slots match the two Calendar parameters
				// in the signature.
				JValue* __args = stackalloc JValue [2];
				// Argument order must follow the JNI signature: slot 0 is the first Calendar, slot
				// 1 the second.
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// A virtual JNI call, so whatever onAddEventClicked the wrapped Java object's own
				// class defines is the one that runs.
				JNIEnv.CallVoidMethod (Handle, id_onAddEventClicked_Ljava_util_Calendar_Ljava_util_Calendar_, __args);
			}

			/// <summary>
			/// Entry point from Java: native__this is the Java object being called, and
			/// native_p0/native_p1 are the two Calendar references it received.
			/// </summary>
			static void n_OnAddEventClicked_Ljava_util_Calendar_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				// DoNotTransfer because these JNI references belong to the calling Java frame, so
				// the wrappers must not release them.
				global::Com.Taltetix.Weekview.WeekView.IAddEventClickListener __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IAddEventClickListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Java.Util.Calendar p1 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p1, JniHandleOwnership.DoNotTransfer);
				// Hands the converted arguments to the managed listener, which may be an
				// implementor that raises a .NET event.
				__this.OnAddEventClicked (p0, p1);
			}
		}
		/// <summary>
		/// Carries the two Calendar arguments of onAddEventClicked unchanged, P0 being the first
		/// and P1 the second, so event subscribers see exactly what Java passed.
		/// </summary>
		public class AddEventClickEventArgs : global::System.EventArgs {
			public AddEventClickEventArgs (global::Java.Util.Calendar p0, global::Java.Util.Calendar p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}
		
			global::Java.Util.Calendar p0;
			public global::Java.Util.Calendar P0 {
				get { return p0; }
			}
		
			global::Java.Util.Calendar p1;
			public global::Java.Util.Calendar P1 {
				get { return p1; }
			}
		}

		/// <summary>
		/// The Register name is the Java class of this object's peer, the same name
		/// StartCreateInstance instantiates below; Java code that holds the peer as an
		/// AddEventClickListener reaches OnAddEventClicked here.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/taltetix/weekview/WeekView_AddEventClickListenerImplementor")]
		internal sealed class IAddEventClickListenerImplementor : global::Java.Lang.Object, IAddEventClickListener {
			/// <summary>
			/// Passed as the sender of every Handler invocation, so subscribers see the object that
			/// created this implementor rather than the implementor itself.
			/// </summary>
			object sender;
		
			/// <summary>
			/// Construction takes two steps: StartCreateInstance yields the Java handle that the
			/// base takes ownership of as a local reference, and the body then completes the Java
			/// object.
			/// </summary>
			public IAddEventClickListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/taltetix/weekview/WeekView_AddEventClickListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
			{
				// Runs the Java no-argument constructor on the handle once the managed peer
				// exists, so callbacks arriving during construction can find it.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}
		
		#pragma warning disable 0169
			/// <summary>
			/// A public multicast field that subscribers add to and remove from directly; null
			/// means nobody is listening.
			/// </summary>
			public EventHandler<AddEventClickEventArgs> Handler;
		#pragma warning restore 0169
		
			#region IAddEventClickListenerImplementor

			/// <summary>
			/// Copying Handler to a local first means a subscriber removed between the null check
			/// and the call cannot cause a null invocation.
			/// </summary>
			public void OnAddEventClicked (global::Java.Util.Calendar p0, global::Java.Util.Calendar p1)
			{
				var __h = Handler;
				if (__h != null)
					__h (sender, new AddEventClickEventArgs (p0, p1));
			}
			
			#endregion
			
			/// <summary>
			/// True once every delegate has been removed, because removing the last delegate from a
			/// multicast delegate leaves null.
			/// </summary>
			internal static bool __IsEmpty (IAddEventClickListenerImplementor value)
			{
				return value.Handler == null;
			}
		}
		
		// Metadata.xml XPath class reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/class[@name='WeekView.Direction']"
		[Register ("com/taltetix/weekview/WeekView$Direction", DoNotGenerateAcw=true)]
		public sealed class Direction : global::Java.Lang.Enum {
			/// <summary>
			/// Filled in by the FindClass overload below on its first call, so later reads of
			/// class_ref reuse the stored class.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get { return JNIEnv.FindClass ("com/taltetix/weekview/WeekView$Direction", ref java_class_handle); }
			}
		
			/// <summary>
			/// ThresholdClass and ThresholdType let the runtime tell an exact Direction wrapper
			/// from a managed subclass of it.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}
		
			protected override global::System.Type ThresholdType {
				get { return typeof (Direction); }
			}
		
			/// <summary>
			/// One cached static field ID per enum constant; each stays IntPtr.Zero until its
			/// property is first read.
			/// </summary>
			static IntPtr LEFT_jfieldId;
			static IntPtr NONE_jfieldId;
			static IntPtr RIGHT_jfieldId;
			static IntPtr VERTICAL_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/class[@name='WeekView.Direction']/field[@name='LEFT']"
			[Register ("LEFT")]
			public static global::Com.Taltetix.Weekview.WeekView.Direction Left {
				// Only the field ID is cached; the enum object is read from Java on every access,
				// and TransferLocalRef hands the returned local reference to the wrapper to
				// manage.
				get {
					if (LEFT_jfieldId == IntPtr.Zero)
						LEFT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LEFT", "Lcom/taltetix/weekview/WeekView$Direction;");
					return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.Direction> (JNIEnv.GetStaticObjectField (class_ref, LEFT_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/class[@name='WeekView.Direction']/field[@name='NONE']"
			[Register ("NONE")]
			public static global::Com.Taltetix.Weekview.WeekView.Direction None {
				// Same steps as Left, reading the NONE constant instead.
				get {
					if (NONE_jfieldId == IntPtr.Zero)
						NONE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NONE", "Lcom/taltetix/weekview/WeekView$Direction;");
					return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.Direction> (JNIEnv.GetStaticObjectField (class_ref, NONE_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/class[@name='WeekView.Direction']/field[@name='RIGHT']"
			[Register ("RIGHT")]
			public static global::Com.Taltetix.Weekview.WeekView.Direction Right {
				// Same steps as Left, reading the RIGHT constant.
				get {
					if (RIGHT_jfieldId == IntPtr.Zero)
						RIGHT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RIGHT", "Lcom/taltetix/weekview/WeekView$Direction;");
					return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.Direction> (JNIEnv.GetStaticObjectField (class_ref, RIGHT_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/class[@name='WeekView.Direction']/field[@name='VERTICAL']"
			[Register ("VERTICAL")]
			public static global::Com.Taltetix.Weekview.WeekView.Direction Vertical {
				// Same steps as Left, reading the VERTICAL constant.
				get {
					if (VERTICAL_jfieldId == IntPtr.Zero)
						VERTICAL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "VERTICAL", "Lcom/taltetix/weekview/WeekView$Direction;");
					return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.Direction> (JNIEnv.GetStaticObjectField (class_ref, VERTICAL_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}
			
			/// <summary>
			/// Wraps an existing Java enum reference; because it is internal, code outside this
			/// assembly gets Direction values only from the four static properties.
			/// </summary>
			internal Direction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
		// Metadata.xml XPath class reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/class[@name='WeekView.DragListener']"
		[global::Android.Runtime.Register ("com/taltetix/weekview/WeekView$DragListener", DoNotGenerateAcw=true)]
		public class DragListener : global::Java.Lang.Object, global::Android.Views.View.IOnDragListener {
			/// <summary>
			/// Cached class handle, filled by FindClass on first use of class_ref, as in Direction.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get { return JNIEnv.FindClass ("com/taltetix/weekview/WeekView$DragListener", ref java_class_handle); }
			}
		
			/// <summary>
			/// The Java class OnDrag falls back to with a non-virtual call when this object is a
			/// managed subclass.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}
		
			/// <summary>
			/// Compared with GetType() in OnDrag to decide between virtual and non-virtual
			/// dispatch.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (DragListener); }
			}
		
			/// <summary>
			/// Wraps an already existing Java DragListener; transfer decides whether this wrapper
			/// takes over the JNI reference.
			/// </summary>
			protected DragListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		
			/// <summary>
			/// Holding the wrapper delegate in a static field keeps it reachable for as long as
			/// native code may call it.
			/// </summary>
			static Delegate cb_onDrag_Landroid_view_View_Landroid_view_DragEvent_;
		#pragma warning disable 0169
			/// <summary>
			/// Its name is the third argument of the Register attribute on OnDrag, which ties the
			/// Java onDrag method to n_OnDrag when a managed subclass overrides OnDrag; the
			/// delegate is created only once.
			/// </summary>
			static Delegate GetOnDrag_Landroid_view_View_Landroid_view_DragEvent_Handler ()
			{
				if (cb_onDrag_Landroid_view_View_Landroid_view_DragEvent_ == null)
					cb_onDrag_Landroid_view_View_Landroid_view_DragEvent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_OnDrag_Landroid_view_View_Landroid_view_DragEvent_);
				return cb_onDrag_Landroid_view_View_Landroid_view_DragEvent_;
			}
		
			/// <summary>
			/// Entry point from Java for onDrag: the peer and both arguments are wrapped without
			/// taking ownership, and the call goes through the virtual OnDrag so that a managed
			/// override runs; its bool is returned to Java unchanged.
			/// </summary>
			static bool n_OnDrag_Landroid_view_View_Landroid_view_DragEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Taltetix.Weekview.WeekView.DragListener __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.DragListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.View p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.DragEvent p1 = global::Java.Lang.Object.GetObject<global::Android.Views.DragEvent> (native_p1, JniHandleOwnership.DoNotTransfer);
				return __this.OnDrag (p0, p1);
			}
#pragma warning restore 0169
		
			/// <summary>
			/// Static, unlike the invokers' method IDs, because class_ref here is always the same
			/// DragListener class.
			/// </summary>
			static IntPtr id_onDrag_Landroid_view_View_Landroid_view_DragEvent_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/class[@name='WeekView.DragListener']/method[@name='onDrag' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='android.view.DragEvent']]"
			[Register ("onDrag", "(Landroid/view/View;Landroid/view/DragEvent;)Z", "GetOnDrag_Landroid_view_View_Landroid_view_DragEvent_Handler")]
			public virtual unsafe bool OnDrag (global::Android.Views.View p0, global::Android.Views.DragEvent p1)
			{
				// Resolved on the first call only; the signature is two object parameters and a
				// boolean result.
				if (id_onDrag_Landroid_view_View_Landroid_view_DragEvent_ == IntPtr.Zero)
					id_onDrag_Landroid_view_View_Landroid_view_DragEvent_ = JNIEnv.GetMethodID (class_ref, "onDrag", "(Landroid/view/View;Landroid/view/DragEvent;)Z");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				bool __ret;
				// An exact DragListener makes a normal virtual Java call. For a managed subclass,
				// base.OnDrag makes a non-virtual call on the DragListener class, so Java's own
				// onDrag runs instead of re-entering the managed override through n_OnDrag, which
				// would recurse. On that path the method ID is looked up on every call.
				if (((object) this).GetType () == ThresholdType)
					__ret = JNIEnv.CallBooleanMethod (Handle, id_onDrag_Landroid_view_View_Landroid_view_DragEvent_, __args);
				else
					__ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onDrag", "(Landroid/view/View;Landroid/view/DragEvent;)Z"), __args);
				// Keeps both managed wrappers alive until the JNI call has returned, so their Java
				// references cannot be released while Java is still using them.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				return __ret;
			}
		
		}
	
		/// <summary>
		/// Wraps any Java object that implements DropListener; DoNotGenerateAcw means no new Java
		/// class is made for this type, and the name is the existing interface.
		/// </summary>
		[global::Android.Runtime.Register ("com/taltetix/weekview/WeekView$DropListener", DoNotGenerateAcw=true)]
		internal class IDropListenerInvoker : global::Java.Lang.Object, IDropListener {
		
			/// <summary>
			/// Global reference to the wrapped object's own runtime class, not the interface; set
			/// in the constructor and freed in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// The interface class, which Validate checks incoming handles against.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/taltetix/weekview/WeekView$DropListener");
			/// <summary>
			/// Returns the per-instance class, so each invoker resolves methods on the class of the
			/// object it actually wraps.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IDropListenerInvoker); }
			}

			/// <summary>
			/// Maps a JNI handle to an IDropListener through the runtime's peer lookup; transfer
			/// tells it who is responsible for releasing the handle.
			/// </summary>
			public static IDropListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IDropListener> (handle, transfer);
			}

			/// <summary>
			/// Runs as the base-constructor argument, so the type check happens before the base
			/// takes the handle; a handle that is not a DropListener throws InvalidCastException
			/// naming its actual Java class.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.taltetix.weekview.WeekView.DropListener"));
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference before the base releases the object itself;
			/// zeroing the field makes a second Dispose skip the deletion.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate runs first, then the base stores the handle, and only then can Handle be
			/// used to query the object's class.
			/// </summary>
			public IDropListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is valid only in the current JNI
				// frame, so it is promoted to a global reference and the local slot is released at
				// once.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Cached wrapper delegate for n_OnDrop, kept in a static field for the same reason as
			/// the one in DragListener.
			/// </summary>
			static Delegate cb_onDrop_Landroid_view_View_Ljava_util_Calendar_;
			/// <summary>
			/// Creates the delegate once; later calls return the cached one.
			/// </summary>
			static Delegate GetOnDrop_Landroid_view_View_Ljava_util_Calendar_Handler ()
			{
				if (cb_onDrop_Landroid_view_View_Ljava_util_Calendar_ == null)
					cb_onDrop_Landroid_view_View_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnDrop_Landroid_view_View_Ljava_util_Calendar_);
				return cb_onDrop_Landroid_view_View_Ljava_util_Calendar_;
			}

			/// <summary>
			/// Entry point from Java for onDrop: it wraps the peer, the View and the Calendar
			/// without taking ownership and forwards to the managed IDropListener.
			/// </summary>
			static void n_OnDrop_Landroid_view_View_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Taltetix.Weekview.WeekView.IDropListener __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IDropListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.View p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Java.Util.Calendar p1 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnDrop (p0, p1);
			}

			/// <summary>
			/// An instance field, not static, because the ID is resolved on class_ref, which is
			/// each wrapped object's own class and can differ between invoker instances.
			/// </summary>
			IntPtr id_onDrop_Landroid_view_View_Ljava_util_Calendar_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='WeekView.DropListener']/method[@name='onDrop' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='java.util.Calendar']]"
			public unsafe void OnDrop (global::Android.Views.View p0, global::Java.Util.Calendar p1)
			{
				// Resolved on the first call for this instance and reused afterwards.
				if (id_onDrop_Landroid_view_View_Ljava_util_Calendar_ == IntPtr.Zero)
					id_onDrop_Landroid_view_View_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "onDrop", "(Landroid/view/View;Ljava/util/Calendar;)V");
				// Two stack slots, View first and Calendar second, following the JNI signature.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// A virtual call into the wrapped Java object; the void result needs no
				// conversion.
				JNIEnv.CallVoidMethod (Handle, id_onDrop_Landroid_view_View_Ljava_util_Calendar_, __args);
			}

		}
		/// <summary>
		/// Carries the View and the Calendar from onDrop in their original order as P0 and P1.
		/// </summary>
		public class DropEventArgs : global::System.EventArgs {
			public DropEventArgs (global::Android.Views.View p0, global::Java.Util.Calendar p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}
		
			global::Android.Views.View p0;
			public global::Android.Views.View P0 {
				get { return p0; }
			}
		
			global::Java.Util.Calendar p1;
			public global::Java.Util.Calendar P1 {
				get { return p1; }
			}
		}

		/// <summary>
		/// Java peer class that forwards onDrop callbacks into the Handler below, built the same
		/// way as the AddEventClickListener implementor.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/taltetix/weekview/WeekView_DropListenerImplementor")]
		internal sealed class IDropListenerImplementor : global::Java.Lang.Object, IDropListener {
			/// <summary>
			/// Becomes the sender of each raised DropEventArgs event.
			/// </summary>
			object sender;
		
			/// <summary>
			/// Same two-step construction as the AddEventClickListener implementor, using this
			/// type's own Java peer class.
			/// </summary>
			public IDropListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/taltetix/weekview/WeekView_DropListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
			{
				// Completes the Java object with its no-argument constructor once the managed peer
				// exists.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}
		
		#pragma warning disable 0169
			/// <summary>
			/// Null when nothing is subscribed; subscribers change it directly.
			/// </summary>
			public EventHandler<DropEventArgs> Handler;
		#pragma warning restore 0169
		
			#region IDropListenerImplementor

			/// <summary>
			/// Raises Handler only if at least one delegate is attached, reading it once so removal
			/// during the call cannot produce a null invocation.
			/// </summary>
			public void OnDrop (global::Android.Views.View p0, global::Java.Util.Calendar p1)
			{
				var __h = Handler;
				if (__h != null)
					__h (sender, new DropEventArgs (p0, p1));
			}
			
			#endregion
			
			/// <summary>
			/// True when the last subscriber has been removed and Handler is back to null.
			/// </summary>
			internal static bool __IsEmpty (IDropListenerImplementor value)
			{
				return value.Handler == null;
			}
		}
	
		/// <summary>
		/// Invoker for Java objects implementing EmptyViewClickListener, laid out like the
		/// DropListener invoker but with a single Calendar argument.
		/// </summary>
		[global::Android.Runtime.Register ("com/taltetix/weekview/WeekView$EmptyViewClickListener", DoNotGenerateAcw=true)]
		internal class IEmptyViewClickListenerInvoker : global::Java.Lang.Object, IEmptyViewClickListener {
		
			/// <summary>
			/// Per-instance global reference to the wrapped object's runtime class, released in
			/// Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Interface class that Validate tests handles against, resolved when the type is
			/// initialized.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/taltetix/weekview/WeekView$EmptyViewClickListener");
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IEmptyViewClickListenerInvoker); }
			}

			/// <summary>
			/// Peer lookup for an EmptyViewClickListener handle, with transfer deciding who
			/// releases the handle.
			/// </summary>
			public static IEmptyViewClickListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IEmptyViewClickListener> (handle, transfer);
			}

			/// <summary>
			/// Rejects handles that are not EmptyViewClickListener instances before the base
			/// constructor takes them.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.taltetix.weekview.WeekView.EmptyViewClickListener"));
				return handle;
			}

			/// <summary>
			/// Frees the class reference first and zeroes it, so repeated disposal does not delete
			/// it twice.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Promotes the object's class to a global reference after validation, releasing the
			/// temporary local reference right away.
			/// </summary>
			public IEmptyViewClickListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Static cache for the wrapper delegate of n_OnEmptyViewClicked.
			/// </summary>
			static Delegate cb_onEmptyViewClicked_Ljava_util_Calendar_;
		#pragma warning disable 0169
			/// <summary>
			/// Builds the wrapper delegate on the first request only.
			/// </summary>
			static Delegate GetOnEmptyViewClicked_Ljava_util_Calendar_Handler ()
			{
				if (cb_onEmptyViewClicked_Ljava_util_Calendar_ == null)
					cb_onEmptyViewClicked_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnEmptyViewClicked_Ljava_util_Calendar_);
				return cb_onEmptyViewClicked_Ljava_util_Calendar_;
			}

			/// <summary>
			/// Java-to-managed entry point: the peer and its single Calendar argument are wrapped
			/// without ownership and passed to OnEmptyViewClicked.
			/// </summary>
			static void n_OnEmptyViewClicked_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Taltetix.Weekview.WeekView.IEmptyViewClickListener __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEmptyViewClickListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnEmptyViewClicked (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance method ID, because it is resolved against this instance's class_ref.
			/// </summary>
			IntPtr id_onEmptyViewClicked_Ljava_util_Calendar_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='WeekView.EmptyViewClickListener']/method[@name='onEmptyViewClicked' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
			public unsafe void OnEmptyViewClicked (global::Java.Util.Calendar p0)
			{
				// Looked up lazily; the signature takes one Calendar and returns void.
				if (id_onEmptyViewClicked_Ljava_util_Calendar_ == IntPtr.Zero)
					id_onEmptyViewClicked_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "onEmptyViewClicked", "(Ljava/util/Calendar;)V");
				// A single stack slot is enough for the one Calendar argument.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_onEmptyViewClicked_Ljava_util_Calendar_, __args);
			}

		}
		/// <summary>
		/// Carries the single Calendar passed to onEmptyViewClicked as P0.
		/// </summary>
		public class EmptyViewClickEventArgs : global::System.EventArgs {
			public EmptyViewClickEventArgs (global::Java.Util.Calendar p0)
			{
				this.p0 = p0;
			}
		
			global::Java.Util.Calendar p0;
			public global::Java.Util.Calendar P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// Java peer class for .NET subscribers of the empty-view click callback.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/taltetix/weekview/WeekView_EmptyViewClickListenerImplementor")]
		internal sealed class IEmptyViewClickListenerImplementor : global::Java.Lang.Object, IEmptyViewClickListener {
			/// <summary>
			/// Reported as the sender of every EmptyViewClickEventArgs raised here.
			/// </summary>
			object sender;
		
			/// <summary>
			/// StartCreateInstance supplies the handle to the base, and FinishCreateInstance in the
			/// body completes the Java object.
			/// </summary>
			public IEmptyViewClickListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/taltetix/weekview/WeekView_EmptyViewClickListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}
		
		#pragma warning disable 0169
			/// <summary>
			/// Null means no subscribers, in which case callbacks from Java do nothing.
			/// </summary>
			public EventHandler<EmptyViewClickEventArgs> Handler;
		#pragma warning restore 0169
		
			#region IEmptyViewClickListenerImplementor

			/// <summary>
			/// Snapshots Handler before testing it, then raises it with the Calendar wrapped in
			/// EventArgs.
			/// </summary>
			public void OnEmptyViewClicked (global::Java.Util.Calendar p0)
			{
				var __h = Handler;
				if (__h != null)
					__h (sender, new EmptyViewClickEventArgs (p0));
			}
			
			#endregion
			
			/// <summary>
			/// Reports whether every subscriber has been removed.
			/// </summary>
			internal static bool __IsEmpty (IEmptyViewClickListenerImplementor value)
			{
				return value.Handler == null;
			}
		}
	
		/// <summary>
		/// Invoker for Java objects implementing EmptyViewLongPressListener; it follows the same
		/// validate, class-reference and lazy method ID steps as the other invokers.
		/// </summary>
		[global::Android.Runtime.Register ("com/taltetix/weekview/WeekView$EmptyViewLongPressListener", DoNotGenerateAcw=true)]
		internal class IEmptyViewLongPressListenerInvoker : global::Java.Lang.Object, IEmptyViewLongPressListener {
		
			/// <summary>
			/// Global reference to the wrapped object's runtime class; zero after Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Interface class used only for the instance check in Validate.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/taltetix/weekview/WeekView$EmptyViewLongPressListener");
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IEmptyViewLongPressListenerInvoker); }
			}

			/// <summary>
			/// Returns the managed IEmptyViewLongPressListener for a JNI handle through the
			/// runtime's peer lookup.
			/// </summary>
			public static IEmptyViewLongPressListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IEmptyViewLongPressListener> (handle, transfer);
			}

			/// <summary>
			/// Throws InvalidCastException with the object's real Java class name when the handle
			/// does not implement the interface.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.taltetix.weekview.WeekView.EmptyViewLongPressListener"));
				return handle;
			}

			/// <summary>
			/// Releases the global class reference, then lets the base dispose the wrapped object.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// The class reference can only be taken after base construction, since it needs
			/// Handle.
			/// </summary>
			public IEmptyViewLongPressListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Holds the wrapper delegate for n_OnEmptyViewLongPress once it has been created.
			/// </summary>
			static Delegate cb_onEmptyViewLongPress_Ljava_util_Calendar_;
		#pragma warning disable 0169
			/// <summary>
			/// Lazily creates and caches the delegate for native registration.
			/// </summary>
			static Delegate GetOnEmptyViewLongPress_Ljava_util_Calendar_Handler ()
			{
				if (cb_onEmptyViewLongPress_Ljava_util_Calendar_ == null)
					cb_onEmptyViewLongPress_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnEmptyViewLongPress_Ljava_util_Calendar_);
				return cb_onEmptyViewLongPress_Ljava_util_Calendar_;
			}

			/// <summary>
			/// Called from Java with the listener object and one Calendar, both wrapped without
			/// taking ownership.
			/// </summary>
			static void n_OnEmptyViewLongPress_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Taltetix.Weekview.WeekView.IEmptyViewLongPressListener __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEmptyViewLongPressListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnEmptyViewLongPress (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Instance-level cache, tied to this instance's class_ref.
			/// </summary>
			IntPtr id_onEmptyViewLongPress_Ljava_util_Calendar_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='WeekView.EmptyViewLongPressListener']/method[@name='onEmptyViewLongPress' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
			public unsafe void OnEmptyViewLongPress (global::Java.Util.Calendar p0)
			{
				// Resolved once per instance, on the first call.
				if (id_onEmptyViewLongPress_Ljava_util_Calendar_ == IntPtr.Zero)
					id_onEmptyViewLongPress_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "onEmptyViewLongPress", "(Ljava/util/Calendar;)V");
				// One stack slot holds the Calendar argument for the duration of the call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_onEmptyViewLongPress_Ljava_util_Calendar_, __args);
			}

		}
		/// <summary>
		/// Holds the Calendar from onEmptyViewLongPress as P0.
		/// </summary>
		public class EmptyViewLongPressEventArgs : global::System.EventArgs {
			public EmptyViewLongPressEventArgs (global::Java.Util.Calendar p0)
			{
				this.p0 = p0;
			}
		
			global::Java.Util.Calendar p0;
			public global::Java.Util.Calendar P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// Java peer class whose long-press callbacks are turned into .NET events.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/taltetix/weekview/WeekView_EmptyViewLongPressListenerImplementor")]
		internal sealed class IEmptyViewLongPressListenerImplementor : global::Java.Lang.Object, IEmptyViewLongPressListener {
			/// <summary>
			/// Sender passed to each subscriber.
			/// </summary>
			object sender;
		
			/// <summary>
			/// Two-step creation as in the other implementors, taking ownership of the new Java
			/// object's local reference.
			/// </summary>
			public IEmptyViewLongPressListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/taltetix/weekview/WeekView_EmptyViewLongPressListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
			{
				// Finishes Java construction with the no-argument constructor once the managed
				// peer exists.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}
		
		#pragma warning disable 0169
			/// <summary>
			/// Multicast delegate of subscribers; null when empty.
			/// </summary>
			public EventHandler<EmptyViewLongPressEventArgs> Handler;
		#pragma warning restore 0169
		
			#region IEmptyViewLongPressListenerImplementor

			/// <summary>
			/// Raises the event only when Handler is not null, reading it once.
			/// </summary>
			public void OnEmptyViewLongPress (global::Java.Util.Calendar p0)
			{
				var __h = Handler;
				if (__h != null)
					__h (sender, new EmptyViewLongPressEventArgs (p0));
			}
			
			#endregion
			
			/// <summary>
			/// True when no subscriber delegates remain.
			/// </summary>
			internal static bool __IsEmpty (IEmptyViewLongPressListenerImplementor value)
			{
				return value.Handler == null;
			}
		}
	
		[global::Android.Runtime.Register ("com/taltetix/weekview/WeekView$EventClickListener", DoNotGenerateAcw=true)]
		internal partial class IEventClickListenerInvoker : global::Java.Lang.Object, IEventClickListener {
		
			/// <summary>
			/// Per-instance global reference to the class of the wrapped EventClickListener object,
			/// created in the constructor and released in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Lets method resolution use the wrapped object's actual class instead of the
			/// interface.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IEventClickListenerInvoker); }
			}

			/// <summary>
			/// Peer lookup for an IEventClickListener handle; transfer decides ownership of the
			/// handle.
			/// </summary>
			public static IEventClickListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IEventClickListener> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor and throws InvalidCastException for any handle that
			/// is not an EventClickListener.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.taltetix.weekview.WeekView.EventClickListener"));
				return handle;
			}

			/// <summary>
			/// Deletes the class reference once and zeroes it, then lets the base release the
			/// wrapped object.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// After validation, the runtime class is promoted to a global reference and its local
			/// reference released immediately.
			/// </summary>
			public IEventClickListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Static slot caching the wrapper delegate for the onEventClick callback, whose
			/// parameters are a WeekViewEvent and a RectF.
			/// </summary>
			static Delegate cb_onEventClick_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_;
			/// <summary>
			/// Creates the delegate for n_OnEventClick on the first request and returns the cached
			/// one after that.
			/// </summary>
			static Delegate GetOnEventClick_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_Handler ()
			{
				if (cb_onEventClick_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_ == null)
					cb_onEventClick_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnEventClick_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_);
				return cb_onEventClick_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_;
			}

			/// <summary>
			/// Per-instance cache for the onEventClick method ID, which depends on this instance's
			/// class_ref.
			/// </summary>
			IntPtr id_onEventClick_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_;

		}
	}
}
