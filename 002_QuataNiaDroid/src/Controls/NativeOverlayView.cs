/*
 * Draws a dimming overlay from a cached bitmap the size of the view, with a transparent shape cut
 * out of it, and fades the shape area from dimmed to clear over successive frames. Property
 * setters and OnLayout drop the bitmap. The next OnDraw rebuilds it without a hole, the draw after
 * that rebuilds it with the hole, and each later draw lowers _opacityState by one step and
 * requests another frame until it reaches zero. Hole geometry comes from Shape, the Start/End
 * position properties and the screen density.
 */
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Views;
using QuataNia.Controls;
using QuataNia.Droid.Controls;
using Xamarin.Essentials;
using Color = Android.Graphics.Color;
using RectF = Android.Graphics.RectF;

namespace QuataNia.Droid.Controls
{
    public class NativeOverlayView : View
    {
        float overlayOpacity = 0.5f;
        Android.Graphics.Color overlayColor = Color.Gray;
        Bitmap windowFrame;
        bool showOverlay;
        OverlayShape overlayShape;

        /// <summary>
        /// The alpha fraction for the fill drawn inside the hole. It is reset to Opacity on each
        /// rebuild and lowered by _opacityStep per frame.
        /// </summary>
        float _opacityState;

        public double StartYPosition { get; set; } = 0;
        public double EndYPosition { get; set; } = 0;

        public double StartXPosition { get; set; }
        public double EndXPosition { get; set; }

        const float _opacityStep = 0.02f;

        /// <summary>
        /// Stays false until the bitmap has been rebuilt with the shape cut out, and is reset
        /// whenever the bitmap is rebuilt without a hole.
        /// </summary>
        bool isShapeFrameInited;

        public bool ShowOverlay
        {
            get => showOverlay;
            set
            {
                // Only a change away from hidden triggers Redraw. Setting it while already shown,
                // or hiding it, leaves the cached bitmap in place.
                bool redraw = !showOverlay;
                showOverlay = value;
                if (redraw)
                {
                    Redraw();
                }
            }
        }

        public float Opacity
        {
            get => overlayOpacity;
            set
            {
                overlayOpacity = value;
                Redraw();
            }
        }       
        
        public Color OverlayBackgroundColor
        {
            get => overlayColor;
            set
            {
                overlayColor = value;
                Redraw();
            }
        }

        public OverlayShape Shape
        {
            get => overlayShape;
            set
            {
                overlayShape = value;
                Redraw();
            }
        }

        public NativeOverlayView(Context context, bool showOverlay = false) : base(context)
        {
            ShowOverlay = showOverlay;

            // Clears the will-not-draw flag so the framework calls OnDraw.
            SetWillNotDraw(false);
        }

        protected override void OnDraw(Canvas canvas)
        {
            if (ShowOverlay)
            {
                Paint paint;

                // Built from _opacityState before this frame's decrement, so the shape fill uses
                // the previous step's alpha.
                paint = new Paint(PaintFlags.AntiAlias)
                {
                    Color = OverlayBackgroundColor,
                    Alpha = (int)(255 * _opacityState)
                };

                // This is the first draw after a rebuild: restart the fade at Opacity and build
                // the bitmap without a hole. The Invalidate below schedules the next pass.
                if (windowFrame == null)
                {
                    _opacityState = Opacity;
                    isShapeFrameInited = false;

                    CreateWindowFrame();
                }
                else
                {
                    // When the fade has finished, draw the cut-out bitmap once and stop requesting
                    // frames.
                    if (_opacityState == 0)
                    {
                        canvas.DrawBitmap(windowFrame, 0, 0, null);

                        base.OnDraw(canvas);

                        return;
                    }


                    if (!isShapeFrameInited)
                    {
                        isShapeFrameInited = true;
                        CreateWindowFrame(true);
                    }

                    // Paces the fade. With Opacity 0.5 and a 0.02 step, the shape fill takes about
                    // 25 frames of at least 25 ms each to reach zero.
                    Thread.Sleep(25);

                    if (_opacityState > 0)
                    {
                        // Snaps to zero when less than one step remains, so the equality check
                        // above ends the loop on the next frame.
                        if (_opacityState < _opacityStep)
                        {
                            _opacityState = 0;
                        }
                        else
                        {
                            _opacityState -= _opacityStep;
                        }
                    }

                    // Paints the shape on the view canvas beneath the bitmap, so this fading fill
                    // shows through the bitmap's hole.
                    RedrawShape(paint, canvas);

                    Invalidate();
                }

                canvas.DrawBitmap(windowFrame, 0, 0, null);

                Invalidate();
            }

            base.OnDraw(canvas);
        }

        /// <summary>
        /// Acts only while shown. It recycles and clears the cached bitmap and invalidates, which
        /// restarts the build-and-fade sequence on the next draw.
        /// </summary>
        void Redraw()
        {
            if (ShowOverlay)
            {
                windowFrame?.Recycle();
                windowFrame = null;

                Invalidate();
            }
        }

