/*
 * Bridges a group of week view settings between managed code and the Java view, in both
 * directions. Reading or writing a property sends a JNI call to the matching Java getter or
 * setter. The method ID is resolved and cached on first use, and a virtual or nonvirtual call is
 * chosen by comparing the runtime type with ThresholdType. Calls arriving from Java go through the
 * static connectors named in each Register attribute. A connector lazily builds and caches a
 * delegate around an n_ method, which wraps the Java receiver as a WeekView and forwards to the
 * virtual property, so managed overrides answer Java callers. The cached ID and delegate fields
 * are static and shared by every instance.
 */
using System;
using Android.Runtime;

namespace Com.Taltetix.Weekview {
	/// <summary>
	/// <para>A view representing a week calendar which displays events in a graphical way.</para>
	/// </summary>
	/// <java-name>
	/// com/taltetix/weekview/WeekView
	/// </java-name>
	public partial class WeekView : global::Android.Views.View {

		/// <summary>
		/// <para>Sets the background color for the header column.</para>
		/// </summary>
		/// <java-name>
		/// setHeaderColumnBackgroundColor
		/// </java-name>
		static void n_SetHeaderColumnBackgroundColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Maps the raw Java receiver to its managed WeekView. DoNotTransfer leaves the JNI
			// reference owned by the Java caller, so the wrapper never releases it. Because the
			// assignment goes through the virtual property, a managed subclass that overrides the
			// setter handles this call from Java.
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// p0 is the color int exactly as Java passed it. Nothing on this path converts or
			// range-checks it.
			__this.HeaderColumnBackgroundColor = p0;
		}
		/// <summary>
		/// <para>Gets the background color for the header column.</para>
		/// </summary>
		/// <returns>
		/// <para>The background color of the header column.</para>
		/// </returns>
		/// <java-name>
		/// getHeaderColumnBackgroundColor
		/// </java-name>
		public unsafe virtual int HeaderColumnBackgroundColor {
			// Register binds this getter to the Java method name and the JNI signature "()I",
			// meaning no arguments and an int result. It also names the static connector that
			// supplies the callback delegate when Java invokes the method on a managed subclass.
			[global::Android.Runtime.Register ("getHeaderColumnBackgroundColor", "()I", "GetGetHeaderColumnBackgroundColorHandler")]
			get
			{
				// A zero field means the method ID has not been resolved yet. The lookup against
				// class_ref runs once, and every later call on any instance reuses the cached ID.
				if (id_getHeaderColumnBackgroundColor == IntPtr.Zero)
					id_getHeaderColumnBackgroundColor = JNIEnv.GetMethodID (class_ref, "getHeaderColumnBackgroundColor", "()I");
				// An exact match with ThresholdType means the object is the bound Java class
				// itself, so a plain virtual call is correct. For a managed subclass, the Java
				// peer overrides the method and calls back into managed code, so a virtual call
				// could re-enter the managed override. The nonvirtual call runs ThresholdClass's
				// own implementation instead. That branch looks up its method ID on every call
				// rather than caching it.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getHeaderColumnBackgroundColor);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getHeaderColumnBackgroundColor", "()I"));
			}
			
			// The setter signature "(I)V" takes one int and returns nothing. The _I suffix on the
			// connector name marks that int argument.
			[global::Android.Runtime.Register ("setHeaderColumnBackgroundColor", "(I)V", "GetSetHeaderColumnBackgroundColor_IHandler")]
			set
			{
				// This ID is cached in its own field, separate from the getter's, because it
				// identifies a different Java method.
				if (id_setHeaderColumnBackgroundColor_I == IntPtr.Zero)
					id_setHeaderColumnBackgroundColor_I = JNIEnv.GetMethodID (class_ref, "setHeaderColumnBackgroundColor", "(I)V");
				// A one-slot argument array on the stack, which is why the property is marked
				// unsafe. It lives only until the setter returns, and the synchronous JNI call
				// below has finished with it by then.
				JValue* __args = stackalloc JValue [1];
				// The value becomes the single Java argument. Slot order follows the parameter
				// order of the Java signature.
				__args [0] = new JValue (value);
				// Same subclass test as the getter, so a managed override of the setter is not
				// re-entered through its Java peer.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setHeaderColumnBackgroundColor_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHeaderColumnBackgroundColor", "(I)V"), __args);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector named by the HeaderColumnPadding getter's Register attribute. The delegate is
		/// created once and kept in a static field, so every request returns the same instance and
		/// it stays reachable while Java may call through it.
		/// </summary>
		static Delegate GetGetHeaderColumnPaddingHandler ()
		{
			// A null field means no request has happened yet. The Func shape (env, receiver)
			// returning int matches the "()I" Java signature.
			if (cb_getHeaderColumnPadding == null)
				cb_getHeaderColumnPadding = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHeaderColumnPadding);
			return cb_getHeaderColumnPadding;
		}

		/// <summary>
		/// Entry point for Java calls to getHeaderColumnPadding. It answers with the managed
		/// property, so an override in a managed subclass supplies the value.
		/// </summary>
		static int n_GetHeaderColumnPadding (IntPtr jnienv, IntPtr native__this)
		{
			// The receiver is wrapped without taking ownership, as in every n_ callback here. The
			// Java caller keeps the reference.
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.HeaderColumnPadding;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Setter connector. The Action shape (env, receiver, int) mirrors "(I)V", with no return
		/// value.
		/// </summary>
		static Delegate GetSetHeaderColumnPadding_IHandler ()
		{
			if (cb_setHeaderColumnPadding_I == null)
				cb_setHeaderColumnPadding_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetHeaderColumnPadding_I);
			return cb_setHeaderColumnPadding_I;
		}

		/// <summary>
		/// Receives the padding in pixels from Java and stores it through the virtual property.
		/// </summary>
		static void n_SetHeaderColumnPadding_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.HeaderColumnPadding = p0;
		}
#pragma warning restore 0169
		/// <summary>
		/// <para>Gets the vertical padding around the texts in the header column. Use this to add padding on top of the text.</para>
		/// </summary>
		/// <returns>
		/// <para>The vertical padding (around the texts in the header column) in pixels.</para>
		/// </returns>
		/// <java-name>
		/// getHeaderColumnPadding
		/// </java-name>
		public unsafe virtual int HeaderColumnPadding {
			[global::Android.Runtime.Register ("getHeaderColumnPadding", "()I", "GetGetHeaderColumnPaddingHandler")]
			get
			{
				if (id_getHeaderColumnPadding == IntPtr.Zero)
					id_getHeaderColumnPadding = JNIEnv.GetMethodID (class_ref, "getHeaderColumnPadding", "()I");
				// Same ThresholdType split as the other accessors. Only the exact-type path
				// benefits from the cached ID.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getHeaderColumnPadding);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getHeaderColumnPadding", "()I"));
			}
			
			[global::Android.Runtime.Register ("setHeaderColumnPadding", "(I)V", "GetSetHeaderColumnPadding_IHandler")]
			set
			{
				if (id_setHeaderColumnPadding_I == IntPtr.Zero)
					id_setHeaderColumnPadding_I = JNIEnv.GetMethodID (class_ref, "setHeaderColumnPadding", "(I)V");
				JValue* __args = stackalloc JValue [1];
				// The padding value is passed through as the raw pixel int with no clamping.
				__args [0] = new JValue (value);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setHeaderColumnPadding_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHeaderColumnPadding", "(I)V"), __args);
			}
		}

#pragma warning disable 0169
		static Delegate GetGetHeaderColumnTextColorHandler ()
		{
			if (cb_getHeaderColumnTextColor == null)
				cb_getHeaderColumnTextColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHeaderColumnTextColor);
			return cb_getHeaderColumnTextColor;
		}

		static int n_GetHeaderColumnTextColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The int color comes back either from the base Java behaviour or from a managed
			// override of the property.
			return __this.HeaderColumnTextColor;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetSetHeaderColumnTextColor_IHandler ()
		{
			if (cb_setHeaderColumnTextColor_I == null)
				cb_setHeaderColumnTextColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetHeaderColumnTextColor_I);
			return cb_setHeaderColumnTextColor_I;
		}

		static void n_SetHeaderColumnTextColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Forwards the Java-supplied color to the property, triggering the managed-to-Java
			// setter unless a subclass overrides it.
			__this.HeaderColumnTextColor = p0;
		}
