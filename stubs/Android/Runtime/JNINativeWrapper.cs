// Stands in for Android.Runtime.JNINativeWrapper of Mono.Android: the delegate a connector hands to Java is the one
// Java calls (the table of handles calls it directly, so no native thunk is needed).
using System;

namespace Android.Runtime
{
	public static class JNINativeWrapper
	{
		public static Delegate CreateDelegate(Delegate dlg)
		{
			return dlg;
		}
	}
}
