// Stands in for the JNI side of Java.Lang.Object of Mono.Android (the managed side is in Object.cs): the handle of the
// Java peer, the wrapping of a Java object by its managed peer (GetObject), and ThresholdClass/ThresholdType, which
// tell a bound member whether to call Java virtually or non-virtually.
using System;
using Android.Runtime;

namespace Java.Lang
{
	public partial class Object : IJavaObject
	{
		IntPtr handle;

		public Object(IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle != IntPtr.Zero)
				SetHandle(handle, transfer);
		}

		/// <summary>A global reference to the Java peer; zero until the peer exists.</summary>
		public IntPtr Handle => handle;

		protected virtual IntPtr ThresholdClass => JNIEnv.FindClass("java/lang/Object");
		protected virtual Type ThresholdType => typeof(Object);

		/// <summary>Takes a global reference to the Java object, releases the given one as <paramref name="transfer"/>
		/// says, and becomes that object's managed peer unless it already has one.</summary>
		protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero) {
				handle = IntPtr.Zero;
				return;
			}
			var obj = Jvm.Deref(value);
			handle = JNIEnv.NewGlobalRef(value);
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JNIEnv.DeleteLocalRef(value);
			if (obj.Peer == null)
				obj.Peer = this;
		}

		internal void SetPeerHandle(IntPtr value, JniHandleOwnership transfer) => SetHandle(value, transfer);

		public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
			(T)Jvm.GetObject(handle, transfer, typeof(T));

		public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
			(T)Jvm.GetObject(handle, transfer, typeof(T));

		public void Dispose()
		{
			Dispose(true);
			if (handle != IntPtr.Zero) {
				var obj = Jvm.Deref(handle);
				if (obj.Peer == this)
					obj.Peer = null;
				JNIEnv.DeleteGlobalRef(handle);
				handle = IntPtr.Zero;
			}
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) { }
	}
}