#pragma warning restore 0169
		/// <summary>
		/// <para>Gets the color for the texts in the header column.</para>
		/// </summary>
		/// <returns>
		/// <para>The color of the texts in the header column.</para>
		/// </returns>
		/// <java-name>
		/// getHeaderColumnTextColor
		/// </java-name>
		public unsafe virtual int HeaderColumnTextColor {
			[global::Android.Runtime.Register ("getHeaderColumnTextColor", "()I", "GetGetHeaderColumnTextColorHandler")]
			get
			{
				if (id_getHeaderColumnTextColor == IntPtr.Zero)
					id_getHeaderColumnTextColor = JNIEnv.GetMethodID (class_ref, "getHeaderColumnTextColor", "()I");
				// The nonvirtual branch resolves getHeaderColumnTextColor against ThresholdClass
				// each time it runs.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getHeaderColumnTextColor);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getHeaderColumnTextColor", "()I"));
			}
			
			[global::Android.Runtime.Register ("setHeaderColumnTextColor", "(I)V", "GetSetHeaderColumnTextColor_IHandler")]
			set
			{
				if (id_setHeaderColumnTextColor_I == IntPtr.Zero)
					id_setHeaderColumnTextColor_I = JNIEnv.GetMethodID (class_ref, "setHeaderColumnTextColor", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setHeaderColumnTextColor_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHeaderColumnTextColor", "(I)V"), __args);
			}
		}

#pragma warning disable 0169
		static Delegate GetGetHeaderRowBackgroundColorHandler ()
		{
			if (cb_getHeaderRowBackgroundColor == null)
				cb_getHeaderRowBackgroundColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHeaderRowBackgroundColor);
			return cb_getHeaderRowBackgroundColor;
		}

		static int n_GetHeaderRowBackgroundColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Returns the header row background color to the Java caller as a plain int.
			return __this.HeaderRowBackgroundColor;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetSetHeaderRowBackgroundColor_IHandler ()
		{
			if (cb_setHeaderRowBackgroundColor_I == null)
				cb_setHeaderRowBackgroundColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetHeaderRowBackgroundColor_I);
			return cb_setHeaderRowBackgroundColor_I;
		}

		static void n_SetHeaderRowBackgroundColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Same forwarding pattern as the column color setter, applied to the header row.
			__this.HeaderRowBackgroundColor = p0;
		}
