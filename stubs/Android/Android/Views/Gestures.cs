// Stands in for Android.Views.ScaleGestureDetector (with IOnScaleGestureListener), DragEvent and
// View.IOnDragListener of Mono.Android: the types the week-view binding passes through JNI.
using System;
using Android.Runtime;

namespace Android.Views
{
	public class ScaleGestureDetector : Java.Lang.Object
	{
		protected ScaleGestureDetector(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public interface IOnScaleGestureListener : IJavaObject
		{
			bool OnScale(ScaleGestureDetector detector);
			bool OnScaleBegin(ScaleGestureDetector detector);
			void OnScaleEnd(ScaleGestureDetector detector);
		}
	}

	public class DragEvent : Java.Lang.Object
	{
		protected DragEvent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	public partial class View
	{
		public interface IOnDragListener : IJavaObject
		{
			bool OnDrag(View v, DragEvent e);
		}
	}
}
