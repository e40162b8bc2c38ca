// Stand-in for the SkiaSharp.Views.Forms package: a Xamarin.Forms view that really draws. Each
// InvalidateSurface (and each new size) makes a raster SKSurface of the view's size in pixels and
// raises PaintSurface on it.
using System;
using SkiaSharp;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        bool painting, paintAgain;

        // Paints at once; a call made while painting (a handler changing what it draws) paints
        // once more when the current paint is done.
        public void InvalidateSurface()
        {
            if (painting)
            {
                paintAgain = true;
                return;
            }
            painting = true;
            try
            {
                do
                {
                    paintAgain = false;
                    Paint();
                }
                while (paintAgain);
            }
            finally
            {
                painting = false;
            }
        }

        void Paint()
        {
            var density = PixelsPerUnit();
            var info = new SKImageInfo((int)Math.Round(Width * density), (int)Math.Round(Height * density));
            if (info.Width <= 0 || info.Height <= 0)
                return;
            using var surface = SKSurface.Create(info);
            PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
            surface.Canvas.Flush();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }

        // The device's pixels per device-independent unit; 1 until the platform has set Device.Info.
        static double PixelsPerUnit()
        {
            try { return Device.Info.ScalingFactor; }
            catch (InvalidOperationException) { return 1; }
        }
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
    }

    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color) =>
            new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
    }
}