#pragma warning restore 0169
		/// <summary>
		/// <para>Gets the background color of the header row.</para>
		/// </summary>
		/// <returns>
		/// <para>The background color of the header row.</para>
		/// </returns>
		/// <java-name>
		/// getHeaderRowBackgroundColor
		/// </java-name>
		public unsafe virtual int HeaderRowBackgroundColor {
			[global::Android.Runtime.Register ("getHeaderRowBackgroundColor", "()I", "GetGetHeaderRowBackgroundColorHandler")]
			get
			{
				if (id_getHeaderRowBackgroundColor == IntPtr.Zero)
					id_getHeaderRowBackgroundColor = JNIEnv.GetMethodID (class_ref, "getHeaderRowBackgroundColor", "()I");
				// For the bound type itself, the virtual call lands directly in the Java
				// implementation.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getHeaderRowBackgroundColor);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getHeaderRowBackgroundColor", "()I"));
			}
			
			[global::Android.Runtime.Register ("setHeaderRowBackgroundColor", "(I)V", "GetSetHeaderRowBackgroundColor_IHandler")]
			set
			{
				if (id_setHeaderRowBackgroundColor_I == IntPtr.Zero)
					id_setHeaderRowBackgroundColor_I = JNIEnv.GetMethodID (class_ref, "setHeaderRowBackgroundColor", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setHeaderRowBackgroundColor_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHeaderRowBackgroundColor", "(I)V"), __args);
			}
		}

#pragma warning disable 0169
		static Delegate GetGetHeaderRowPaddingHandler ()
		{
			if (cb_getHeaderRowPadding == null)
				cb_getHeaderRowPadding = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHeaderRowPadding);
			return cb_getHeaderRowPadding;
		}

		static int n_GetHeaderRowPadding (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The value returned to Java is the managed property, so any override is honoured by
			// Java code reading the row padding.
			return __this.HeaderRowPadding;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetSetHeaderRowPadding_IHandler ()
		{
			if (cb_setHeaderRowPadding_I == null)
				cb_setHeaderRowPadding_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetHeaderRowPadding_I);
			return cb_setHeaderRowPadding_I;
		}

		static void n_SetHeaderRowPadding_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The padding passes straight through. No check for negative values happens on this
			// path.
			__this.HeaderRowPadding = p0;
		}
