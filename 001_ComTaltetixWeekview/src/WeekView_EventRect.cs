/*
 * Gives managed access to a Java week-view rectangle object, which pairs a WeekViewEvent and its
 * original event with a RectF and four float fields. Every property reads or writes the Java field
 * directly through JNI, so no managed copy of the data exists. The JNI field IDs are looked up on
 * first use and then cached in static fields shared by all instances. The public constructor
 * creates a new Java object: it uses a cached constructor ID for this exact type, and a
 * signature-based lookup for a managed subclass.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Object = Java.Lang.Object;

namespace Com.Taltetix.Weekview {
	public partial class WeekView {

		[global::Android.Runtime.RegisterAttribute ("com/taltetix/weekview/WeekView$EventRect", DoNotGenerateAcw=true)]
		public partial class EventRect : global::Java.Lang.Object {

			/// <summary>
			/// Cache for the Java class reference; FindClass is given it by ref, so the class is
			/// looked up once and the same handle is reused.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/taltetix/weekview/WeekView$EventRect", ref java_class_handle);
				}
			}

			/// <summary>
			/// Tells the Java.Lang.Object base which Java class and which managed type this wrapper
			/// stands for.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (EventRect); }
			}

			/// <summary>
			/// Wraps a Java instance that already exists; transfer says whether this wrapper takes
			/// over the given reference.
			/// </summary>
			protected EventRect (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Zero means the field ID has not been looked up yet; "F" is the JNI signature for a
			/// float field.
			/// </summary>
			static IntPtr bottom_jfieldId;
			[global::Android.Runtime.RegisterAttribute ("bottom")]
			public float Bottom {
				get {
					if (bottom_jfieldId == IntPtr.Zero)
						bottom_jfieldId = JNIEnv.GetFieldID (class_ref, "bottom", "F");
					// Reads the live Java value on every call, so changes made on the Java side
					// are seen at once.
					return JNIEnv.GetFloatField (Handle, bottom_jfieldId);
				}
				set {
					if (bottom_jfieldId == IntPtr.Zero)
						bottom_jfieldId = JNIEnv.GetFieldID (class_ref, "bottom", "F");
					JNIEnv.SetField (Handle, bottom_jfieldId, value);
				}
			}

			/// <summary>
			/// Cached ID of the object-typed event field, filled on first access by either the
			/// getter or the setter.
			/// </summary>
			static IntPtr event_jfieldId;
			[global::Android.Runtime.RegisterAttribute ("event")]
			public global::Com.Taltetix.Weekview.WeekViewEvent Event {
				get {
					if (event_jfieldId == IntPtr.Zero)
						event_jfieldId = JNIEnv.GetFieldID (class_ref, "event", "Lcom/taltetix/weekview/WeekViewEvent;");
					// The local reference returned by GetObjectField is handed over with
					// TransferLocalRef, so the wrapper that comes back owns it and releases it.
					return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (JNIEnv.GetObjectField (Handle, event_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (event_jfieldId == IntPtr.Zero)
						event_jfieldId = JNIEnv.GetFieldID (class_ref, "event", "Lcom/taltetix/weekview/WeekViewEvent;");
					// A temporary local reference carries the value across JNI. The finally block
					// deletes it even if SetField throws, and the Java field keeps its own
					// reference to the object.
					IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
					try {
						JNIEnv.SetField (Handle, event_jfieldId, local_value);
					} finally {
						JNIEnv.DeleteLocalRef (local_value);
					}
				}
			}

			/// <summary>
			/// Cached ID of the four-argument Java constructor, filled only on the exact-type path
			/// below.
			/// </summary>
			static IntPtr id_ctor_Lcom_taltetix_weekview_WeekView_Lcom_taltetix_weekview_WeekViewEvent_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView.EventRect']/constructor[@name='WeekView.EventRect' and count(parameter)=4 and parameter[1][@type='com.taltetix.weekview.WeekView'] and parameter[2][@type='com.taltetix.weekview.WeekViewEvent'] and parameter[3][@type='com.taltetix.weekview.WeekViewEvent'] and parameter[4][@type='android.graphics.RectF']]"
			[Register (".ctor", "(Lcom/taltetix/weekview/WeekView;Lcom/taltetix/weekview/WeekViewEvent;Lcom/taltetix/weekview/WeekViewEvent;Landroid/graphics/RectF;)V", "")]
			public unsafe EventRect (global::Com.Taltetix.Weekview.WeekView __self, global::Com.Taltetix.Weekview.WeekViewEvent p1, global::Com.Taltetix.Weekview.WeekViewEvent p2, global::Android.Graphics.RectF p3)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A handle that is already set means the Java peer exists, so creating a second
				// one must be skipped.
				if (Handle != IntPtr.Zero)
					return;

				// Packs the arguments in Java constructor order: the enclosing WeekView first,
				// then both events, then the rectangle.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (__self);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				// For a managed subclass, the Java constructor is found by type and signature
				// instead of the cached ID. The first parameter's JNI name comes from the
				// subclass's declaring type.
				if (GetType () != typeof (EventRect)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(L" + global::Android.Runtime.JNIEnv.GetJniName (((global::System.Reflection.MemberInfo) GetType ()).DeclaringType) + ";Lcom/taltetix/weekview/WeekViewEvent;Lcom/taltetix/weekview/WeekViewEvent;Landroid/graphics/RectF;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(L" + global::Android.Runtime.JNIEnv.GetJniName (((global::System.Reflection.MemberInfo) GetType ()).DeclaringType) + ";Lcom/taltetix/weekview/WeekViewEvent;Lcom/taltetix/weekview/WeekViewEvent;Landroid/graphics/RectF;)V", __args);
					return;
				}

				// For exactly EventRect, the constructor ID is looked up once and reused by later
				// constructions.
				if (id_ctor_Lcom_taltetix_weekview_WeekView_Lcom_taltetix_weekview_WeekViewEvent_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_ == IntPtr.Zero)
					id_ctor_Lcom_taltetix_weekview_WeekView_Lcom_taltetix_weekview_WeekViewEvent_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/taltetix/weekview/WeekView;Lcom/taltetix/weekview/WeekViewEvent;Lcom/taltetix/weekview/WeekViewEvent;Landroid/graphics/RectF;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_taltetix_weekview_WeekView_Lcom_taltetix_weekview_WeekViewEvent_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_taltetix_weekview_WeekView_Lcom_taltetix_weekview_WeekViewEvent_Lcom_taltetix_weekview_WeekViewEvent_Landroid_graphics_RectF_, __args);
				// The JValue array holds only raw handles, so these calls keep the managed
				// arguments alive until the JNI construction has finished.
				GC.KeepAlive (__self);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
				GC.KeepAlive (p3);
			}

			/// <summary>
			/// Float field ID cached on first use, like the bottom field above.
			/// </summary>
			static IntPtr left_jfieldId;
			[global::Android.Runtime.RegisterAttribute ("left")]
			public float Left {
				get {
					if (left_jfieldId == IntPtr.Zero)
						left_jfieldId = JNIEnv.GetFieldID (class_ref, "left", "F");
					return JNIEnv.GetFloatField (Handle, left_jfieldId);
				}
				set {
					if (left_jfieldId == IntPtr.Zero)
						left_jfieldId = JNIEnv.GetFieldID (class_ref, "left", "F");
					JNIEnv.SetField (Handle, left_jfieldId, value);
				}
			}

			/// <summary>
			/// Same handle pattern as Event: the getter transfers ownership of the local reference,
			/// and the setter deletes its temporary local reference in finally.
			/// </summary>
			static IntPtr originalEvent_jfieldId;
			[global::Android.Runtime.RegisterAttribute ("originalEvent")]
			public global::Com.Taltetix.Weekview.WeekViewEvent OriginalEvent {
				get {
					if (originalEvent_jfieldId == IntPtr.Zero)
						originalEvent_jfieldId = JNIEnv.GetFieldID (class_ref, "originalEvent", "Lcom/taltetix/weekview/WeekViewEvent;");
					return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (JNIEnv.GetObjectField (Handle, originalEvent_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (originalEvent_jfieldId == IntPtr.Zero)
						originalEvent_jfieldId = JNIEnv.GetFieldID (class_ref, "originalEvent", "Lcom/taltetix/weekview/WeekViewEvent;");
					IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
					try {
						JNIEnv.SetField (Handle, originalEvent_jfieldId, local_value);
					} finally {
						JNIEnv.DeleteLocalRef (local_value);
					}
				}
			}

			/// <summary>
			/// The rectangle is a Java RectF object, so reads and writes go through JNI object
			/// references and not float values.
			/// </summary>
			static IntPtr rectF_jfieldId;
			[global::Android.Runtime.RegisterAttribute ("rectF")]
			public global::Android.Graphics.RectF RectF {
				get {
					if (rectF_jfieldId == IntPtr.Zero)
						rectF_jfieldId = JNIEnv.GetFieldID (class_ref, "rectF", "Landroid/graphics/RectF;");
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (JNIEnv.GetObjectField (Handle, rectF_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (rectF_jfieldId == IntPtr.Zero)
						rectF_jfieldId = JNIEnv.GetFieldID (class_ref, "rectF", "Landroid/graphics/RectF;");
					IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
					try {
						JNIEnv.SetField (Handle, rectF_jfieldId, local_value);
					} finally {
						JNIEnv.DeleteLocalRef (local_value);
					}
				}
			}

			/// <summary>
			/// Float field ID cached on first use; reads and writes go straight to the Java object.
			/// </summary>
			static IntPtr top_jfieldId;
			[global::Android.Runtime.RegisterAttribute ("top")]
			public float Top {
				get {
					if (top_jfieldId == IntPtr.Zero)
						top_jfieldId = JNIEnv.GetFieldID (class_ref, "top", "F");
					return JNIEnv.GetFloatField (Handle, top_jfieldId);
				}
				set {
					if (top_jfieldId == IntPtr.Zero)
						top_jfieldId = JNIEnv.GetFieldID (class_ref, "top", "F");
					JNIEnv.SetField (Handle, top_jfieldId, value);
				}
			}

			/// <summary>
			/// Float field ID cached on first use; reads and writes go straight to the Java object.
			/// </summary>
			static IntPtr width_jfieldId;
			[global::Android.Runtime.RegisterAttribute ("width")]
			public float Width {
				get {
					if (width_jfieldId == IntPtr.Zero)
						width_jfieldId = JNIEnv.GetFieldID (class_ref, "width", "F");
					return JNIEnv.GetFloatField (Handle, width_jfieldId);
				}
				set {
					if (width_jfieldId == IntPtr.Zero)
						width_jfieldId = JNIEnv.GetFieldID (class_ref, "width", "F");
					JNIEnv.SetField (Handle, width_jfieldId, value);
				}
			}
		}
	}
}
