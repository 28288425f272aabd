using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace GartaVio.Views
{
    /// <summary>
    /// A signature pad: each touch from down to up draws one stroke over the image set with
    /// SetImage, if any.
    /// </summary>
    public class CaptureSignatureView : View
    {
        private readonly Paint _paint;
        private readonly List<Path> _strokes = new List<Path>();
        private Path _currentStroke;
        private Bitmap _image;

        public CaptureSignatureView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _paint = new Paint { AntiAlias = true, Color = Color.Black, StrokeWidth = 4 };
            _paint.SetStyle(Paint.Style.Stroke);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _currentStroke = new Path();
                    _currentStroke.MoveTo(e.GetX(), e.GetY());
                    _strokes.Add(_currentStroke);
                    break;
                case MotionEventActions.Move:
                    _currentStroke?.LineTo(e.GetX(), e.GetY());
                    break;
                case MotionEventActions.Up:
                    _currentStroke?.LineTo(e.GetX(), e.GetY());
                    _currentStroke = null;
                    break;
            }
            Invalidate();
            return true;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            DrawSignature(canvas);
        }

        /// <summary>
        /// The image keeps its proportions and is shrunk to fit, centred; the strokes go over it.
        /// </summary>
        private void DrawSignature(Canvas canvas)
        {
            if (_image != null)
            {
                var scale = Math.Min(1f, Math.Min((float)canvas.Width / _image.Width, (float)canvas.Height / _image.Height));
                int width = (int)(_image.Width * scale), height = (int)(_image.Height * scale);
                int left = (canvas.Width - width) / 2, top = (canvas.Height - height) / 2;
                canvas.DrawBitmap(_image, null, new Rect(left, top, left + width, top + height), null);
            }
            foreach (var stroke in _strokes)
            {
                canvas.DrawPath(stroke, _paint);
            }
        }

        /// <summary>
        /// The pad as a base64 PNG on white, the size of the view; an empty string when nothing
        /// was drawn or set, which the screens take as a blank signature.
        /// </summary>
        public string GetImage()
        {
            if (_image == null && _strokes.Count == 0)
            {
                return "";
            }
            using (var bitmap = Bitmap.CreateBitmap(Width, Height, Bitmap.Config.Argb8888))
            using (var stream = new System.IO.MemoryStream())
            {
                var canvas = new Canvas(bitmap);
                canvas.DrawColor(Color.White);
                DrawSignature(canvas);
                bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public void SetImage(Bitmap image)
        {
            _image = image;
            Invalidate();
        }

        public void Clear()
        {
            _strokes.Clear();
            _currentStroke = null;
            _image = null;
            Invalidate();
        }
    }
}