#pragma warning restore 0169
		/// <summary>
		/// <para>Gets the vertical padding around the texts in the day name header. Use this to add padding on top of the text.</para>
		/// </summary>
		/// <returns>
		/// <para>The vertical padding (around the texts in the day name header) in pixels.</para>
		/// </returns>
		/// <java-name>
		/// getHeaderRowPadding
		/// </java-name>
		public unsafe virtual int HeaderRowPadding {
			[global::Android.Runtime.Register ("getHeaderRowPadding", "()I", "GetGetHeaderRowPaddingHandler")]
			get
			{
				if (id_getHeaderRowPadding == IntPtr.Zero)
					id_getHeaderRowPadding = JNIEnv.GetMethodID (class_ref, "getHeaderRowPadding", "()I");
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getHeaderRowPadding);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getHeaderRowPadding", "()I"));
			}
			
			[global::Android.Runtime.Register ("setHeaderRowPadding", "(I)V", "GetSetHeaderRowPadding_IHandler")]
			set
			{
				if (id_setHeaderRowPadding_I == IntPtr.Zero)
					id_setHeaderRowPadding_I = JNIEnv.GetMethodID (class_ref, "setHeaderRowPadding", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setHeaderRowPadding_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHeaderRowPadding", "(I)V"), __args);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for a boolean getter. The Java name uses the is prefix, so the callback and
		/// cached fields are named after isHorizontalFlingEnabled rather than a get form.
		/// </summary>
		static Delegate GetIsHorizontalFlingEnabledHandler ()
		{
			if (cb_isHorizontalFlingEnabled == null)
				cb_isHorizontalFlingEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsHorizontalFlingEnabled);
			return cb_isHorizontalFlingEnabled;
		}

		/// <summary>
		/// Returns a C# bool, which the JNI layer hands back to Java as a boolean. The managed
		/// property drops the Is prefix and is named HorizontalFlingEnabled.
		/// </summary>
		static bool n_IsHorizontalFlingEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.HorizontalFlingEnabled;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// The _Z suffix marks the boolean parameter of setHorizontalFlingEnabled, matching "(Z)V".
		/// </summary>
		static Delegate GetSetHorizontalFlingEnabled_ZHandler ()
		{
			if (cb_setHorizontalFlingEnabled_Z == null)
				cb_setHorizontalFlingEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetHorizontalFlingEnabled_Z);
			return cb_setHorizontalFlingEnabled_Z;
		}

		static void n_SetHorizontalFlingEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.HorizontalFlingEnabled = p0;
		}
