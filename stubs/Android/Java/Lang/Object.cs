// Stands in for Java.Lang.Object of Mono.Android (the managed side; the JNI side is in Object.Jni.cs): the base of
// every Java-backed object, and the box a .NET value gets when an adapter hands it out as an item.
namespace Java.Lang
{
	public partial class Object
	{
		public Object() { }

		internal static Object FromValue(object value) => value as Object ?? (value == null ? null : new Boxed(value));

		sealed class Boxed : Object
		{
			public Boxed(object v) { Instance = v; }
			public object Instance { get; }
			public override string ToString() => Instance.ToString();
		}
	}
}
