// Stands in for Android.Runtime.JniHandleOwnership of Mono.Android: what a wrapper does with the reference it is given.
namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}
}