#pragma warning restore 0169
		/// <summary>
		/// <para>Determines whether the view can be horizontally scrolled using flinging.</para>
		/// </summary>
		/// <returns>
		/// <para>True if the view can be horizontally scrolled using flinging, false otherwise.</para>
		/// </returns>
		/// <java-name>
		/// isHorizontalFlingEnabled
		/// </java-name>
		public unsafe virtual bool HorizontalFlingEnabled {
			// The signature "()Z" means no arguments and a boolean result, which is why
			// CallBooleanMethod is used below.
			[global::Android.Runtime.Register ("isHorizontalFlingEnabled", "()Z", "GetIsHorizontalFlingEnabledHandler")]
			get
			{
				if (id_isHorizontalFlingEnabled == IntPtr.Zero)
					id_isHorizontalFlingEnabled = JNIEnv.GetMethodID (class_ref, "isHorizontalFlingEnabled", "()Z");
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_isHorizontalFlingEnabled);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isHorizontalFlingEnabled", "()Z"));
			}
			
			[global::Android.Runtime.Register ("setHorizontalFlingEnabled", "(Z)V", "GetSetHorizontalFlingEnabled_ZHandler")]
			set
			{
				if (id_setHorizontalFlingEnabled_Z == IntPtr.Zero)
					id_setHorizontalFlingEnabled_Z = JNIEnv.GetMethodID (class_ref, "setHorizontalFlingEnabled", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				// JValue built from a bool carries the flag as the single boolean argument.
				__args [0] = new JValue (value);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setHorizontalFlingEnabled_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHorizontalFlingEnabled", "(Z)V"), __args);
			}
		}

#pragma warning disable 0169
		static Delegate GetGetHourHeightHandler ()
		{
			if (cb_getHourHeight == null)
				cb_getHourHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHourHeight);
			return cb_getHourHeight;
		}

		static int n_GetHourHeight (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Returns the hour row height in pixels as reported by the managed property.
			return __this.HourHeight;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetSetHourHeight_IHandler ()
		{
			if (cb_setHourHeight_I == null)
				cb_setHourHeight_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetHourHeight_I);
			return cb_setHourHeight_I;
		}

		static void n_SetHourHeight_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Forwards the new hour height from Java through the virtual setter.
			__this.HourHeight = p0;
		}
#pragma warning restore 0169
		/// <summary>
		/// <para>Gets the height of each hour row.</para>
		/// </summary>
		/// <returns>
		/// <para>The legth of each hour height in pixels.</para>
		/// </returns>
		/// <java-name>
		/// getHourHeight
		/// </java-name>
		public unsafe virtual int HourHeight {
			[global::Android.Runtime.Register ("getHourHeight", "()I", "GetGetHourHeightHandler")]
			get
			{
				if (id_getHourHeight == IntPtr.Zero)
					id_getHourHeight = JNIEnv.GetMethodID (class_ref, "getHourHeight", "()I");
				// Same dispatch choice as every accessor in this class. The exact type uses the
				// cached ID, and subclasses use a fresh nonvirtual lookup.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getHourHeight);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getHourHeight", "()I"));
			}
			
			[global::Android.Runtime.Register ("setHourHeight", "(I)V", "GetSetHourHeight_IHandler")]
			set
			{
				if (id_setHourHeight_I == IntPtr.Zero)
					id_setHourHeight_I = JNIEnv.GetMethodID (class_ref, "setHourHeight", "(I)V");
				JValue* __args = stackalloc JValue [1];
				// The height is passed to Java as given. Whether zero or negative values are
				// accepted is decided by the Java setter.
				__args [0] = new JValue (value);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setHourHeight_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHourHeight", "(I)V"), __args);
			}
		}

#pragma warning disable 0169
		static Delegate GetGetHourSeparatorColorHandler ()
		{
			if (cb_getHourSeparatorColor == null)
				cb_getHourSeparatorColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHourSeparatorColor);
			return cb_getHourSeparatorColor;
		}

		static int n_GetHourSeparatorColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Supplies the separator color to Java from the managed property.
			return __this.HourSeparatorColor;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetSetHourSeparatorColor_IHandler ()
		{
			if (cb_setHourSeparatorColor_I == null)
				cb_setHourSeparatorColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetHourSeparatorColor_I);
			return cb_setHourSeparatorColor_I;
		}

		static void n_SetHourSeparatorColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Stores the separator color received from Java through the property.
			__this.HourSeparatorColor = p0;
		}
