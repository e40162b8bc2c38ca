// Stand-in for the SkiaSharp.Extended package (1.x geometry helpers): pie/ring sector paths and
// squares, computed here.
using System;

namespace SkiaSharp.Extended
{
    public static class SKGeometry
    {
        // start and end are fractions of a full turn (0..1) counted from 3 o'clock, growing in
        // the given direction. margin is the gap left between neighbouring sectors, measured along
        // each rim; explodeDistance moves the sector out from the centre along its middle.
        public static SKPath CreateSectorPath(float start, float end, float outerRadius, float innerRadius = 0, float margin = 0, float explodeDistance = 0, SKPathDirection direction = SKPathDirection.Clockwise)
        {
            var path = new SKPath();
            var sign = direction == SKPathDirection.Clockwise ? 1 : -1;
            if (Math.Abs(end - start) >= 1)
            {
                path.AddCircle(0, 0, outerRadius);
                if (innerRadius > 0)
                    path.AddCircle(0, 0, innerRadius, SKPathDirection.CounterClockwise);
                return path;
            }

            var from = start * 2 * Math.PI;
            var to = end * 2 * Math.PI;
            var middle = sign * (from + to) / 2;
            var dx = (float)(Math.Cos(middle) * explodeDistance);
            var dy = (float)(Math.Sin(middle) * explodeDistance);

            var outer = Arc(from, to, outerRadius, margin);
            if (outer.sweep <= 0)
                return path;
            var oval = new SKRect(dx - outerRadius, dy - outerRadius, dx + outerRadius, dy + outerRadius);
            path.ArcTo(oval, sign * outer.begin, sign * outer.sweep, true);

            var inner = Arc(from, to, innerRadius, margin);
            if (innerRadius > 0 && inner.sweep > 0)
            {
                var innerOval = new SKRect(dx - innerRadius, dy - innerRadius, dx + innerRadius, dy + innerRadius);
                path.ArcTo(innerOval, sign * (inner.begin + inner.sweep), -sign * inner.sweep, false);
            }
            else
            {
                path.LineTo(dx, dy);
            }
            path.Close();
            return path;
        }

        // The arc of a sector on one radius, in degrees, with half the margin taken off each end.
        static (float begin, float sweep) Arc(double from, double to, float radius, float margin)
        {
            var inset = radius > 0 ? margin / 2 / radius : 0;
            var begin = from + inset;
            return ((float)(begin * 180 / Math.PI), (float)((to - inset - begin) * 180 / Math.PI));
        }
    }

    public static class SKGeometryExtensions
    {
        // A square of the given side centred on (cx, cy).
        public static void DrawSquare(this SKCanvas canvas, float cx, float cy, float side, SKPaint paint) =>
            canvas.DrawRect(SKRect.Create(cx - side / 2, cy - side / 2, side, side), paint);
    }
}
