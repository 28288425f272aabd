/*
 * Gives managed code a WeekViewEvent wrapper whose properties forward to the Java class
 * com/taltetix/weekview/WeekViewEvent. Each accessor resolves a JNI method ID on first use, caches
 * it in a static field and calls the Java getter or setter. Strings and Calendar objects are
 * converted across the boundary. The Java class handle is found lazily and shared by all
 * instances. For a managed subclass, the accessors call WeekViewEvent's Java methods nonvirtually,
 * and the static n_ methods let Java call back into the managed property implementations through
 * delegates that the handler methods build once.
 */
using System;
using Android.Runtime;

namespace Com.Taltetix.Weekview {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']"
	[global::Android.Runtime.Register ("com/taltetix/weekview/WeekViewEvent", DoNotGenerateAcw=true)]
	public partial class WeekViewEvent : global::Java.Lang.Object {

		/// <summary>
		/// Holds the Java class handle once it has been found. It is shared by every instance and
		/// by every method-ID lookup in this class.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass with the ref field looks the class up on the first read and returns
				// the stored handle after that.
				return JNIEnv.FindClass ("com/taltetix/weekview/WeekViewEvent", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and the managed type of the plain
		/// wrapper. The accessors compare GetType() against ThresholdType to tell a plain
		/// WeekViewEvent from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (WeekViewEvent); }
		}

		/// <summary>
		/// Wraps an existing Java instance around a handle instead of creating one. transfer says
		/// whether this wrapper takes over that reference.
		/// </summary>
		protected WeekViewEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Constructor ID for &lt;init&gt;()V, resolved once and reused for every plain
		/// WeekViewEvent created later.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/constructor[@name='WeekViewEvent' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe WeekViewEvent ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set means a Java object is bound to this wrapper, so the method
			// returns rather than create a second object and leave the first one unreferenced.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java object must be of the subclass's own registered
			// Java type. Creation therefore goes by the managed type and the ()V signature, not by
			// the base class's cached constructor ID.
			if (((object) this).GetType () != typeof (WeekViewEvent)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (((object) this).GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				// Creation takes two steps. StartCreateInstance allocates the object, and
				// SetHandle binds it to this wrapper, taking the local reference. Only then does
				// FinishCreateInstance run the Java constructor, so callbacks made during
				// construction can already find this wrapper.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			// Same two-step creation for the plain class, using the cached class and constructor
			// ID.
			JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Each Java method has a pair: a handler that builds one delegate and caches it here, and
		/// an n_ method that the delegate calls when Java invokes the method. The handler's name
		/// appears in the Register attribute on the matching accessor.
		/// </summary>
		static Delegate cb_getId;
#pragma warning disable 0169
		static Delegate GetGetIdHandler ()
		{
			if (cb_getId == null)
				cb_getId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetId);
			return cb_getId;
		}

		static long n_GetId (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the reference belongs to the Java caller; only the
			// managed peer is looked up. Reading Id then runs the managed getter, which may be an
			// override.
			global::Com.Taltetix.Weekview.WeekViewEvent __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Id;
		}
#pragma warning restore 0169

		static Delegate cb_setId_J;
#pragma warning disable 0169
		static Delegate GetSetId_JHandler ()
		{
			if (cb_setId_J == null)
				cb_setId_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetId_J);
			return cb_setId_J;
		}

		static void n_SetId_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Taltetix.Weekview.WeekViewEvent __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigning runs the managed setter, so an override in a subclass sees the value Java
			// passed.
			__this.Id = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Static because the IDs are resolved on WeekViewEvent's own class, which does not change
		/// between instances.
		/// </summary>
		static IntPtr id_getId;
		static IntPtr id_setId_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/method[@name='getId' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/method[@name='setId' and count(parameter)=1 and parameter[1][@type='long']]"
		public virtual unsafe long Id {
			[Register ("getId", "()J", "GetGetIdHandler")]
			get {
				if (id_getId == IntPtr.Zero)
					id_getId = JNIEnv.GetMethodID (class_ref, "getId", "()J");
				// For an exact WeekViewEvent this is a normal virtual call. A managed subclass
				// instead calls WeekViewEvent's Java getId nonvirtually, because a virtual call
				// would reach the subclass's Java override, which forwards to the managed Id and
				// back here without end. The nonvirtual path looks up its method ID on every call.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallLongMethod (((global::Java.Lang.Object) this).Handle, id_getId);
				else
					return JNIEnv.CallNonvirtualLongMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getId", "()J"));
			}
			[Register ("setId", "(J)V", "GetSetId_JHandler")]
			set {
				if (id_setId_J == IntPtr.Zero)
					id_setId_J = JNIEnv.GetMethodID (class_ref, "setId", "(J)V");
				// One stack JValue holds the single long argument; it lives only for this call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Same dispatch rule as the getter: virtual for the plain class, nonvirtual
				// through ThresholdClass for a subclass.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setId_J, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setId", "(J)V"), __args);
			}
		}

		static Delegate cb_getName;
#pragma warning disable 0169
		static Delegate GetGetNameHandler ()
		{
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetName);
			return cb_getName;
		}

		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekViewEvent __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Builds a new Java string from the managed Name and returns it to Java as a local
			// reference.
			return JNIEnv.NewString (__this.Name);
		}
#pragma warning restore 0169

