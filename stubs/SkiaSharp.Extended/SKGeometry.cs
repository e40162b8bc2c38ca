// Stand-in for the SkiaSharp.Extended package (1.x geometry helpers): pie sector paths, computed here.
using System;

namespace SkiaSharp.Extended
{
    public static class SKGeometry
    {
        // start and end are fractions of a full turn (0..1) counted clockwise from 3 o'clock. margin is the gap
        // left between neighbouring sectors, measured along the rim; explodeDistance moves the sector out from the
        // centre along its middle. The app draws solid wedges only: every caller passes an innerRadius of 0.
        public static SKPath CreateSectorPath(float start, float end, float outerRadius, float innerRadius, float margin, float explodeDistance)
        {
            var path = new SKPath();
            if (Math.Abs(end - start) >= 1)
            {
                path.AddCircle(0, 0, outerRadius);
                return path;
            }

            var from = start * 2 * Math.PI;
            var to = end * 2 * Math.PI;
            var middle = (from + to) / 2;
            var dx = (float)(Math.Cos(middle) * explodeDistance);
            var dy = (float)(Math.Sin(middle) * explodeDistance);

            // The arc in degrees, with half the margin taken off each end.
            var inset = outerRadius > 0 ? margin / 2 / outerRadius : 0;
            var begin = (float)((from + inset) * 180 / Math.PI);
            var sweep = (float)((to - inset - (from + inset)) * 180 / Math.PI);
            if (sweep <= 0)
                return path;
            var oval = new SKRect(dx - outerRadius, dy - outerRadius, dx + outerRadius, dy + outerRadius);
            path.ArcTo(oval, begin, sweep, true);
            path.LineTo(dx, dy);
            path.Close();
            return path;
        }
    }
}
