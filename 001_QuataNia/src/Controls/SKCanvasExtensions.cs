using SkiaSharp;

namespace QuataNia.Controls
{
    public static class SKCanvasExtensions
    {
        /// <summary>
        /// Draws a square whose top left corner is (x, y).
        /// </summary>
        public static void DrawSquare(this SKCanvas canvas, float x, float y, float size, SKPaint paint)
        {
            canvas.DrawRect(SKRect.Create(x, y, size, size), paint);
        }
    }
}
