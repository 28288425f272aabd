/*
 * Exposes the Java WeekView's settings and listeners as managed properties, one method and one
 * event, each forwarding across JNI to the Java getter or setter of the same name. Each accessor
 * looks up a JNI method ID once and caches it in a static field. It then calls Java virtually when
 * the object's runtime type is exactly the bound type, and nonvirtually on ThresholdClass when it
 * is a managed subclass. The static Get...Handler methods and n_ callbacks carry calls the other
 * way: Java calls them, they find the managed peer and use the virtual member, so managed
 * overrides answer Java callers. EventClick builds C# event subscription on top of
 * SetOnEventClickListener through a weakly held implementor.
 */
using System;
using Android.Runtime;
using Android.Views;
using Java.Interop;

namespace Com.Taltetix.Weekview {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']"
	public partial class WeekView : global::Android.Views.View {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getAllDayEventHeight' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setAllDayEventHeight' and count(parameter)=1 and parameter[1][@type='int']]"
		public virtual unsafe int AllDayEventHeight {
			// The Register attribute ties this getter to the Java method name, its JNI signature
			// ("()I": no arguments, int result) and the name of the static handler the runtime
			// asks for when Java calls must be routed to managed code.
			[Register ("getAllDayEventHeight", "()I", "GetGetAllDayEventHeightHandler")]
			get {
				// The method ID is resolved from class_ref only while the static field is still
				// IntPtr.Zero. Every later call, on any instance, reuses the cached ID.
				if (id_getAllDayEventHeight == IntPtr.Zero)
					id_getAllDayEventHeight = JNIEnv.GetMethodID (class_ref, "getAllDayEventHeight", "()I");
				try {
					// For the exact bound type a plain virtual JNI call is made. For a managed
					// subclass the method is called nonvirtually as declared on ThresholdClass, so
					// the Java implementation runs directly. A virtual call would instead reach
					// the subclass's Java override, which routes back into the managed property
					// and would loop. This branch resolves its method ID on each call rather than
					// caching it.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getAllDayEventHeight);
					else
						return JNIEnv.CallNonvirtualIntMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAllDayEventHeight", "()I"));
				} finally {
				}
			}
			// "(I)V" is the JNI signature for a single int parameter and a void return.
			[Register ("setAllDayEventHeight", "(I)V", "GetSetAllDayEventHeight_IHandler")]
			set {
				// Same lazy, once-only lookup as the getter, but for the setter's own static
				// field.
				if (id_setAllDayEventHeight_I == IntPtr.Zero)
					id_setAllDayEventHeight_I = JNIEnv.GetMethodID (class_ref, "setAllDayEventHeight", "(I)V");
				// The one argument goes into a one-element JValue array on the stack. It only has
				// to live until the JNI call below returns, so nothing is allocated on the heap or
				// freed afterwards.
				JValue* __args = stackalloc JValue [1];
				// The int is passed to Java unchanged, with no range check on the managed side.
				__args [0] = new JValue (value);
				// Same dispatch choice as the getter: virtual for the exact bound type, nonvirtual
				// on ThresholdClass for subclasses.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod ( ((global::Java.Lang.Object) this).Handle, id_setAllDayEventHeight_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAllDayEventHeight", "(I)V"), __args);
			}
		}


