// Stands in for Android.Runtime.JNIEnv of Mono.Android: the JNI calls of a binding, answered by the table of handles
// in Jvm.cs (classes, method and field IDs, object creation, calls, fields, references, strings).
using System;

namespace Android.Runtime
{
	public static unsafe class JNIEnv
	{
		static JniClass Class(IntPtr jclass) => (JniClass)Jvm.Deref(jclass);

		// ---- classes and IDs ----

		public static IntPtr FindClass(string classname) => Jvm.ClassByName(classname).GlobalHandle;

		public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass(classname);
			return cachedJniClassHandle;
		}

		public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => Jvm.MemberId(Class(kls), name, signature, false, false);
		public static IntPtr GetFieldID(IntPtr jclass, string name, string sig) => Jvm.MemberId(Class(jclass), name, sig, true, false);
		public static IntPtr GetStaticFieldID(IntPtr jclass, string name, string sig) => Jvm.MemberId(Class(jclass), name, sig, true, true);

		public static IntPtr GetObjectClass(IntPtr jobject) => Jvm.NewRef(Jvm.Deref(jobject).Class);
		public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => Jvm.Deref(obj).Class.IsAssignableTo(Class(clazz));
		public static string GetClassNameFromInstance(IntPtr jobject) => Jvm.Deref(jobject).Class.Name.Replace('/', '.');
		public static string GetJniName(Type type) => Jvm.ClassFor(type).Name;

		// ---- calls ----

		static object Call(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* args)
		{
			var m = Jvm.Member(jmethod);
			var kinds = Jvm.ParameterTypes(m.Signature);
			var a = new object[kinds.Count];
			for (int i = 0; i < a.Length; i++)
				a[i] = FromJValue(kinds[i][0], args[i]);
			return Jvm.Invoke(Jvm.Deref(jobject), jclass == IntPtr.Zero ? null : Class(jclass), m.Name, m.Signature, a);
		}

		static object FromJValue(char kind, JValue v)
		{
			switch (kind) {
			case 'Z': return v.z;
			case 'B': return (sbyte)v.i;
			case 'C': return (char)v.i;
			case 'S': return (short)v.i;
			case 'I': return v.i;
			case 'J': return v.j;
			case 'F': return v.f;
			case 'D': return v.d;
			default: return Jvm.Deref(v.l);
			}
		}

		static IntPtr ObjectResult(object result) => Jvm.NewRef(Jvm.ToJava(result));

