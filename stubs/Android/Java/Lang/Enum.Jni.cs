// Stands in for Java.Lang.Enum of Mono.Android (its JNI constructor): the base of bound Java enums, each constant a
// Java object reached by its handle.
using System;
using Android.Runtime;

namespace Java.Lang
{
	public abstract partial class Enum : Object
	{
		protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}
}
