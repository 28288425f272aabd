// Stands in for the Java VM that Mono.Android's JNI layer talks to: a table of handles (local and global references)
// to Java objects, which here are C# objects: the Java library stand-ins (classes marked [JavaClass], e.g. the Java
// week view in WeekViewJava/), Java strings, lists and classes, and the Java peers of managed objects. A Java call on a
// peer whose managed type overrides or implements a [Register]ed member goes to that member's connector delegate,
// called with (jnienv, native_this, args...), as the Xamarin runtime does; any other call runs the stand-in's method.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Android.Runtime
{
	/// <summary>Marks a C# class as the stand-in of a Java class (its members are marked [JavaMember]).</summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	internal sealed class JavaClassAttribute : Attribute
	{
		public JavaClassAttribute(string name) { Name = name; }
		public string Name { get; }
		public string Extends { get; set; }
		public string[] Implements { get; set; }
	}

	/// <summary>Marks a Java method (constructors are "&lt;init&gt;") or field of a Java stand-in class.</summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Field, AllowMultiple = true)]
	internal sealed class JavaMemberAttribute : Attribute
	{
		public JavaMemberAttribute(string name, string signature) { Name = name; Signature = signature; }
		public string Name { get; }
		public string Signature { get; }
	}

	/// <summary>A Java object. Stand-ins of Java classes derive from it; a managed object's own peer is a bare one.</summary>
	[JavaClass("java/lang/Object", Extends = null)]
	public class JavaObject
	{
		internal JniClass Class;
		internal Java.Lang.Object Peer;

		[JavaMember("<init>", "()V")]
		void InitObject() { }
	}

	[JavaClass("java/lang/String")]
	internal sealed class JavaString : JavaObject
	{
		public JavaString() { }
		public JavaString(string value) { Value = value; }
		public string Value;
	}

	[JavaClass("java/util/ArrayList", Implements = new[] { "java/util/List" })]
	internal sealed class JavaArrayList : JavaObject
	{
		public readonly List<JavaObject> Items = new List<JavaObject>();
	}

	/// <summary>A Java class: a stand-in's (JavaType), a managed type's own (ManagedType, its "callable wrapper"), or
	/// one known only from a binding's [Register].</summary>
	[JavaClass("java/lang/Class")]
	internal sealed class JniClass : JavaObject
	{
		public string Name;
		public bool IsInterface;
		public JniClass Super;
		public List<JniClass> Interfaces = new List<JniClass>();
		public Type JavaType;
		public Type ManagedType;
		public IntPtr GlobalHandle;

		public bool IsAssignableTo(JniClass other)
		{
			if (other == this || other.Name == "java/lang/Object")
				return true;
			if (Super != null && Super.IsAssignableTo(other))
				return true;
			foreach (var i in Interfaces)
				if (i.IsAssignableTo(other))
					return true;
			return false;
		}

		public override string ToString() => Name;
	}

	internal sealed class JniMember
	{
		public JniClass Class;
		public string Name;
		public string Signature;
		public bool IsField;
		public bool IsStatic;
	}

	internal static class Jvm
	{
		static readonly object gate = new object();
		static readonly Dictionary<IntPtr, JavaObject> refs = new Dictionary<IntPtr, JavaObject>();
		static readonly List<JniMember> members = new List<JniMember>();
		static readonly Dictionary<(JniClass, string, string, bool), IntPtr> memberIds = new Dictionary<(JniClass, string, string, bool), IntPtr>();
		static readonly Dictionary<string, JniClass> classes = new Dictionary<string, JniClass>();
		static readonly Dictionary<Type, JniClass> classByType = new Dictionary<Type, JniClass>();
		static readonly Dictionary<Type, Dictionary<(string, string), MemberInfo>> javaMembers = new Dictionary<Type, Dictionary<(string, string), MemberInfo>>();
		static readonly Dictionary<Type, Dictionary<(string, string), (string connector, Type declaring)>> connectors = new Dictionary<Type, Dictionary<(string, string), (string, Type)>>();
		static readonly Dictionary<(Type, string), Delegate> connectorDelegates = new Dictionary<(Type, string), Delegate>();
		static readonly Dictionary<string, List<Type>> registered = new Dictionary<string, List<Type>>();
		static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
		static Dictionary<string, Type> javaTypes;
		static long nextRef = 0x1000;

		/// <summary>The JNIEnv* handed to connectors as their first argument.</summary>
		internal static readonly IntPtr Env = (IntPtr)0x4a4e49;

		// ---- references ----

		internal static IntPtr NewRef(JavaObject obj)
		{
			if (obj == null)
				return IntPtr.Zero;
			lock (gate) {
				nextRef += 8;
				var h = (IntPtr)nextRef;
				refs[h] = obj;
				return h;
			}
		}

		internal static JavaObject Deref(IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (gate) {
				if (refs.TryGetValue(handle, out var obj))
					return obj;
			}
			throw new InvalidOperationException($"JNI ERROR: use of deleted or invalid reference 0x{(long)handle:x}");
		}

		internal static void DeleteRef(IntPtr handle)
		{
			lock (gate)
				refs.Remove(handle);
		}

		/// <summary>The handle of a managed object; one with no Java peer yet becomes its own peer's managed side.</summary>
		internal static IntPtr HandleOf(IJavaObject value)
		{
			if (value == null)
				return IntPtr.Zero;
			if (value.Handle == IntPtr.Zero && value is Java.Lang.Object o)
				Adopt(o);
			return value.Handle;
		}

		/// <summary>Gives a managed object made on the managed side (a Calendar, a RectF, a fragment that listens)
		/// its Java peer: an object of the managed type's own Java class.</summary>
		internal static JavaObject Adopt(Java.Lang.Object o)
		{
			if (o.Handle != IntPtr.Zero)
				return Deref(o.Handle);
			var obj = Allocate(ClassFor(o.GetType()));
			o.SetPeerHandle(NewRef(obj), JniHandleOwnership.TransferLocalRef);
			return obj;
		}

		internal static JavaObject Allocate(JniClass cls)
		{
			JavaObject obj = null;
			for (var c = cls; c != null && obj == null; c = c.Super)
				if (c.JavaType != null && !c.JavaType.IsAbstract && !c.IsInterface)
					obj = (JavaObject)Activator.CreateInstance(c.JavaType, true);
			obj.Class = cls;
			return obj;
		}

		/// <summary>The Java value of a managed one, as Java code holds it.</summary>
		internal static JavaObject ToJava(object value)
		{
			switch (value) {
			case null: return null;
			case JavaObject j: return j;
			case string s: return new JavaString(s) { Class = ClassByName("java/lang/String") };
			case IJavaObject o: return Deref(HandleOf(o));
			default: throw new ArgumentException($"{value.GetType()} is not a Java object");
			}
		}

		/// <summary>The managed object for a Java one: its peer, or a new wrapper of type <paramref name="want"/>.</summary>
		internal static object ToManaged(JavaObject obj, Type want)
		{
			if (obj == null)
				return null;
			if (want == typeof(string))
				return ((JavaString)obj).Value;
			return GetObject(NewRef(obj), JniHandleOwnership.TransferLocalRef, want);
		}

		internal static IJavaObject GetObject(IntPtr handle, JniHandleOwnership transfer, Type want)
		{
			if (handle == IntPtr.Zero)
				return null;
			var obj = Deref(handle);
			IJavaObject result;
			if (obj.Peer != null && want.IsInstanceOfType(obj.Peer))
				result = obj.Peer;
			else {
				var type = WrapperType(obj.Class, want);
				result = (IJavaObject)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
					new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
			}
			if (transfer != JniHandleOwnership.DoNotTransfer)
				DeleteRef(handle);
			return result;
		}

		/// <summary>The binding type that wraps an object of a Java class when it is wanted as <paramref name="want"/>:
		/// the nearest bound class, or the invoker that the wanted interface names in its [Register].</summary>
		static Type WrapperType(JniClass cls, Type want)
		{
			for (var c = cls; c != null; c = c.Super) {
				var bound = BoundClass(c.Name);
				if (bound != null && !bound.IsGenericTypeDefinition && want.IsAssignableFrom(bound))
					return bound;
			}
			if (want.IsInterface) {
				var reg = want.GetCustomAttribute<RegisterAttribute>(false);
				var invoker = reg?.Connector == null ? null : FindType(reg.Connector, want.Assembly);
				if (invoker != null)
					return invoker;
			} else if (!want.IsAbstract)
				return want;
			throw new InvalidCastException($"Unable to convert instance of type '{cls.Name.Replace('/', '.')}' to type '{want}'.");
		}

		// ---- classes ----

		internal static JniClass ClassByName(string name)
		{
			lock (gate) {
				if (classes.TryGetValue(name, out var cls))
					return cls;
				if (JavaTypes.TryGetValue(name, out var javaType)) {
					var attr = javaType.GetCustomAttribute<JavaClassAttribute>(false);
					cls = Define(name, javaType.IsInterface);
					cls.JavaType = javaType;
					if (name != "java/lang/Object")
						cls.Super = ClassByName(attr.Extends ?? "java/lang/Object");
					foreach (var i in attr.Implements ?? Array.Empty<string>())
						cls.Interfaces.Add(ClassByName(i));
					return cls;
				}
				var types = Registered(name);
				var type = types.FirstOrDefault(t => t.IsInterface) ?? types.FirstOrDefault();
				if (type != null)
					return ClassFor(type);
				// A Java class of the platform (java.util.List, android.view.View, ...) that only appears as a
				// super class or interface of the stand-ins.
				if (name.StartsWith("java/", StringComparison.Ordinal) || name.StartsWith("android/", StringComparison.Ordinal)) {
					cls = Define(name, name == "java/util/List");
					cls.Super = name == "java/util/List" ? null : ClassByName("java/lang/Object");
					return cls;
				}
			}
			throw new InvalidOperationException($"java.lang.NoClassDefFoundError: {name}");
		}

		static JniClass Define(string name, bool isInterface)
		{
			var cls = new JniClass { Name = name, IsInterface = isInterface };
			classes[name] = cls;
			cls.Class = cls.Name == "java/lang/Class" ? cls : ClassByName("java/lang/Class");
			cls.GlobalHandle = NewRef(cls);
			return cls;
		}

		/// <summary>The Java class of a managed type: a bound type's Java class, or the type's own class (its callable
		/// wrapper) that extends the Java class of its base type and implements its bound interfaces.</summary>
		internal static JniClass ClassFor(Type type)
		{
			lock (gate) {
				if (classByType.TryGetValue(type, out var cls))
					return cls;
				if (type == typeof(Java.Lang.Object) || type == typeof(object))
					return ClassByName("java/lang/Object");
				var reg = type.GetCustomAttribute<RegisterAttribute>(false);
				if (reg != null && (reg.DoNotGenerateAcw || type.IsInterface)) {
					if (!type.IsInterface) {
						var iface = Registered(reg.Name).FirstOrDefault(t => t.IsInterface);
						if (iface != null)
							return classByType[type] = ClassFor(iface);	// an interface's invoker
					}
					if (!classes.TryGetValue(reg.Name, out cls)) {
						if (JavaTypes.ContainsKey(reg.Name))
							cls = ClassByName(reg.Name);
						else {
							cls = Define(reg.Name, type.IsInterface);
							if (!type.IsInterface)
								cls.Super = ClassFor(type.BaseType);
							foreach (var i in BoundInterfaces(type))
								cls.Interfaces.Add(ClassFor(i));
						}
					}
					return classByType[type] = cls;
				}
				var name = reg?.Name ?? DerivedName(type);
				if (!classes.TryGetValue(name, out cls)) {
					cls = Define(name, false);
					cls.ManagedType = type;
					cls.Super = ClassFor(type.BaseType);
					foreach (var i in BoundInterfaces(type))
						cls.Interfaces.Add(ClassFor(i));
				}
				return classByType[type] = cls;
			}
		}

		static Dictionary<string, Type> JavaTypes => javaTypes ??= typeof(Jvm).Assembly.GetTypes()
			.Select(t => (t, a: t.GetCustomAttribute<JavaClassAttribute>(false))).Where(x => x.a != null)
			.ToDictionary(x => x.a.Name, x => x.t);

		static IEnumerable<Type> BoundInterfaces(Type type) =>
			type.GetInterfaces().Where(i => typeof(IJavaObject).IsAssignableFrom(i) && i.GetCustomAttribute<RegisterAttribute>(false) != null);

		static string DerivedName(Type type)
		{
			var name = type.Name;
			int tick = name.IndexOf('`');
			if (tick >= 0)
				name = name.Substring(0, tick);
			if (type.IsNested)
				return DerivedName(type.DeclaringType) + "$" + name;
			return string.IsNullOrEmpty(type.Namespace) ? name : type.Namespace.ToLowerInvariant().Replace('.', '/') + "/" + name;
		}

		/// <summary>The managed types whose [Register] names this Java class, from every loaded assembly.</summary>
		static List<Type> Registered(string name)
		{
			lock (gate) {
				if (!registered.ContainsKey(name))
					foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()) {
						if (!scanned.Add(asm) || asm.IsDynamic)
							continue;
						Type[] types;
						try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
						foreach (var t in types) {
							if (!typeof(IJavaObject).IsAssignableFrom(t))
								continue;
							var reg = t.GetCustomAttribute<RegisterAttribute>(false);
							if (reg == null)
								continue;
							if (!registered.TryGetValue(reg.Name, out var list))
								registered[reg.Name] = list = new List<Type>();
							list.Add(t);
						}
					}
				return registered.TryGetValue(name, out var found) ? found : new List<Type>();
			}
		}

		/// <summary>The bound (wrapper) class of a Java class name; none when the name is an interface's.</summary>
		static Type BoundClass(string name)
		{
			var types = Registered(name);
			if (types.Any(t => t.IsInterface))
				return null;
			return types.FirstOrDefault(t => t.GetCustomAttribute<RegisterAttribute>(false).DoNotGenerateAcw);
		}

		static Type FindType(string typeName, Assembly first)
		{
			typeName = typeName.Trim().Replace('/', '+');
			var t = first.GetType(typeName);
			if (t != null)
				return t;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
				if ((t = asm.GetType(typeName)) != null)
					return t;
			return null;
		}

		// ---- members ----

		internal static IntPtr MemberId(JniClass cls, string name, string signature, bool isField, bool isStatic)
		{
			lock (gate) {
				if (memberIds.TryGetValue((cls, name, signature, isField), out var id))
					return id;
				members.Add(new JniMember { Class = cls, Name = name, Signature = signature, IsField = isField, IsStatic = isStatic });
				id = (IntPtr)members.Count;
				memberIds[(cls, name, signature, isField)] = id;
				return id;
			}
		}

		internal static JniMember Member(IntPtr id)
		{
			lock (gate) {
				int i = (int)id - 1;
				if (i < 0 || i >= members.Count)
					throw new InvalidOperationException($"JNI ERROR: invalid method or field ID 0x{(long)id:x}");
				return members[i];
			}
		}

		static Dictionary<(string, string), MemberInfo> JavaMembers(Type type)
		{
			lock (gate) {
				if (javaMembers.TryGetValue(type, out var map))
					return map;
				map = new Dictionary<(string, string), MemberInfo>();
				for (var t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (var m in t.GetMembers(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						foreach (var a in m.GetCustomAttributes<JavaMemberAttribute>(false))
							map.TryAdd((a.Name, a.Signature), m);
				return javaMembers[type] = map;
			}
		}

		/// <summary>The connectors of a managed type's own Java class: the [Register]ed members it overrides and those
		/// of the bound interfaces it implements.</summary>
		static Dictionary<(string, string), (string, Type)> Connectors(Type type)
		{
			lock (gate) {
				if (connectors.TryGetValue(type, out var map))
					return map;
				map = new Dictionary<(string, string), (string, Type)>();
				for (var t = type; t != null && t != typeof(Java.Lang.Object); t = t.BaseType) {
					var reg = t.GetCustomAttribute<RegisterAttribute>(false);
					if (reg != null && reg.DoNotGenerateAcw)
						break;
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var b = m.GetBaseDefinition();
						if (b == m)
							continue;
						var r = b.GetCustomAttribute<RegisterAttribute>(false);
						if (r?.Signature != null && !string.IsNullOrEmpty(r.Connector))
							map.TryAdd((r.Name, r.Signature), (r.Connector, b.DeclaringType));
					}
				}
				foreach (var i in BoundInterfaces(type))
					foreach (var m in i.GetMethods()) {
						var r = m.GetCustomAttribute<RegisterAttribute>(false);
						if (r?.Signature != null && !string.IsNullOrEmpty(r.Connector))
							map.TryAdd((r.Name, r.Signature), (r.Connector, i));
					}
				return connectors[type] = map;
			}
		}

		static Delegate ConnectorDelegate(string connector, Type declaring)
		{
			var name = connector;
			var owner = declaring;
			int colon = connector.IndexOf(':');
			if (colon >= 0) {
				name = connector.Substring(0, colon);
				var typeName = connector.Substring(colon + 1);
				int comma = typeName.IndexOf(',');
				owner = FindType(comma >= 0 ? typeName.Substring(0, comma) : typeName, declaring.Assembly)
					?? throw new InvalidOperationException($"connector type of '{connector}' not found");
			}
			lock (gate) {
				if (connectorDelegates.TryGetValue((owner, name), out var d))
					return d;
			}
			var getter = owner.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
				?? throw new InvalidOperationException($"connector {owner}.{name} not found");
			var dlg = (Delegate)getter.Invoke(null, null);
			lock (gate)
				connectorDelegates[(owner, name)] = dlg;
			return dlg;
		}

		// ---- calls ----

		internal static List<string> ParameterTypes(string signature)
		{
			var list = new List<string>();
			int i = 1;
			while (signature[i] != ')') {
				int start = i;
				while (signature[i] == '[')
					i++;
				if (signature[i] == 'L')
					i = signature.IndexOf(';', i);
				i++;
				list.Add(signature.Substring(start, i - start));
			}
			return list;
		}

		internal static char ReturnKind(string signature) => signature[signature.IndexOf(')') + 1];

		/// <summary>A Java call by Java code: virtual unless <paramref name="nonvirtualClass"/> is given. Object arguments
		/// and results are Java objects (strings may also be given as .NET strings).</summary>
		internal static object Invoke(JavaObject target, JniClass nonvirtualClass, string name, string signature, object[] args)
		{
			if (target == null)
				throw new NullReferenceException($"java.lang.NullPointerException: {name}{signature} on a null object");
			var cls = nonvirtualClass ?? target.Class;
			for (var c = cls; c != null; c = c.Super) {
				if (c.ManagedType != null && target.Peer != null && Connectors(c.ManagedType).TryGetValue((name, signature), out var conn))
					return CallConnector(ConnectorDelegate(conn.Item1, conn.Item2), target, signature, args);
				if (c.JavaType != null && c.JavaType.IsInstanceOfType(target) && JavaMembers(c.JavaType).TryGetValue((name, signature), out var m) && m is MethodInfo mi)
					return CallJava(mi, target, args);
			}
			throw new InvalidOperationException($"java.lang.AbstractMethodError: {cls.Name}.{name}{signature} has no implementation here");
		}

		/// <summary>A virtual Java call made by the Java stand-ins.</summary>
		internal static object Call(JavaObject target, string name, string signature, params object[] args) =>
			Invoke(target, null, name, signature, args);

		static object CallJava(MethodInfo method, JavaObject target, object[] args)
		{
			var ps = method.GetParameters();
			var call = new object[ps.Length];
			for (int k = 0; k < ps.Length; k++)
				call[k] = FromJavaValue(args[k], ps[k].ParameterType);
			object result;
			try {
				result = method.Invoke(method.IsStatic ? null : target, call);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			return result is string s ? ToJava(s) : result;
		}

		static object FromJavaValue(object value, Type type)
		{
			if (type == typeof(string))
				return value is JavaString js ? js.Value : value as string;
			if (type.IsPrimitive)
				return Convert.ChangeType(value, type);
			if (value is string s)
				return ToJava(s);
			if (value != null && !type.IsInstanceOfType(value))
				throw new InvalidCastException($"java.lang.ClassCastException: {((JavaObject)value).Class.Name} cannot be cast to {type.Name}");
			return value;
		}

		static object CallConnector(Delegate connector, JavaObject target, string signature, object[] args)
		{
			var kinds = ParameterTypes(signature);
			var ps = connector.Method.GetParameters();
			var call = new object[kinds.Count + 2];
			var locals = new List<IntPtr>();
			call[0] = Env;
			call[1] = NewRef(target);
			locals.Add((IntPtr)call[1]);
			for (int k = 0; k < kinds.Count; k++) {
				if (kinds[k][0] == 'L' || kinds[k][0] == '[') {
					var h = NewRef(ToJava(args[k]));
					locals.Add(h);
					call[k + 2] = h;
				} else
					call[k + 2] = Convert.ChangeType(args[k], ps[k + 2].ParameterType);
			}
			object result;
			try {
				result = connector.DynamicInvoke(call);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			} finally {
				foreach (var h in locals)
					DeleteRef(h);
			}
			var rk = ReturnKind(signature);
			if (rk == 'L' || rk == '[') {
				var h = (IntPtr)result;
				var obj = Deref(h);
				DeleteRef(h);
				return obj;
			}
			return result;
		}

		internal static FieldInfo JavaField(JniMember field, JavaObject target)
		{
			var type = target?.GetType() ?? field.Class.JavaType;
			if (type != null && JavaMembers(type).TryGetValue((field.Name, field.Signature), out var m) && m is FieldInfo fi)
				return fi;
			throw new InvalidOperationException($"java.lang.NoSuchFieldError: {field.Class.Name}.{field.Name} {field.Signature}");
		}

		internal static object GetField(JniMember field, JavaObject target)
		{
			var fi = JavaField(field, field.IsStatic ? null : target);
			var value = fi.GetValue(fi.IsStatic ? null : target);
			return value is string s ? ToJava(s) : value;
		}

		internal static void SetField(JniMember field, JavaObject target, object value)
		{
			var fi = JavaField(field, field.IsStatic ? null : target);
			fi.SetValue(fi.IsStatic ? null : target, FromJavaValue(value, fi.FieldType));
		}

		/// <summary>The managed peer of a Java object made on the managed side (a Calendar, a RectF).</summary>
		internal static T PeerOf<T>(JavaObject obj) where T : class => obj == null ? null : (T)ToManaged(obj, typeof(T));
	}
}