		/// <summary>
		/// Supplies the native callback the runtime registers when a Java call to getColumnGap must
		/// reach managed code. The delegate wraps n_GetColumnGap through
		/// JNINativeWrapper.CreateDelegate and is built at most once per type.
		/// </summary>
		static Delegate GetGetColumnGapHandler ()
		{
			// The static field caches the delegate, so repeated registrations get the same
			// instance. Holding it there also keeps it from being collected while native code may
			// still call it.
			if (cb_getColumnGap == null)
				cb_getColumnGap = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetColumnGap);
			return cb_getColumnGap;
		}

		/// <summary>
		/// Entry point Java calls, with the JNI environment and a handle to the Java object.
		/// GetObject with DoNotTransfer finds or creates the managed peer without taking over the
		/// incoming reference, which still belongs to the Java caller.
		/// </summary>
		static int n_GetColumnGap (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reading through the virtual property lets a managed override answer. If that
			// override calls base.ColumnGap, the base getter sees a subclass type, takes the
			// nonvirtual path and reaches the Java implementation instead of coming back here.
			return __this.ColumnGap;
		}

		/// <summary>
		/// The Action signature mirrors "(I)V": the JNI environment and object pointers come first,
		/// then the int argument, with no return value.
		/// </summary>
		static Delegate GetSetColumnGap_IHandler ()
		{
			if (cb_setColumnGap_I == null)
				cb_setColumnGap_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetColumnGap_I);
			return cb_setColumnGap_I;
		}

		/// <summary>
		/// Java-to-managed setter entry. p0 is the raw int Java passed, and it is assigned through
		/// the virtual property so a subclass override receives it.
		/// </summary>
		static void n_SetColumnGap_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ColumnGap = p0;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getColumnGap' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setColumnGap' and count(parameter)=1 and parameter[1][@type='int']]"
		public virtual unsafe int ColumnGap {
			// Binds the getter to getColumnGap "()I" and names GetGetColumnGapHandler as the
			// callback source used above.
			[Register ("getColumnGap", "()I", "GetGetColumnGapHandler")]
			get {
				// The getter's method ID is cached separately from the setter's, so using one
				// accessor never resolves the other's ID.
				if (id_getColumnGap == IntPtr.Zero)
					id_getColumnGap = JNIEnv.GetMethodID (class_ref, "getColumnGap", "()I");
				try {
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getColumnGap);
					else
						return JNIEnv.CallNonvirtualIntMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getColumnGap", "()I"));
				} finally {
				}
			}
			// The setter is bound to setColumnGap "(I)V", paired with GetSetColumnGap_IHandler for
			// calls arriving from Java.
			[Register ("setColumnGap", "(I)V", "GetSetColumnGap_IHandler")]
			set {
				if (id_setColumnGap_I == IntPtr.Zero)
					id_setColumnGap_I = JNIEnv.GetMethodID (class_ref, "setColumnGap", "(I)V");
				try {
					// The stack buffer is declared inside the try, so its lifetime matches the
					// single JNI call it feeds.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					// A managed subclass gets the nonvirtual call, so a base.ColumnGap assignment
					// inside an override stores the value in Java rather than looping.
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setColumnGap_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setColumnGap", "(I)V"), __args);
				} finally {
				}
			}
		}


		/// <summary>
		/// The Func returns IntPtr because the Java getter returns an object reference, which
		/// crosses JNI as a handle rather than as a managed object.
		/// </summary>
		static Delegate GetGetDateTimeInterpreterHandler ()
		{
			if (cb_getDateTimeInterpreter == null)
				cb_getDateTimeInterpreter = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDateTimeInterpreter);
			return cb_getDateTimeInterpreter;
		}

		/// <summary>
		/// Called when Java asks this object for its date-time interpreter.
		/// </summary>
		static IntPtr n_GetDateTimeInterpreter (IntPtr jnienv, IntPtr native__this)
		{
			// The peer lookup uses DoNotTransfer, so the caller's reference to the view stays the
			// caller's.
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle turns the managed interpreter into a new JNI local reference, which
			// Java receives as the return value of getDateTimeInterpreter.
			return JNIEnv.ToLocalJniHandle (__this.DateTimeInterpreter);
		}

		/// <summary>
		/// Builds and caches the callback for a setDateTimeInterpreter call arriving from Java,
		/// keyed by the mangled JNI parameter type in its name.
		/// </summary>
		static Delegate GetSetDateTimeInterpreter_Lcom_taltetix_weekview_DateTimeInterpreter_Handler ()
		{
			if (cb_setDateTimeInterpreter_Lcom_taltetix_weekview_DateTimeInterpreter_ == null)
				cb_setDateTimeInterpreter_Lcom_taltetix_weekview_DateTimeInterpreter_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDateTimeInterpreter_Lcom_taltetix_weekview_DateTimeInterpreter_);
			return cb_setDateTimeInterpreter_Lcom_taltetix_weekview_DateTimeInterpreter_;
		}

		/// <summary>
		/// native_p0 is the Java interpreter object passed to the setter, still owned by the Java
		/// caller.
		/// </summary>
		static void n_SetDateTimeInterpreter_Lcom_taltetix_weekview_DateTimeInterpreter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument is wrapped as IDateTimeInterpreter without taking ownership of its
			// reference. Unlike the lookup for this object above, this GetObject call takes no JNI
			// environment.
			global::Com.Taltetix.Weekview.IDateTimeInterpreter p0 = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.IDateTimeInterpreter> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The wrapped interpreter is assigned through the virtual property, so a managed
			// override sees it before anything reaches Java.
			__this.DateTimeInterpreter = p0;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getDateTimeInterpreter' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setDateTimeInterpreter' and count(parameter)=1 and parameter[1][@type='com.taltetix.weekview.DateTimeInterpreter']]"
		public virtual unsafe global::Com.Taltetix.Weekview.IDateTimeInterpreter DateTimeInterpreter {
			// The JNI signature returns the Java DateTimeInterpreter interface, which the managed
			// side exposes as IDateTimeInterpreter.
			[Register ("getDateTimeInterpreter", "()Lcom/taltetix/weekview/DateTimeInterpreter;", "GetGetDateTimeInterpreterHandler")]
			get {
				if (id_getDateTimeInterpreter == IntPtr.Zero)
					id_getDateTimeInterpreter = JNIEnv.GetMethodID (class_ref, "getDateTimeInterpreter", "()Lcom/taltetix/weekview/DateTimeInterpreter;");
				try {
					// TransferLocalRef hands the local reference from CallObjectMethod to the
					// wrapper GetObject returns. The wrapper then owns and releases it, so
					// repeated reads do not pile up local references.
					if (((object) this).GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.IDateTimeInterpreter> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getDateTimeInterpreter), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.IDateTimeInterpreter> (JNIEnv.CallNonvirtualObjectMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDateTimeInterpreter", "()Lcom/taltetix/weekview/DateTimeInterpreter;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setDateTimeInterpreter", "(Lcom/taltetix/weekview/DateTimeInterpreter;)V", "GetSetDateTimeInterpreter_Lcom_taltetix_weekview_DateTimeInterpreter_Handler")]
			set {
				// Object-typed setters use the same once-only ID cache as the int setters. Only
				// the signature string differs.
				if (id_setDateTimeInterpreter_Lcom_taltetix_weekview_DateTimeInterpreter_ == IntPtr.Zero)
					id_setDateTimeInterpreter_Lcom_taltetix_weekview_DateTimeInterpreter_ = JNIEnv.GetMethodID (class_ref, "setDateTimeInterpreter", "(Lcom/taltetix/weekview/DateTimeInterpreter;)V");
				JValue* __args = stackalloc JValue [1];
				// JValue built from a Java object carries that object's JNI handle, so the Java
				// setter receives the interpreter's Java peer.
				__args [0] = new JValue (value);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod ( ((global::Java.Lang.Object) this).Handle, id_setDateTimeInterpreter_Lcom_taltetix_weekview_DateTimeInterpreter_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDateTimeInterpreter", "(Lcom/taltetix/weekview/DateTimeInterpreter;)V"), __args);
				// GC.KeepAlive keeps value reachable until the JNI call has returned. Otherwise
				// the managed peer could be collected, and its handle released, while Java is
				// still taking the argument.
				GC.KeepAlive (value);
			}
		}


		/// <summary>
		/// Callback source for Java calls to getDayBackgroundColor, cached in its own static field
		/// like the others.
		/// </summary>
		static Delegate GetGetDayBackgroundColorHandler ()
		{
			if (cb_getDayBackgroundColor == null)
				cb_getDayBackgroundColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDayBackgroundColor);
			return cb_getDayBackgroundColor;
		}

		/// <summary>
		/// Returns the managed property's int directly, since an int needs no handle conversion
		/// across JNI.
		/// </summary>
		static int n_GetDayBackgroundColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The value is whatever int the property yields. No conversion to a managed color type
			// happens on this path.
			return __this.DayBackgroundColor;
		}

		/// <summary>
		/// Setter callback source, typed as Action over the environment, the object and the int
		/// argument.
		/// </summary>
		static Delegate GetSetDayBackgroundColor_IHandler ()
		{
			if (cb_setDayBackgroundColor_I == null)
				cb_setDayBackgroundColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDayBackgroundColor_I);
			return cb_setDayBackgroundColor_I;
		}

		/// <summary>
		/// Java hands the new background color int in p0, and it is forwarded unchanged.
		/// </summary>
		static void n_SetDayBackgroundColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DayBackgroundColor = p0;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getDayBackgroundColor' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setDayBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
		public virtual unsafe int DayBackgroundColor {
			// DayBackgroundColor is exposed as a plain int both ways. Any packing of color
			// channels is left to the caller and the Java side.
			[Register ("getDayBackgroundColor", "()I", "GetGetDayBackgroundColorHandler")]
			get {
				if (id_getDayBackgroundColor == IntPtr.Zero)
					id_getDayBackgroundColor = JNIEnv.GetMethodID (class_ref, "getDayBackgroundColor", "()I");
				try {
					// Runtime type check picks the virtual or the ThresholdClass nonvirtual path
					// for the color read.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getDayBackgroundColor);
					else
						return JNIEnv.CallNonvirtualIntMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDayBackgroundColor", "()I"));
				} finally {
				}
			}
			[Register ("setDayBackgroundColor", "(I)V", "GetSetDayBackgroundColor_IHandler")]
			set {
				// Lazy ID lookup for setDayBackgroundColor, shared by every instance.
				if (id_setDayBackgroundColor_I == IntPtr.Zero)
					id_setDayBackgroundColor_I = JNIEnv.GetMethodID (class_ref, "setDayBackgroundColor", "(I)V");
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					// For subclasses the nonvirtual call keeps a base-call from an override
					// reaching Java without looping.
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setDayBackgroundColor_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDayBackgroundColor", "(I)V"), __args);
				} finally {
				}
			}
		}


		/// <summary>
		/// The Obsolete attribute on this handler and its callback mirrors the obsolete
		/// DayNameLength property. C# does not warn when an obsolete member is used from inside
		/// another obsolete member, so these uses compile quietly.
		/// </summary>
		[Obsolete]
		static Delegate GetGetDayNameLengthHandler ()
		{
			if (cb_getDayNameLength == null)
				cb_getDayNameLength = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDayNameLength);
			return cb_getDayNameLength;
		}

		/// <summary>
		/// Read callback for the deprecated property. It works exactly like the non-obsolete ones.
		/// </summary>
		[Obsolete]
		static int n_GetDayNameLength (IntPtr jnienv, IntPtr native__this)
		{
			// The peer lookup and virtual property read are the same as in the other int
			// callbacks.
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DayNameLength;
		}

		/// <summary>
		/// Setter callback source for setDayNameLength, also marked obsolete to match the property.
		/// </summary>
		[Obsolete]
		static Delegate GetSetDayNameLength_IHandler ()
		{
			if (cb_setDayNameLength_I == null)
				cb_setDayNameLength_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDayNameLength_I);
			return cb_setDayNameLength_I;
		}

		/// <summary>
		/// Forwards Java's int to the deprecated property's setter.
		/// </summary>
		[Obsolete]
		static void n_SetDayNameLength_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DayNameLength = p0;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getDayNameLength' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setDayNameLength' and count(parameter)=1 and parameter[1][@type='int']]"
		[Obsolete ("deprecated")]
		public virtual unsafe int DayNameLength {
			// Code that uses DayNameLength gets an obsolete warning at compile time, yet both
			// accessors still call the Java methods normally at run time.
			[Register ("getDayNameLength", "()I", "GetGetDayNameLengthHandler")]
			get {
				if (id_getDayNameLength == IntPtr.Zero)
					id_getDayNameLength = JNIEnv.GetMethodID (class_ref, "getDayNameLength", "()I");
				try {
					// Deprecation changes nothing here: dispatch still follows the exact-type
					// check.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getDayNameLength);
					else
						return JNIEnv.CallNonvirtualIntMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDayNameLength", "()I"));
				} finally {
				}
			}
			[Register ("setDayNameLength", "(I)V", "GetSetDayNameLength_IHandler")]
			set {
				// Setter ID lookup for the deprecated method, cached like the others.
				if (id_setDayNameLength_I == IntPtr.Zero)
					id_setDayNameLength_I = JNIEnv.GetMethodID (class_ref, "setDayNameLength", "(I)V");
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setDayNameLength_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDayNameLength", "(I)V"), __args);
				} finally {
				}
			}
		}


		/// <summary>
		/// Callback source for Java calls to getDefaultEventColor.
		/// </summary>
		static Delegate GetGetDefaultEventColorHandler ()
		{
			if (cb_getDefaultEventColor == null)
				cb_getDefaultEventColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDefaultEventColor);
			return cb_getDefaultEventColor;
		}

		/// <summary>
		/// Returns the managed DefaultEventColor for a Java caller, through any override.
		/// </summary>
		static int n_GetDefaultEventColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DefaultEventColor;
		}

		/// <summary>
		/// Cached callback source for setDefaultEventColor coming from Java.
		/// </summary>
		static Delegate GetSetDefaultEventColor_IHandler ()
		{
			if (cb_setDefaultEventColor_I == null)
				cb_setDefaultEventColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDefaultEventColor_I);
			return cb_setDefaultEventColor_I;
		}

		/// <summary>
		/// The int from Java is assigned as is to the virtual property.
		/// </summary>
		static void n_SetDefaultEventColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DefaultEventColor = p0;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getDefaultEventColor' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setDefaultEventColor' and count(parameter)=1 and parameter[1][@type='int']]"
		public virtual unsafe int DefaultEventColor {
			// Default event color is an int in both directions, with the signature "()I" for the
			// read.
			[Register ("getDefaultEventColor", "()I", "GetGetDefaultEventColorHandler")]
			get {
				if (id_getDefaultEventColor == IntPtr.Zero)
					id_getDefaultEventColor = JNIEnv.GetMethodID (class_ref, "getDefaultEventColor", "()I");
				try {
					// Chooses between a virtual JNI call and a nonvirtual one on ThresholdClass.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getDefaultEventColor);
					else
						return JNIEnv.CallNonvirtualIntMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDefaultEventColor", "()I"));
				} finally {
				}
			}
			[Register ("setDefaultEventColor", "(I)V", "GetSetDefaultEventColor_IHandler")]
			set {
				// The ID for setDefaultEventColor is looked up once and then reused.
				if (id_setDefaultEventColor_I == IntPtr.Zero)
					id_setDefaultEventColor_I = JNIEnv.GetMethodID (class_ref, "setDefaultEventColor", "(I)V");
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					// The one-argument buffer above is passed to whichever call variant applies.
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setDefaultEventColor_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDefaultEventColor", "(I)V"), __args);
				} finally {
				}
			}
		}


		/// <summary>
		/// Callback source for Java reads of the empty-view click listener. The return crosses as a
		/// handle, hence Func returning IntPtr.
		/// </summary>
		static Delegate GetGetEmptyViewClickListenerHandler ()
		{
			if (cb_getEmptyViewClickListener == null)
				cb_getEmptyViewClickListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEmptyViewClickListener);
			return cb_getEmptyViewClickListener;
		}

		/// <summary>
		/// Called from Java, and it answers with a JNI reference to the listener.
		/// </summary>
		static IntPtr n_GetEmptyViewClickListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed listener becomes a new local reference for Java to receive.
			return JNIEnv.ToLocalJniHandle (__this.EmptyViewClickListener);
		}

		/// <summary>
		/// Callback source for Java calls to setEmptyViewClickListener.
		/// </summary>
		static Delegate GetSetEmptyViewClickListener_Lcom_taltetix_weekview_WeekView_EmptyViewClickListener_Handler ()
		{
			if (cb_setEmptyViewClickListener_Lcom_taltetix_weekview_WeekView_EmptyViewClickListener_ == null)
				cb_setEmptyViewClickListener_Lcom_taltetix_weekview_WeekView_EmptyViewClickListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetEmptyViewClickListener_Lcom_taltetix_weekview_WeekView_EmptyViewClickListener_);
			return cb_setEmptyViewClickListener_Lcom_taltetix_weekview_WeekView_EmptyViewClickListener_;
		}

		/// <summary>
		/// native_p0 is the listener object passed from Java, still owned by the caller.
		/// </summary>
		static void n_SetEmptyViewClickListener_Lcom_taltetix_weekview_WeekView_EmptyViewClickListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java listener is wrapped as the nested IEmptyViewClickListener interface,
			// without taking over its reference.
			global::Com.Taltetix.Weekview.WeekView.IEmptyViewClickListener p0 = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEmptyViewClickListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.EmptyViewClickListener = p0;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getEmptyViewClickListener' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setEmptyViewClickListener' and count(parameter)=1 and parameter[1][@type='com.taltetix.weekview.WeekView.EmptyViewClickListener']]"
		public virtual unsafe global::Com.Taltetix.Weekview.WeekView.IEmptyViewClickListener EmptyViewClickListener {
			// The signature uses "WeekView$EmptyViewClickListener", the JNI form of a nested Java
			// type.
			[Register ("getEmptyViewClickListener", "()Lcom/taltetix/weekview/WeekView$EmptyViewClickListener;", "GetGetEmptyViewClickListenerHandler")]
			get {
				if (id_getEmptyViewClickListener == IntPtr.Zero)
					id_getEmptyViewClickListener = JNIEnv.GetMethodID (class_ref, "getEmptyViewClickListener", "()Lcom/taltetix/weekview/WeekView$EmptyViewClickListener;");
				try {
					// The returned local reference passes to the wrapper, which releases it.
					if (((object) this).GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEmptyViewClickListener> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getEmptyViewClickListener), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEmptyViewClickListener> (JNIEnv.CallNonvirtualObjectMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getEmptyViewClickListener", "()Lcom/taltetix/weekview/WeekView$EmptyViewClickListener;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setEmptyViewClickListener", "(Lcom/taltetix/weekview/WeekView$EmptyViewClickListener;)V", "GetSetEmptyViewClickListener_Lcom_taltetix_weekview_WeekView_EmptyViewClickListener_Handler")]
			set {
				// The setter's method ID is cached in its own static field, separately from the
				// getter's.
				if (id_setEmptyViewClickListener_Lcom_taltetix_weekview_WeekView_EmptyViewClickListener_ == IntPtr.Zero)
					id_setEmptyViewClickListener_Lcom_taltetix_weekview_WeekView_EmptyViewClickListener_ = JNIEnv.GetMethodID (class_ref, "setEmptyViewClickListener", "(Lcom/taltetix/weekview/WeekView$EmptyViewClickListener;)V");
				// The listener's Java handle is placed in a one-slot stack buffer for the call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod ( ((global::Java.Lang.Object) this).Handle, id_setEmptyViewClickListener_Lcom_taltetix_weekview_WeekView_EmptyViewClickListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEmptyViewClickListener", "(Lcom/taltetix/weekview/WeekView$EmptyViewClickListener;)V"), __args);
				// Keeps the listener wrapper alive until Java has received it, so its handle stays
				// valid during the call.
				GC.KeepAlive (value);
			}
		}


		/// <summary>
		/// Cached callback source for Java reads of the long-press listener on empty space.
		/// </summary>
		static Delegate GetGetEmptyViewLongPressListenerHandler ()
		{
			if (cb_getEmptyViewLongPressListener == null)
				cb_getEmptyViewLongPressListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEmptyViewLongPressListener);
			return cb_getEmptyViewLongPressListener;
		}

		/// <summary>
		/// Gives Java a local reference to whatever long-press listener the managed property
		/// returns.
		/// </summary>
		static IntPtr n_GetEmptyViewLongPressListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.EmptyViewLongPressListener);
		}

		/// <summary>
		/// Cached callback source for setEmptyViewLongPressListener calls coming from Java.
		/// </summary>
		static Delegate GetSetEmptyViewLongPressListener_Lcom_taltetix_weekview_WeekView_EmptyViewLongPressListener_Handler ()
		{
			if (cb_setEmptyViewLongPressListener_Lcom_taltetix_weekview_WeekView_EmptyViewLongPressListener_ == null)
				cb_setEmptyViewLongPressListener_Lcom_taltetix_weekview_WeekView_EmptyViewLongPressListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetEmptyViewLongPressListener_Lcom_taltetix_weekview_WeekView_EmptyViewLongPressListener_);
			return cb_setEmptyViewLongPressListener_Lcom_taltetix_weekview_WeekView_EmptyViewLongPressListener_;
		}

		/// <summary>
		/// Wraps the incoming listener without ownership and assigns it through the virtual
		/// property.
		/// </summary>
		static void n_SetEmptyViewLongPressListener_Lcom_taltetix_weekview_WeekView_EmptyViewLongPressListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The reference stays owned by the Java caller.
			global::Com.Taltetix.Weekview.WeekView.IEmptyViewLongPressListener p0 = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEmptyViewLongPressListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.EmptyViewLongPressListener = p0;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getEmptyViewLongPressListener' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setEmptyViewLongPressListener' and count(parameter)=1 and parameter[1][@type='com.taltetix.weekview.WeekView.EmptyViewLongPressListener']]"
		public virtual unsafe global::Com.Taltetix.Weekview.WeekView.IEmptyViewLongPressListener EmptyViewLongPressListener {
			// Getter bound to the nested EmptyViewLongPressListener Java interface.
			[Register ("getEmptyViewLongPressListener", "()Lcom/taltetix/weekview/WeekView$EmptyViewLongPressListener;", "GetGetEmptyViewLongPressListenerHandler")]
			get {
				if (id_getEmptyViewLongPressListener == IntPtr.Zero)
					id_getEmptyViewLongPressListener = JNIEnv.GetMethodID (class_ref, "getEmptyViewLongPressListener", "()Lcom/taltetix/weekview/WeekView$EmptyViewLongPressListener;");
				try {
					// TransferLocalRef hands the returned reference's cleanup to the wrapper.
					if (((object) this).GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEmptyViewLongPressListener> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getEmptyViewLongPressListener), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEmptyViewLongPressListener> (JNIEnv.CallNonvirtualObjectMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getEmptyViewLongPressListener", "()Lcom/taltetix/weekview/WeekView$EmptyViewLongPressListener;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setEmptyViewLongPressListener", "(Lcom/taltetix/weekview/WeekView$EmptyViewLongPressListener;)V", "GetSetEmptyViewLongPressListener_Lcom_taltetix_weekview_WeekView_EmptyViewLongPressListener_Handler")]
			set {
				// The setter method ID is resolved only once.
				if (id_setEmptyViewLongPressListener_Lcom_taltetix_weekview_WeekView_EmptyViewLongPressListener_ == IntPtr.Zero)
					id_setEmptyViewLongPressListener_Lcom_taltetix_weekview_WeekView_EmptyViewLongPressListener_ = JNIEnv.GetMethodID (class_ref, "setEmptyViewLongPressListener", "(Lcom/taltetix/weekview/WeekView$EmptyViewLongPressListener;)V");
				// The stack buffer holds the listener's handle for the single setter call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod ( ((global::Java.Lang.Object) this).Handle, id_setEmptyViewLongPressListener_Lcom_taltetix_weekview_WeekView_EmptyViewLongPressListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEmptyViewLongPressListener", "(Lcom/taltetix/weekview/WeekView$EmptyViewLongPressListener;)V"), __args);
				// value must outlive the JNI call, which is why it is kept alive past it.
				GC.KeepAlive (value);
			}
		}


		/// <summary>
		/// Callback source for Java reads of the event click listener. This listener has only a
		/// getter property, because the Java setter has a different name.
		/// </summary>
		static Delegate GetGetEventClickListenerHandler ()
		{
			if (cb_getEventClickListener == null)
				cb_getEventClickListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEventClickListener);
			return cb_getEventClickListener;
		}

		/// <summary>
		/// Returns the managed EventClickListener to Java as a fresh local reference.
		/// </summary>
		static IntPtr n_GetEventClickListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.EventClickListener);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='getEventClickListener' and count(parameter)=0]"
		public virtual unsafe global::Com.Taltetix.Weekview.WeekView.IEventClickListener EventClickListener {
			// Read-only property: the Java setter is setOnEventClickListener, bound below as the
			// method SetOnEventClickListener.
			[Register ("getEventClickListener", "()Lcom/taltetix/weekview/WeekView$EventClickListener;", "GetGetEventClickListenerHandler")]
			get {
				if (id_getEventClickListener == IntPtr.Zero)
					id_getEventClickListener = JNIEnv.GetMethodID (class_ref, "getEventClickListener", "()Lcom/taltetix/weekview/WeekView$EventClickListener;");
				try {
					// Same virtual or nonvirtual choice, with TransferLocalRef handing over the
					// returned reference.
					if (((object) this).GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEventClickListener> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getEventClickListener), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEventClickListener> (JNIEnv.CallNonvirtualObjectMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getEventClickListener", "()Lcom/taltetix/weekview/WeekView$EventClickListener;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback source used when a managed subclass overrides SetOnEventClickListener and Java
		/// calls it.
		/// </summary>
		static Delegate GetSetOnEventClickListener_Lcom_taltetix_weekview_WeekView_EventClickListener_Handler ()
		{
			if (cb_setOnEventClickListener_Lcom_taltetix_weekview_WeekView_EventClickListener_ == null)
				cb_setOnEventClickListener_Lcom_taltetix_weekview_WeekView_EventClickListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnEventClickListener_Lcom_taltetix_weekview_WeekView_EventClickListener_);
			return cb_setOnEventClickListener_Lcom_taltetix_weekview_WeekView_EventClickListener_;
		}

		/// <summary>
		/// Receives the view and listener handles from Java, both still owned by the caller.
		/// </summary>
		static void n_SetOnEventClickListener_Lcom_taltetix_weekview_WeekView_EventClickListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Taltetix.Weekview.WeekView.IEventClickListener p0 = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView.IEventClickListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method, so an override runs for calls coming from Java.
			__this.SetOnEventClickListener (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.taltetix.weekview']/class[@name='WeekView']/method[@name='setOnEventClickListener' and count(parameter)=1 and parameter[1][@type='com.taltetix.weekview.WeekView.EventClickListener']]"
		[Register ("setOnEventClickListener", "(Lcom/taltetix/weekview/WeekView$EventClickListener;)V", "GetSetOnEventClickListener_Lcom_taltetix_weekview_WeekView_EventClickListener_Handler")]
		public virtual unsafe void SetOnEventClickListener (global::Com.Taltetix.Weekview.WeekView.IEventClickListener p0)
		{
			// The method ID is looked up from class_ref the first time and cached for all later
			// calls.
			if (id_setOnEventClickListener_Lcom_taltetix_weekview_WeekView_EventClickListener_ == IntPtr.Zero)
				id_setOnEventClickListener_Lcom_taltetix_weekview_WeekView_EventClickListener_ = JNIEnv.GetMethodID (class_ref, "setOnEventClickListener", "(Lcom/taltetix/weekview/WeekView$EventClickListener;)V");
			// One-element argument buffer on the stack holding the listener's Java handle. A null
			// listener is passed through to Java without any managed check.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Virtual call for the exact type; nonvirtual call on ThresholdClass for subclasses,
			// so base calls from overrides reach Java.
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setOnEventClickListener_Lcom_taltetix_weekview_WeekView_EventClickListener_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnEventClickListener", "(Lcom/taltetix/weekview/WeekView$EventClickListener;)V"), __args);
			// Keeps p0 reachable until after the JNI call so its handle cannot be released
			// mid-call.
			GC.KeepAlive (p0);
		}

		#region "Event implementation for Com.Taltetix.Weekview.WeekView.IEventClickListener"
		/// <summary>
		/// Lets C# code subscribe with += instead of building an IEventClickListener. All
		/// subscribers share one implementor object, held weakly in
		/// weak_implementor_SetOnEventClickListener.
		/// </summary>
		public event EventHandler<global::Com.Taltetix.Weekview.WeekView.EventClickEventArgs> EventClick {
			add {
				// On add, EventHelper reuses the implementor in the weak field if it is still
				// alive. Otherwise it creates one with __CreateIEventClickListenerImplementor and
				// installs it through SetOnEventClickListener. The last lambda then appends the
				// new handler to that implementor's Handler delegate.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Taltetix.Weekview.WeekView.IEventClickListener, global::Com.Taltetix.Weekview.WeekView.IEventClickListenerImplementor>(
						ref weak_implementor_SetOnEventClickListener,
						__CreateIEventClickListenerImplementor,
						SetOnEventClickListener,
						__h => __h.Handler += value);
			}
			remove {
				// On remove, the handler is taken off the implementor's Handler. Once __IsEmpty
				// reports none remain, SetOnEventClickListener(null) detaches the listener on the
				// Java side.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Taltetix.Weekview.WeekView.IEventClickListener, global::Com.Taltetix.Weekview.WeekView.IEventClickListenerImplementor>(
						ref weak_implementor_SetOnEventClickListener,
						global::Com.Taltetix.Weekview.WeekView.IEventClickListenerImplementor.__IsEmpty,
						__v => SetOnEventClickListener (null),
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Factory EventHelper calls when no live implementor exists. It passes this view to the
		/// implementor's constructor.
		/// </summary>
		global::Com.Taltetix.Weekview.WeekView.IEventClickListenerImplementor __CreateIEventClickListenerImplementor ()
		{
			return new global::Com.Taltetix.Weekview.WeekView.IEventClickListenerImplementor (this);
		}
		#endregion


		/// <summary>
		/// Callback source for Java reads of the event corner radius.
		/// </summary>
		static Delegate GetGetEventCornerRadiusHandler ()
		{
			if (cb_getEventCornerRadius == null)
				cb_getEventCornerRadius = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetEventCornerRadius);
			return cb_getEventCornerRadius;
		}

		/// <summary>
		/// Returns the int corner radius from the virtual property to the Java caller.
		/// </summary>
		static int n_GetEventCornerRadius (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.EventCornerRadius;
		}

		/// <summary>
		/// Callback source for setEventCornerRadius calls arriving from Java.
		/// </summary>
		static Delegate GetSetEventCornerRadius_IHandler ()
		{
			if (cb_setEventCornerRadius_I == null)
				cb_setEventCornerRadius_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetEventCornerRadius_I);
			return cb_setEventCornerRadius_I;
		}

		/// <summary>
		/// Assigns the radius from Java through the virtual property, so an override sees it first.
		/// </summary>
		static void n_SetEventCornerRadius_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EventCornerRadius = p0;
		}
	}
}