#pragma warning restore 0169
		/// <summary>
		/// <para>Gets the color for the hour separator.</para>
		/// </summary>
		/// <returns>
		/// <para>The color of the hour separator.</para>
		/// </returns>
		/// <java-name>
		/// getHourSeparatorColor
		/// </java-name>
		public unsafe virtual int HourSeparatorColor {
			[global::Android.Runtime.Register ("getHourSeparatorColor", "()I", "GetGetHourSeparatorColorHandler")]
			get
			{
				if (id_getHourSeparatorColor == IntPtr.Zero)
					id_getHourSeparatorColor = JNIEnv.GetMethodID (class_ref, "getHourSeparatorColor", "()I");
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getHourSeparatorColor);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getHourSeparatorColor", "()I"));
			}
			
			[global::Android.Runtime.Register ("setHourSeparatorColor", "(I)V", "GetSetHourSeparatorColor_IHandler")]
			set
			{
				if (id_setHourSeparatorColor_I == IntPtr.Zero)
					id_setHourSeparatorColor_I = JNIEnv.GetMethodID (class_ref, "setHourSeparatorColor", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setHourSeparatorColor_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHourSeparatorColor", "(I)V"), __args);
			}
		}

#pragma warning disable 0169
		static Delegate GetGetHourSeparatorHeightHandler ()
		{
			if (cb_getHourSeparatorHeight == null)
				cb_getHourSeparatorHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHourSeparatorHeight);
			return cb_getHourSeparatorHeight;
		}

		static int n_GetHourSeparatorHeight (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Returns the separator row height to the Java caller.
			return __this.HourSeparatorHeight;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetSetHourSeparatorHeight_IHandler ()
		{
			if (cb_setHourSeparatorHeight_I == null)
				cb_setHourSeparatorHeight_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetHourSeparatorHeight_I);
			return cb_setHourSeparatorHeight_I;
		}

		static void n_SetHourSeparatorHeight_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Passes the separator height from Java into the virtual property.
			__this.HourSeparatorHeight = p0;
		}
#pragma warning restore 0169
		/// <summary>
		/// <para>Gets the height of the hour separator row.</para>
		/// </summary>
		/// <returns>
		/// <para>The height of the hour separator row.</para>
		/// </returns>
		/// <java-name>
		/// getHourSeparatorHeight
		/// </java-name>
		public unsafe virtual int HourSeparatorHeight {
			[global::Android.Runtime.Register ("getHourSeparatorHeight", "()I", "GetGetHourSeparatorHeightHandler")]
			get
			{
				if (id_getHourSeparatorHeight == IntPtr.Zero)
					id_getHourSeparatorHeight = JNIEnv.GetMethodID (class_ref, "getHourSeparatorHeight", "()I");
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getHourSeparatorHeight);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getHourSeparatorHeight", "()I"));
			}
			
			[global::Android.Runtime.Register ("setHourSeparatorHeight", "(I)V", "GetSetHourSeparatorHeight_IHandler")]
			set
			{
				if (id_setHourSeparatorHeight_I == IntPtr.Zero)
					id_setHourSeparatorHeight_I = JNIEnv.GetMethodID (class_ref, "setHourSeparatorHeight", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// The separator height goes out as the single int argument.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setHourSeparatorHeight_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHourSeparatorHeight", "(I)V"), __args);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the drop listener flag. The property below has no setter, so only a read
		/// callback is wired up here.
		/// </summary>
		static Delegate GetIsDropListenerEnabledHandler ()
		{
			if (cb_isDropListenerEnabled == null)
				cb_isDropListenerEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDropListenerEnabled);
			return cb_isDropListenerEnabled;
		}

		static bool n_IsDropListenerEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// A managed override of IsDropListenerEnabled is what Java sees when it queries this
			// flag on a subclass.
			return __this.IsDropListenerEnabled;
		}