        /// <summary>
        /// Needs nonzero Width and Height, because Bitmap.CreateBitmap rejects empty sizes. Fills
        /// the whole bitmap with the overlay color at alpha 255 * Opacity (0.5 gives 127), then
        /// switches the paint to Clear so the optional shape erases a transparent hole.
        /// </summary>
        void CreateWindowFrame(bool isShapeFrameNeed = false)
        {
            var width = (float)Width;
            var height = (float)Height;

            windowFrame = Bitmap.CreateBitmap((int)width, (int)height, Bitmap.Config.Argb8888);

            var windowCanvas = new Canvas(windowFrame);

            var backgroundPaint = new Paint(PaintFlags.AntiAlias)
            {
                Color = OverlayBackgroundColor,
                Alpha = (int)(255 * Opacity)
            };

            var windowRect = new RectF(0, 0, width, height);

            windowCanvas.DrawRect(windowRect, backgroundPaint);

            backgroundPaint.SetXfermode(
                new PorterDuffXfermode(PorterDuff.Mode.Clear));

            if (isShapeFrameNeed)
            {
                RedrawShape(backgroundPaint, windowCanvas);
            }
        }

        /// <summary>
        /// Draws the region for the current Shape with the given paint, scaled by the density
        /// factors below. A Shape value with no case draws nothing.
        /// </summary>
        void RedrawShape(Paint paint, Canvas canvas)
        {
            var width = (float)Width;
            var height = (float)Height;
            var deviceDisplay = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo;

            var density = deviceDisplay.Density;

            var multiFactor = GetMultiFactor(density);

            switch (Shape)
            {
                case OverlayShape.Hub:
                    // At density 3 the factor is 1.5, so the radius is 78. For width 1080, the
                    // center sits at x = 1080 - 675 = 405, with its bottom 2 px above the lower
                    // edge.
                    var radius = 52f * multiFactor;

                    canvas.DrawCircle(width - ((width / 1000f) * 625),
                                    height - (radius + 2),
                                    radius,
                                    paint);
                    break;
                case OverlayShape.Logo:
                    var smallRadius = 45f * multiFactor;

                    canvas.DrawCircle(width - ((width / 1000f) * 90),
                                    height - ((height / 1000f) * 953),
                                    smallRadius,
                                    paint);
                    break;
                case OverlayShape.Racesetup:
                    var divideFactor = GetDivisionFactor(density);

                    Android.Graphics.Path path = new Android.Graphics.Path();


                    // Positions are divided by the density divisor and then padded. At density 3,
                    // StartYPosition 400 gives 400 / 1.33 - 225 ≈ 75.8.
                    var startYPosition = (float)StartYPosition / divideFactor - 150 * multiFactor;
                    var endYPosition = (float)EndYPosition / divideFactor + 155 * multiFactor;

                    RectF rect = new RectF(30 / divideFactor, startYPosition, width - (30 / divideFactor), endYPosition);
                    path.AddRoundRect(rect, 20, 20, Android.Graphics.Path.Direction.Cw);

                    canvas.DrawPath(path, paint);
                    break;
                case OverlayShape.FrameUI:
                    var deviceDevide = GetDivisionFactor(density);

                    Android.Graphics.Path f_path = new Android.Graphics.Path();


                    // In this case positions are multiplied by density. A negative StartXPosition
                    // selects the full-width rectangle inset by 30 / divisor instead of the given
                    // X range.
                    var f_startYPosition = (float)(StartYPosition * density);
                    var f_endYPosition = (float)(EndYPosition * density);
                    var f_startXPosition = (float)(StartXPosition * density);
                    var f_endXPosition = (float)(EndXPosition * density);

                    RectF fRect;

                    if (StartXPosition < 0)
                    {
                        fRect = new RectF(30 / deviceDevide, f_startYPosition, width - (30 / deviceDevide), f_endYPosition);
                    }
                    else
                    {
                        fRect = new RectF(f_startXPosition, f_startYPosition, f_endXPosition, f_endYPosition);
                    }
                    f_path.AddRoundRect(fRect, 20, 20, Android.Graphics.Path.Direction.Cw);

                    canvas.DrawPath(f_path, paint);
                    break;
            }
        }

        /// <summary>
        /// Drops the bitmap after every layout, because its size was taken from the earlier Width
        /// and Height. The next draw rebuilds it.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            windowFrame?.Recycle();
            windowFrame = null;
        }

        /// <summary>
        /// Returns 1.33 at density exactly 3, 2 below 3, and 1 above 3.
        /// </summary>
        private float GetDivisionFactor(double density)
        {
            float result = 1.0f;
            if (density == 3)
            {
                result = 1.33f;
            }
            else if (density < 3)
            {
                result = 2;
            }
            return result;
        }

        /// <summary>
        /// Returns 1.5 at density exactly 3, 2 above 3, and 1 below 3.
        /// </summary>
        private float GetMultiFactor(double density)
        {
            float result = 1.0f;
            if (density == 3)
            {
                result = 1.5f;
            }
            else if (density > 3)
            {
                result = 2f;
            }
            return result;
        }
    }
}