		public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod) => Call(jobject, IntPtr.Zero, jmethod, null);
		public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => Call(jobject, IntPtr.Zero, jmethod, parms);
		public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod) => (bool)Call(jobject, IntPtr.Zero, jmethod, null);
		public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => (bool)Call(jobject, IntPtr.Zero, jmethod, parms);
		public static int CallIntMethod(IntPtr jobject, IntPtr jmethod) => (int)Call(jobject, IntPtr.Zero, jmethod, null);
		public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => (int)Call(jobject, IntPtr.Zero, jmethod, parms);
		public static long CallLongMethod(IntPtr jobject, IntPtr jmethod) => (long)Call(jobject, IntPtr.Zero, jmethod, null);
		public static long CallLongMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => (long)Call(jobject, IntPtr.Zero, jmethod, parms);
		public static float CallFloatMethod(IntPtr jobject, IntPtr jmethod) => (float)Call(jobject, IntPtr.Zero, jmethod, null);
		public static float CallFloatMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => (float)Call(jobject, IntPtr.Zero, jmethod, parms);
		public static double CallDoubleMethod(IntPtr jobject, IntPtr jmethod) => (double)Call(jobject, IntPtr.Zero, jmethod, null);
		public static double CallDoubleMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => (double)Call(jobject, IntPtr.Zero, jmethod, parms);
		public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => ObjectResult(Call(jobject, IntPtr.Zero, jmethod, null));
		public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => ObjectResult(Call(jobject, IntPtr.Zero, jmethod, parms));

		public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => Call(jobject, jclass, jmethod, null);
		public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Call(jobject, jclass, jmethod, parms);
		public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => (bool)Call(jobject, jclass, jmethod, null);
		public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => (bool)Call(jobject, jclass, jmethod, parms);
		public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => (int)Call(jobject, jclass, jmethod, null);
		public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => (int)Call(jobject, jclass, jmethod, parms);
		public static long CallNonvirtualLongMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => (long)Call(jobject, jclass, jmethod, null);
		public static long CallNonvirtualLongMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => (long)Call(jobject, jclass, jmethod, parms);
		public static float CallNonvirtualFloatMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => (float)Call(jobject, jclass, jmethod, null);
		public static float CallNonvirtualFloatMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => (float)Call(jobject, jclass, jmethod, parms);
		public static double CallNonvirtualDoubleMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => (double)Call(jobject, jclass, jmethod, null);
		public static double CallNonvirtualDoubleMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => (double)Call(jobject, jclass, jmethod, parms);
		public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => ObjectResult(Call(jobject, jclass, jmethod, null));
		public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => ObjectResult(Call(jobject, jclass, jmethod, parms));

		// ---- fields ----

		public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID) => ObjectResult(Jvm.GetField(Jvm.Member(jfieldID), Jvm.Deref(jobject)));
		public static float GetFloatField(IntPtr jobject, IntPtr jfieldID) => (float)Jvm.GetField(Jvm.Member(jfieldID), Jvm.Deref(jobject));
		public static IntPtr GetStaticObjectField(IntPtr jclass, IntPtr jfieldID) => ObjectResult(Jvm.GetField(Jvm.Member(jfieldID), null));

		public static void SetField(IntPtr jobject, IntPtr jfieldID, float val) => Jvm.SetField(Jvm.Member(jfieldID), Jvm.Deref(jobject), val);
		public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr val) => Jvm.SetField(Jvm.Member(jfieldID), Jvm.Deref(jobject), Jvm.Deref(val));

		// ---- object creation ----

		// The object is allocated first and its constructor runs in FinishCreateInstance, after the managed peer has
		// taken the handle, so a constructor that calls back into managed code finds its peer.
		public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) =>
			Jvm.NewRef(Jvm.Allocate(Class(jclass)));

		public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters) =>
			Jvm.NewRef(Jvm.Allocate(Jvm.ClassFor(type)));

		public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters) =>
			Jvm.NewRef(Jvm.Allocate(Class(jclass)));

		public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters) =>
			Jvm.NewRef(Jvm.Allocate(Jvm.ClassFor(type)));

		public static IntPtr StartCreateInstance(string jniClassName, string signature, params JValue[] constructorParameters) =>
			Jvm.NewRef(Jvm.Allocate(Jvm.ClassByName(jniClassName)));

		public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) =>
			Call(instance, jclass, constructorId, constructorParameters);

		public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters)
		{
			fixed (JValue* p = constructorParameters)
				FinishCreateInstance(instance, jclass, constructorId, p);
		}

		public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters)
		{
			var cls = Jvm.Deref(instance).Class;
			Call(instance, cls.GlobalHandle, Jvm.MemberId(cls, "<init>", jniCtorSignature, false, false), constructorParameters);
		}

		public static void FinishCreateInstance(IntPtr instance, string signature, params JValue[] constructorParameters)
		{
			fixed (JValue* p = constructorParameters)
				FinishCreateInstance(instance, signature, p);
		}

		// ---- references and strings ----

		public static IntPtr NewGlobalRef(IntPtr jobject) => Jvm.NewRef(Jvm.Deref(jobject));
		/// <summary>
		/// Local and global references are made and deleted alike in this stub, whereas in JNI a
		/// local reference is valid only until the native call that made it returns and a global
		/// one lasts until it is deleted.
		/// </summary>
		public static IntPtr NewLocalRef(IntPtr jobject) => Jvm.NewRef(Jvm.Deref(jobject));
		public static void DeleteGlobalRef(IntPtr jobject) => Jvm.DeleteRef(jobject);
		public static void DeleteLocalRef(IntPtr jobject) => Jvm.DeleteRef(jobject);

		public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : NewLocalRef(Jvm.HandleOf(value));

		public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : Jvm.NewRef(Jvm.ToJava(text));

		public static string GetString(IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return null;
			var s = ((JavaString)Jvm.Deref(value)).Value;
			if (transfer != JniHandleOwnership.DoNotTransfer)
				Jvm.DeleteRef(value);
			return s;
		}
	}
}