#pragma warning restore 0169

		/// <java-name>
		/// isDropListenerEnabled
		/// </java-name>
		public virtual bool IsDropListenerEnabled {
			// This property is not marked unsafe, unlike the others. Having no setter, it needs no
			// stackalloc argument buffer.
			[global::Android.Runtime.Register ("isDropListenerEnabled", "()Z", "GetIsDropListenerEnabledHandler")]
			get
			{
				if (id_isDropListenerEnabled == IntPtr.Zero)
					id_isDropListenerEnabled = JNIEnv.GetMethodID (class_ref, "isDropListenerEnabled", "()Z");
				// The boolean result is read with the same type test, choosing between the cached
				// virtual call and a nonvirtual call.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_isDropListenerEnabled);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isDropListenerEnabled", "()Z"));
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// The Func returns IntPtr because object results cross JNI as references, not as managed
		/// objects.
		/// </summary>
		static Delegate GetGetLastVisibleDayHandler ()
		{
			if (cb_getLastVisibleDay == null)
				cb_getLastVisibleDay = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLastVisibleDay);
			return cb_getLastVisibleDay;
		}

		static IntPtr n_GetLastVisibleDay (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle turns the managed Calendar into a new local JNI reference for the
			// Java caller. A null day becomes IntPtr.Zero, which Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.LastVisibleDay);
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>Gets the last visible day in the week view. If the view is not yet drawn, it returns null.</para>
		/// </summary>
		/// <returns>
		/// <para>Last visible day if the view is drawn, null if invisible.</para>
		/// </returns>
		/// <java-name>
		/// getLastVisibleDay
		/// </java-name>
		public unsafe virtual global::Java.Util.Calendar LastVisibleDay {
			// The signature "()Ljava/util/Calendar;" takes no arguments and returns a
			// java.util.Calendar object.
			[global::Android.Runtime.Register ("getLastVisibleDay", "()Ljava/util/Calendar;", "GetGetLastVisibleDayHandler")]
			get
			{
				if (id_getLastVisibleDay == IntPtr.Zero)
					id_getLastVisibleDay = JNIEnv.GetMethodID (class_ref, "getLastVisibleDay", "()Ljava/util/Calendar;");
				// TransferLocalRef gives the wrapper ownership of the local reference returned by
				// the call. When the Java method returns null, the handle is zero and GetObject
				// yields null, which is how the documented null-before-drawing result reaches
				// managed callers.
				if (((object) this).GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (JNIEnv.CallObjectMethod (Handle, id_getLastVisibleDay), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLastVisibleDay", "()Ljava/util/Calendar;")), JniHandleOwnership.TransferLocalRef);
			}
		}

#pragma warning disable 0169
		static Delegate GetGetMaxDateHandler ()
		{
			if (cb_getMaxDate == null)
				cb_getMaxDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMaxDate);
			return cb_getMaxDate;
		}

		static IntPtr n_GetMaxDate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The managed MaxDate is converted to a fresh local reference, or to zero when it is
			// null.
			return JNIEnv.ToLocalJniHandle (__this.MaxDate);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// The connector name encodes the java.util.Calendar parameter type, written with
		/// underscores, which keeps it distinct from other setMaxDate signatures.
		/// </summary>
		static Delegate GetSetMaxDate_Ljava_util_Calendar_Handler ()
		{
			if (cb_setMaxDate_Ljava_util_Calendar_ == null)
				cb_setMaxDate_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMaxDate_Ljava_util_Calendar_);
			return cb_setMaxDate_Ljava_util_Calendar_;
		}

		/// <summary>
		/// native_p0 is a raw JNI reference to the Calendar argument, or zero when Java passes
		/// null.
		/// </summary>
		static void n_SetMaxDate_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Taltetix.Weekview.WeekView __this = global::Java.Lang.Object.GetObject<global::Com.Taltetix.Weekview.WeekView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Wrapped with DoNotTransfer because the argument reference belongs to the Java
			// caller's frame. A zero handle yields a null p0, which is passed on unchanged.
			global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Assigning through the virtual MaxDate property means a managed override receives the
			// date that came from Java.
			__this.MaxDate = p0;
		}
#pragma warning restore 0169
	}
}