		static Delegate cb_setName_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetName_Ljava_lang_String_Handler ()
		{
			if (cb_setName_Ljava_lang_String_ == null)
				cb_setName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetName_Ljava_lang_String_);
			return cb_setName_Ljava_lang_String_;
		}

		static void n_SetName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Taltetix.Weekview.WeekViewEvent __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string without freeing the caller's reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Name = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getName;
		static IntPtr id_setName_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/method[@name='getName' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/method[@name='setName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		public virtual unsafe string Name {
			[Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				if (id_getName == IntPtr.Zero)
					id_getName = JNIEnv.GetMethodID (class_ref, "getName", "()Ljava/lang/String;");
				// GetString with TransferLocalRef reads the returned java.lang.String into a
				// managed string and frees the local reference, so repeated reads do not pile up
				// references.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getName), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setName", "(Ljava/lang/String;)V", "GetSetName_Ljava_lang_String_Handler")]
			set {
				if (id_setName_Ljava_lang_String_ == IntPtr.Zero)
					id_setName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setName", "(Ljava/lang/String;)V");
				// NewString makes a local reference that this setter owns. The finally block below
				// deletes it even if the Java call throws, so a failing call does not leak it.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setName_Ljava_lang_String_, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setName", "(Ljava/lang/String;)V"), __args);
				} finally {
					// Runs after either dispatch path. The Java side has already received the
					// string, so the local reference is no longer needed.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate cb_getLocation;
#pragma warning disable 0169
		static Delegate GetGetLocationHandler ()
		{
			if (cb_getLocation == null)
				cb_getLocation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocation);
			return cb_getLocation;
		}

		static IntPtr n_GetLocation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekViewEvent __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Like Name, Location goes back to Java as a new local string reference.
			return JNIEnv.NewString (__this.Location);
		}
#pragma warning restore 0169

		static Delegate cb_setLocation_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetLocation_Ljava_lang_String_Handler ()
		{
			if (cb_setLocation_Ljava_lang_String_ == null)
				cb_setLocation_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLocation_Ljava_lang_String_);
			return cb_setLocation_Ljava_lang_String_;
		}

		static void n_SetLocation_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Taltetix.Weekview.WeekViewEvent __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java argument into a managed string; the reference stays with Java.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Location = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getLocation;
		static IntPtr id_setLocation_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/method[@name='getLocation' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/method[@name='setLocation' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		public virtual unsafe string Location {
			[Register ("getLocation", "()Ljava/lang/String;", "GetGetLocationHandler")]
			get {
				if (id_getLocation == IntPtr.Zero)
					id_getLocation = JNIEnv.GetMethodID (class_ref, "getLocation", "()Ljava/lang/String;");
				// The returned string is copied and its local reference freed. Subclasses take the
				// nonvirtual path to avoid calling back into their own override.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getLocation), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLocation", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setLocation", "(Ljava/lang/String;)V", "GetSetLocation_Ljava_lang_String_Handler")]
			set {
				if (id_setLocation_Ljava_lang_String_ == IntPtr.Zero)
					id_setLocation_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLocation", "(Ljava/lang/String;)V");
				// As with Name, the string passed to Java is a local reference owned here and
				// released in finally.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setLocation_Ljava_lang_String_, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLocation", "(Ljava/lang/String;)V"), __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate cb_getStartTime;
#pragma warning disable 0169
		static Delegate GetGetStartTimeHandler ()
		{
			if (cb_getStartTime == null)
				cb_getStartTime = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStartTime);
			return cb_getStartTime;
		}

		static IntPtr n_GetStartTime (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekViewEvent __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a fresh local reference to the Java object behind the
			// managed Calendar.
			return JNIEnv.ToLocalJniHandle (__this.StartTime);
		}
#pragma warning restore 0169

		static Delegate cb_setStartTime_Ljava_util_Calendar_;
#pragma warning disable 0169
		static Delegate GetSetStartTime_Ljava_util_Calendar_Handler ()
		{
			if (cb_setStartTime_Ljava_util_Calendar_ == null)
				cb_setStartTime_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetStartTime_Ljava_util_Calendar_);
			return cb_setStartTime_Ljava_util_Calendar_;
		}

		static void n_SetStartTime_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Taltetix.Weekview.WeekViewEvent __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming Calendar is looked up or wrapped without taking ownership of Java's
			// reference.
			global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StartTime = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getStartTime;
		static IntPtr id_setStartTime_Ljava_util_Calendar_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/method[@name='getStartTime' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/method[@name='setStartTime' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
		public virtual unsafe global::Java.Util.Calendar StartTime {
			[Register ("getStartTime", "()Ljava/util/Calendar;", "GetGetStartTimeHandler")]
			get {
				if (id_getStartTime == IntPtr.Zero)
					id_getStartTime = JNIEnv.GetMethodID (class_ref, "getStartTime", "()Ljava/util/Calendar;");
				// The Calendar wrapper takes over the returned local reference through
				// TransferLocalRef, so nothing is deleted here.
				if (((object) this).GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getStartTime), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (JNIEnv.CallNonvirtualObjectMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getStartTime", "()Ljava/util/Calendar;")), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setStartTime", "(Ljava/util/Calendar;)V", "GetSetStartTime_Ljava_util_Calendar_Handler")]
			set {
				if (id_setStartTime_Ljava_util_Calendar_ == IntPtr.Zero)
					id_setStartTime_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "setStartTime", "(Ljava/util/Calendar;)V");
				JValue* __args = stackalloc JValue [1];
				// The JValue carries only the raw handle of value, not a managed reference to it.
				__args [0] = new JValue (value);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setStartTime_Ljava_util_Calendar_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setStartTime", "(Ljava/util/Calendar;)V"), __args);
				// Keeps the managed Calendar reachable until the JNI call has returned. Without
				// it, the Calendar could be collected and its handle released while Java still
				// uses the argument, which the JValue holds only as a raw handle.
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getEndTime;
#pragma warning disable 0169
		static Delegate GetGetEndTimeHandler ()
		{
			if (cb_getEndTime == null)
				cb_getEndTime = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEndTime);
			return cb_getEndTime;
		}

		static IntPtr n_GetEndTime (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekViewEvent __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a fresh local reference, as the StartTime callback does.
			return JNIEnv.ToLocalJniHandle (__this.EndTime);
		}
#pragma warning restore 0169

		static Delegate cb_setEndTime_Ljava_util_Calendar_;
#pragma warning disable 0169
		static Delegate GetSetEndTime_Ljava_util_Calendar_Handler ()
		{
			if (cb_setEndTime_Ljava_util_Calendar_ == null)
				cb_setEndTime_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetEndTime_Ljava_util_Calendar_);
			return cb_setEndTime_Ljava_util_Calendar_;
		}

		static void n_SetEndTime_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Taltetix.Weekview.WeekViewEvent __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps Java's Calendar without taking its reference, then runs the managed setter.
			global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.EndTime = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getEndTime;
		static IntPtr id_setEndTime_Ljava_util_Calendar_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/method[@name='getEndTime' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/method[@name='setEndTime' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
		public virtual unsafe global::Java.Util.Calendar EndTime {
			[Register ("getEndTime", "()Ljava/util/Calendar;", "GetGetEndTimeHandler")]
			get {
				if (id_getEndTime == IntPtr.Zero)
					id_getEndTime = JNIEnv.GetMethodID (class_ref, "getEndTime", "()Ljava/util/Calendar;");
				// Returns a Calendar wrapper that owns the local reference from the call.
				if (((object) this).GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getEndTime), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (JNIEnv.CallNonvirtualObjectMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getEndTime", "()Ljava/util/Calendar;")), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setEndTime", "(Ljava/util/Calendar;)V", "GetSetEndTime_Ljava_util_Calendar_Handler")]
			set {
				if (id_setEndTime_Ljava_util_Calendar_ == IntPtr.Zero)
					id_setEndTime_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "setEndTime", "(Ljava/util/Calendar;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setEndTime_Ljava_util_Calendar_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEndTime", "(Ljava/util/Calendar;)V"), __args);
				// Keeps the Calendar alive across the JNI call, for the same reason as in the
				// StartTime setter.
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getColor;
#pragma warning disable 0169
		static Delegate GetGetColorHandler ()
		{
			if (cb_getColor == null)
				cb_getColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetColor);
			return cb_getColor;
		}

		static int n_GetColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekViewEvent __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// An int passes through JNI by value, so this callback needs no reference handling.
			return __this.Color;
		}
#pragma warning restore 0169

		static Delegate cb_setColor_I;
#pragma warning disable 0169
		static Delegate GetSetColor_IHandler ()
		{
			if (cb_setColor_I == null)
				cb_setColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetColor_I);
			return cb_setColor_I;
		}

		static void n_SetColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekViewEvent __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigning runs the managed setter, which may be an override in a subclass.
			__this.Color = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getColor;
		static IntPtr id_setColor_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/method[@name='getColor' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/method[@name='setColor' and count(parameter)=1 and parameter[1][@type='int']]"
		public virtual unsafe int Color {
			[Register ("getColor", "()I", "GetGetColorHandler")]
			get {
				if (id_getColor == IntPtr.Zero)
					id_getColor = JNIEnv.GetMethodID (class_ref, "getColor", "()I");
				// Returns the Java int unchanged. For a subclass the call goes nonvirtually
				// through ThresholdClass.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getColor);
				else
					return JNIEnv.CallNonvirtualIntMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getColor", "()I"));
			}
			[Register ("setColor", "(I)V", "GetSetColor_IHandler")]
			set {
				if (id_setColor_I == IntPtr.Zero)
					id_setColor_I = JNIEnv.GetMethodID (class_ref, "setColor", "(I)V");
				// No KeepAlive is needed here because the JValue holds the int itself, not a
				// handle.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setColor_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setColor", "(I)V"), __args);
			}
		}

		/// <summary>
		/// The Java getter is named isAllDay while the managed property is AllDay. The Register
		/// attributes on the accessors tie the two names together.
		/// </summary>
		static Delegate cb_isAllDay;
#pragma warning disable 0169
		static Delegate GetIsAllDayHandler ()
		{
			if (cb_isAllDay == null)
				cb_isAllDay = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsAllDay);
			return cb_isAllDay;
		}

		static bool n_IsAllDay (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekViewEvent __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the managed AllDay, which may be overridden, and returns it to Java as a
			// boolean.
			return __this.AllDay;
		}
#pragma warning restore 0169

		static Delegate cb_setAllDay_Z;
#pragma warning disable 0169
		static Delegate GetSetAllDay_ZHandler ()
		{
			if (cb_setAllDay_Z == null)
				cb_setAllDay_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetAllDay_Z);
			return cb_setAllDay_Z;
		}

		static void n_SetAllDay_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Taltetix.Weekview.WeekViewEvent __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekViewEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigning runs the managed setter with the value Java passed.
			__this.AllDay = p0;
		}
#pragma warning restore 0169

		static IntPtr id_isAllDay;
		static IntPtr id_setAllDay_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/method[@name='isAllDay' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekViewEvent']/method[@name='setAllDay' and count(parameter)=1 and parameter[1][@type='boolean']]"
		public virtual unsafe bool AllDay {
			[Register ("isAllDay", "()Z", "GetIsAllDayHandler")]
			get {
				if (id_isAllDay == IntPtr.Zero)
					id_isAllDay = JNIEnv.GetMethodID (class_ref, "isAllDay", "()Z");
				// Same dispatch rule as the other getters: a virtual call for the plain class, a
				// nonvirtual call through ThresholdClass for a managed subclass.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isAllDay);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isAllDay", "()Z"));
			}
			[Register ("setAllDay", "(Z)V", "GetSetAllDay_ZHandler")]
			set {
				if (id_setAllDay_Z == IntPtr.Zero)
					id_setAllDay_Z = JNIEnv.GetMethodID (class_ref, "setAllDay", "(Z)V");
				// The boolean goes into a single stack JValue by value, so there is no reference
				// to free and no KeepAlive.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Subclasses again call setAllDay nonvirtually, so the Java override does not
				// forward straight back into this setter.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setAllDay_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAllDay", "(Z)V"), __args);
			}
		}
	}
}
