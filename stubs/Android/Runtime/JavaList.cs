// Stands in for Android.Runtime.JavaList<T> of Mono.Android: a managed IList<T> over a Java java.util.List, and the
// conversion of a managed list into a new Java list.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
	public class JavaList<T> : Java.Lang.Object, IList<T>
	{
		public JavaList(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

		List<JavaObject> Items => ((JavaArrayList)Jvm.Deref(Handle)).Items;

		public static JavaList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			if (Jvm.Deref(handle).Peer is JavaList<T> list) {
				if (transfer != JniHandleOwnership.DoNotTransfer)
					Jvm.DeleteRef(handle);
				return list;
			}
			return new JavaList<T>(handle, transfer);
		}

		public static IntPtr ToLocalJniHandle(IList<T> items)
		{
			if (items == null)
				return IntPtr.Zero;
			if (items is JavaList<T> javaList)
				return JNIEnv.NewLocalRef(javaList.Handle);
			var list = (JavaArrayList)Jvm.Allocate(Jvm.ClassByName("java/util/ArrayList"));
			foreach (var item in items)
				list.Items.Add(Jvm.ToJava(item));
			return Jvm.NewRef(list);
		}

		public T this[int index] {
			get => (T)Jvm.ToManaged(Items[index], typeof(T));
			set => Items[index] = Jvm.ToJava(value);
		}

		public int Count => Items.Count;
		public bool IsReadOnly => false;
		public void Add(T item) => Items.Add(Jvm.ToJava(item));
		public void Clear() => Items.Clear();
		public bool Contains(T item) => IndexOf(item) >= 0;
		/// <summary>
		/// IndexOf, Contains and Remove compare Java objects by reference here, and each string is
		/// turned into a new Java string, so a string item is never found, unlike java.util.List,
		/// which compares with equals().
		/// </summary>
		public int IndexOf(T item) => Items.IndexOf(Jvm.ToJava(item));
		public void Insert(int index, T item) => Items.Insert(index, Jvm.ToJava(item));
		public bool Remove(T item) => Items.Remove(Jvm.ToJava(item));
		public void RemoveAt(int index) => Items.RemoveAt(index);

		public void CopyTo(T[] array, int arrayIndex)
		{
			for (int i = 0; i < Count; i++)
				array[arrayIndex + i] = this[i];
		}

		public IEnumerator<T> GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
				yield return this[i];
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
