using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

using Java.Lang;
using Android.Views.Animations;
using Android.Graphics.Drawables;
using Java.Util;
