/*
 * Binds the Java listener types nested in the WeekView view class to .NET so that callbacks can
 * cross between Java and managed code in both directions. Managed calls such as OnScale or
 * OnZoomEnd look up a JNI method ID once, pack the arguments into a stack-allocated JValue array
 * and invoke the Java method on the wrapped handle. Java calls come back through static n_
 * methods, which the runtime registers through the delegates returned by the Get…Handler methods
 * named in each Register attribute, and these forward to the managed peer. The ZoomEndListener
 * invoker wraps a Java object that implements the interface, while the implementor is a Java-side
 * object that turns onZoomEnd into a .NET event carrying ZoomEndEventArgs.
 */
using System;
using Android.Runtime;

namespace Com.Taltetix.Weekview
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']"
	public partial class WeekView : global::Android.Views.View
	{
		// Metadata.xml XPath interface reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='AddEventClickListener']"
		[global::Android.Runtime.Register ("com/taltetix/weekview/WeekView$AddEventClickListener", "", "Com.Taltetix.Weekview.WeekView/IAddEventClickListenerInvoker")]
		public interface IAddEventClickListener : IJavaObject, IDisposable
		{

			// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='AddEventClickListener']/method[@name='onAddEventClicked' and count(parameter)=2 and parameter[1][@type='java.util.Calendar'] and parameter[2][@type='java.util.Calendar']]"
			[global::Android.Runtime.Register ("onAddEventClicked", "(Ljava/util/Calendar;Ljava/util/Calendar;)V", "GetOnAddEventClicked_Ljava_util_Calendar_Ljava_util_Calendar_Handler:Com.Taltetix.Weekview.WeekView/IAddEventClickListenerInvoker, BindingsWeekView")]
			void OnAddEventClicked (global::Java.Util.Calendar p0, global::Java.Util.Calendar p1);

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView.WeekViewGestureListener']"
		public partial class WeekViewGestureListener : global::Java.Lang.Object, global::Android.Views.ScaleGestureDetector.IOnScaleGestureListener
		{

			/// <summary>
			/// Calls the Java onScale on the wrapped object and returns its boolean result.
			/// </summary>
			[global::Android.Runtime.Register ("onScale", "(Landroid/view/ScaleGestureDetector;)Z", "GetOnScale_Landroid_view_ScaleGestureDetector_Handler")]
			public virtual unsafe bool OnScale (global::Android.Views.ScaleGestureDetector p0)
			{
				// The method ID is resolved on first use and cached, so later calls skip the JNI
				// lookup.
				if (id_onScale_Landroid_view_ScaleGestureDetector_ == IntPtr.Zero)
					id_onScale_Landroid_view_ScaleGestureDetector_ = JNIEnv.GetMethodID (class_ref, "onScale", "(Landroid/view/ScaleGestureDetector;)Z");
				// One slot holds the single argument; stack allocation keeps the call free of heap
				// garbage and lasts only for this call.
				var __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				bool __ret;
				// For the exact bound type a normal virtual call is used; for a managed subclass
				// the nonvirtual call on ThresholdClass runs the Java implementation directly, so
				// a base call from an override does not dispatch back into that override.
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallBooleanMethod  (Handle, id_onScale_Landroid_view_ScaleGestureDetector_, __args);
				else
					__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onScale", "(Landroid/view/ScaleGestureDetector;)Z"), __args);
				// The JValue holds only the raw handle, so this keeps the managed wrapper of p0
				// reachable until the Java call has returned.
				GC.KeepAlive (p0);
				return __ret;
			}

#pragma warning disable 0169
			/// <summary>
			/// Supplies the delegate the runtime binds to the Java onScaleBegin. It is created on
			/// first request and then reused from the static field.
			/// </summary>
			static Delegate GetOnScaleBegin_Landroid_view_ScaleGestureDetector_Handler ()
			{
				if (cb_onScaleBegin_Landroid_view_ScaleGestureDetector_ == null)
					cb_onScaleBegin_Landroid_view_ScaleGestureDetector_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_OnScaleBegin_Landroid_view_ScaleGestureDetector_);
				return cb_onScaleBegin_Landroid_view_ScaleGestureDetector_;
			}

			/// <summary>
			/// Entry point for Java calls to onScaleBegin. The JNI handles belong to the caller,
			/// hence DoNotTransfer. Dispatch goes through the virtual OnScaleBegin, so a managed
			/// override receives the callback.
			/// </summary>
			static bool n_OnScaleBegin_Landroid_view_ScaleGestureDetector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Taltetix.Weekview.WeekView.WeekViewGestureListener __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.WeekViewGestureListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.ScaleGestureDetector p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ScaleGestureDetector> (native_p0, JniHandleOwnership.DoNotTransfer);
				return __this.OnScaleBegin (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Same pattern as OnScale, with its own cached method ID for onScaleBegin.
			/// </summary>
			[global::Android.Runtime.Register ("onScaleBegin", "(Landroid/view/ScaleGestureDetector;)Z", "GetOnScaleBegin_Landroid_view_ScaleGestureDetector_Handler")]
			public virtual unsafe bool OnScaleBegin (global::Android.Views.ScaleGestureDetector p0)
			{
				if (id_onScaleBegin_Landroid_view_ScaleGestureDetector_ == IntPtr.Zero)
					id_onScaleBegin_Landroid_view_ScaleGestureDetector_ = JNIEnv.GetMethodID (class_ref, "onScaleBegin", "(Landroid/view/ScaleGestureDetector;)Z");
				var __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				bool __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallBooleanMethod  (Handle, id_onScaleBegin_Landroid_view_ScaleGestureDetector_, __args);
				else
					__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onScaleBegin", "(Landroid/view/ScaleGestureDetector;)Z"), __args);
				GC.KeepAlive (p0);
				return __ret;
			}

#pragma warning disable 0169
			/// <summary>
			/// Supplies the delegate for Java onScaleEnd; Action is used because the Java method
			/// returns void.
			/// </summary>
			static Delegate GetOnScaleEnd_Landroid_view_ScaleGestureDetector_Handler ()
			{
				if (cb_onScaleEnd_Landroid_view_ScaleGestureDetector_ == null)
					cb_onScaleEnd_Landroid_view_ScaleGestureDetector_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnScaleEnd_Landroid_view_ScaleGestureDetector_);
				return cb_onScaleEnd_Landroid_view_ScaleGestureDetector_;
			}

			/// <summary>
			/// Resolves the managed listener and the detector from their handles, then runs the
			/// virtual OnScaleEnd with no result sent back to Java.
			/// </summary>
			static void n_OnScaleEnd_Landroid_view_ScaleGestureDetector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Taltetix.Weekview.WeekView.WeekViewGestureListener __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.WeekViewGestureListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.ScaleGestureDetector p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ScaleGestureDetector> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnScaleEnd (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Void counterpart of OnScaleBegin, so it uses the void JNI call variants and returns
			/// nothing.
			/// </summary>
			[global::Android.Runtime.Register ("onScaleEnd", "(Landroid/view/ScaleGestureDetector;)V", "GetOnScaleEnd_Landroid_view_ScaleGestureDetector_Handler")]
			public virtual unsafe void OnScaleEnd (global::Android.Views.ScaleGestureDetector p0)
			{
				if (id_onScaleEnd_Landroid_view_ScaleGestureDetector_ == IntPtr.Zero)
					id_onScaleEnd_Landroid_view_ScaleGestureDetector_ = JNIEnv.GetMethodID (class_ref, "onScaleEnd", "(Landroid/view/ScaleGestureDetector;)V");
				var __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_onScaleEnd_Landroid_view_ScaleGestureDetector_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onScaleEnd", "(Landroid/view/ScaleGestureDetector;)V"), __args);
				// Keeps p0 alive through the JNI call for the same reason as in OnScale.
				GC.KeepAlive (p0);
			}

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='ZoomEndListener']"
		[global::Android.Runtime.Register ("com/taltetix/weekview/WeekView$ZoomEndListener", DoNotGenerateAcw=true)]
		internal class IZoomEndListenerInvoker : global::Java.Lang.Object, global::Com.Taltetix.Weekview.WeekView.IZoomEndListener {

			/// <summary>
			/// Resolved once when the type is initialized; Validate uses it only for the instance
			/// check.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/taltetix/weekview/WeekView$ZoomEndListener");

			/// <summary>
			/// Uses the runtime class of the wrapped object, which is held in class_ref, rather
			/// than the interface class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override System.Type ThresholdType { get { return typeof(IZoomEndListenerInvoker); } }

			/// <summary>
			/// Global reference owned by this invoker; it is taken in the constructor and released
			/// in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns the managed peer for the handle, with transfer stating who owns the
			/// reference.
			/// </summary>
			public static global::Com.Taltetix.Weekview.WeekView.IZoomEndListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IZoomEndListener> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor, so wrapping an object that is not a
			/// ZoomEndListener throws at once and names its real class instead of failing later on
			/// a method call.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.taltetix.weekview.WeekView.ZoomEndListener"));
				return handle;
			}

			/// <summary>
			/// Deletes the class reference at most once: it is zeroed after deletion, so a second
			/// Dispose skips it. The base call then releases the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// GetObjectClass returns a local reference that is valid only in the current JNI
			/// frame, so it is promoted to a global one and the local reference is deleted to free
			/// its slot.
			/// </summary>
			public IZoomEndListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Shared by all invokers, since the native callback is the same for every instance.
			/// </summary>
			static Delegate cb_onZoomEnd_I;
#pragma warning disable 0169
			static Delegate GetOnZoomEnd_IHandler ()
			{
				if (cb_onZoomEnd_I == null)
					cb_onZoomEnd_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnZoomEnd_I);
				return cb_onZoomEnd_I;
			}

			/// <summary>
			/// Java-to-managed entry for onZoomEnd; the int arrives by value and needs no
			/// conversion.
			/// </summary>
			static void n_OnZoomEnd_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Com.Taltetix.Weekview.WeekView.IZoomEndListener __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IZoomEndListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnZoomEnd (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Kept per instance because it is looked up on each object's own class_ref.
			/// </summary>
			IntPtr id_onZoomEnd_I;
			/// <summary>
			/// Always uses a virtual call on the Java object. GC.KeepAlive is not needed here
			/// because the only argument is a primitive.
			/// </summary>
			public unsafe void OnZoomEnd (int p0)
			{
				if (id_onZoomEnd_I == IntPtr.Zero)
					id_onZoomEnd_I = JNIEnv.GetMethodID (class_ref, "onZoomEnd", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod  (Handle, id_onZoomEnd_I, __args);
			}

		}

		/// <summary>
		/// Carries the int passed to onZoomEnd, unchanged, to .NET event handlers.
		/// </summary>
		public class ZoomEndEventArgs : System.EventArgs
		{
			int p0;

			public ZoomEndEventArgs (int p0)
			{
				this.p0 = p0;
			}

			/// <summary>
			/// Read-only; set only by the constructor.
			/// </summary>
			public int P0 {
				get {
					return p0;
				}
			}
		}

		/// <summary>
		/// Java-side listener object whose onZoomEnd callbacks reach the managed OnZoomEnd below,
		/// which raises Handler.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/taltetix/weekview/WeekView_ZoomEndListenerImplementor")]
		internal sealed class IZoomEndListenerImplementor : global::Java.Lang.Object, IZoomEndListener
		{
			/// <summary>
			/// Passed as the sender of every event raised; it is stored as given and never checked.
			/// </summary>
			object sender;

			/// <summary>
			/// The Java object is created in two steps: the base constructor takes over the new
			/// handle's local reference, and FinishCreateInstance runs the no-argument Java
			/// constructor once the managed peer exists.
			/// </summary>
			public IZoomEndListenerImplementor (object sender) :
				base (Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/taltetix/weekview/WeekView_ZoomEndListenerImplementor", "()V"),
					Android.Runtime.JniHandleOwnership.TransferLocalRef)
			{
				Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}

			public void OnZoomEnd (int p0)
			{
				// Copying Handler to a local means a handler removed between the null check and
				// the call cannot cause a null invocation; with no handler the callback is
				// dropped.
				var __h = Handler;
				if (__h != null)
					__h (sender, new ZoomEndEventArgs (p0));
			}

			/// <summary>
			/// Lets code holding the implementor tell whether any subscriber remains. A null value
			/// throws NullReferenceException.
			/// </summary>
			internal static bool __IsEmpty (IZoomEndListenerImplementor value)
			{
				return value.Handler == null;
			}

			/// <summary>
			/// Multicast delegate; handlers combined with += are all invoked in order on each zoom
			/// end.
			/// </summary>
			public EventHandler<ZoomEndEventArgs> Handler;
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='DropListener']"
		[global::Android.Runtime.Register ("com/taltetix/weekview/WeekView$DropListener", "", "Com.Taltetix.Weekview.WeekView/IDropListenerInvoker")]
		public interface IDropListener : IJavaObject, IDisposable
		{

			// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='DropListener']/method[@name='onDrop' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='java.util.Calendar']]"
			[global::Android.Runtime.Register ("onDrop", "(Landroid/view/View;Ljava/util/Calendar;)V", "GetOnDrop_Landroid_view_View_Ljava_util_Calendar_Handler:Com.Taltetix.Weekview.WeekView/IDropListenerInvoker, BindingsWeekView")]
			void OnDrop (global::Android.Views.View p0, global::Java.Util.Calendar p1);

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='EmptyViewClickListener']"
		[global::Android.Runtime.Register ("com/taltetix/weekview/WeekView$EmptyViewClickListener", "", "Com.Taltetix.Weekview.WeekView/IEmptyViewClickListenerInvoker")]
		public interface IEmptyViewClickListener : IJavaObject, IDisposable
		{

			// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='EmptyViewClickListener']/method[@name='onEmptyViewClicked' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
			[global::Android.Runtime.Register ("onEmptyViewClicked", "(Ljava/util/Calendar;)V", "GetOnEmptyViewClicked_Ljava_util_Calendar_Handler:Com.Taltetix.Weekview.WeekView/IEmptyViewClickListenerInvoker, BindingsWeekView")]
			void OnEmptyViewClicked (global::Java.Util.Calendar p0);

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='EmptyViewLongPressListener']"
		[global::Android.Runtime.Register ("com/taltetix/weekview/WeekView$EmptyViewLongPressListener", "", "Com.Taltetix.Weekview.WeekView/IEmptyViewLongPressListenerInvoker")]
		public interface IEmptyViewLongPressListener : IJavaObject, IDisposable
		{

			// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='EmptyViewLongPressListener']/method[@name='onEmptyViewLongPress' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
			[global::Android.Runtime.Register ("onEmptyViewLongPress", "(Ljava/util/Calendar;)V", "GetOnEmptyViewLongPress_Ljava_util_Calendar_Handler:Com.Taltetix.Weekview.WeekView/IEmptyViewLongPressListenerInvoker, BindingsWeekView")]
			void OnEmptyViewLongPress (global::Java.Util.Calendar p0);

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='EventClickListener']"
		[global::Android.Runtime.Register ("com/taltetix/weekview/WeekView$EventClickListener", "", "Com.Taltetix.Weekview.WeekView/IEventClickListenerInvoker")]
		public interface IEventClickListener : IJavaObject, IDisposable
		{

			// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='EventClickListener']/method[@name='onEventClick' and count(parameter)=2 and parameter[1][@type='com.taltetix.weekview.WeekViewEvent'] and parameter[2][@type='android.graphics.RectF']]"
			[global::Android.Runtime.Register ("onEventClick", "(Lcom/taltetix/weekview/WeekViewEvent;Landroid/graphics/RectF;)V", "GetOnEventClick_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_Handler:Com.Taltetix.Weekview.WeekView/IEventClickListenerInvoker, BindingsWeekView")]
			void OnEventClick (global::Com.Taltetix.Weekview.WeekViewEvent p0, global::Android.Graphics.RectF p1);

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='EventLongPressListener']"
		[global::Android.Runtime.Register ("com/taltetix/weekview/WeekView$EventLongPressListener", "", "Com.Taltetix.Weekview.WeekView/IEventLongPressListenerInvoker")]
		public interface IEventLongPressListener : IJavaObject, IDisposable
		{

			// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='EventLongPressListener']/method[@name='onEventLongPress' and count(parameter)=2 and parameter[1][@type='com.taltetix.weekview.WeekViewEvent'] and parameter[2][@type='android.graphics.RectF']]"
			[global::Android.Runtime.Register ("onEventLongPress", "(Lcom/taltetix/weekview/WeekViewEvent;Landroid/graphics/RectF;)V", "GetOnEventLongPress_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_Handler:Com.Taltetix.Weekview.WeekView/IEventLongPressListenerInvoker, BindingsWeekView")]
			void OnEventLongPress (global::Com.Taltetix.Weekview.WeekViewEvent p0, global::Android.Graphics.RectF p1);

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='ScrollListener']"
		[global::Android.Runtime.Register ("com/taltetix/weekview/WeekView$ScrollListener", "", "Com.Taltetix.Weekview.WeekView/IScrollListenerInvoker")]
		public interface IScrollListener : IJavaObject, IDisposable
		{

			// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='ScrollListener']/method[@name='onFirstVisibleDayChanged' and count(parameter)=2 and parameter[1][@type='java.util.Calendar'] and parameter[2][@type='java.util.Calendar']]"
			[global::Android.Runtime.Register ("onFirstVisibleDayChanged", "(Ljava/util/Calendar;Ljava/util/Calendar;)V", "GetOnFirstVisibleDayChanged_Ljava_util_Calendar_Ljava_util_Calendar_Handler:Com.Taltetix.Weekview.WeekView/IScrollListenerInvoker, BindingsWeekView")]
			void OnFirstVisibleDayChanged (global::Java.Util.Calendar p0, global::Java.Util.Calendar p1);

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='ZoomEndListener']"
		[global::Android.Runtime.Register ("com/taltetix/weekview/WeekView$ZoomEndListener", "", "Com.Taltetix.Weekview.WeekView/IZoomEndListenerInvoker")]
		public interface IZoomEndListener : IJavaObject, IDisposable
		{

			// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/interface[@name='ZoomEndListener']/method[@name='onZoomEnd' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("onZoomEnd", "(I)V", "GetOnZoomEnd_IHandler:Com.Taltetix.Weekview.WeekView/IZoomEndListenerInvoker, BindingsWeekView")]
			void OnZoomEnd (int p0);

		}
	}
}
