using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A content view drawn on a Skia canvas (like LinearProgress): Draw paints the whole view;
    /// scale is pixels per view unit. Properties that change the picture redraw with Redraw.
    /// </summary>
    public abstract class CanvasContentView : ContentView
    {
        protected static readonly BindableProperty.BindingPropertyChangedDelegate Redraw =
            (bindable, oldValue, newValue) => ((CanvasContentView)bindable).Invalidate();

        protected CanvasContentView()
        {
            var canvasView = new SKCanvasView();
            canvasView.PaintSurface += (sender, e) =>
            {
                e.Surface.Canvas.Clear();
                Draw(e.Surface.Canvas, e.Info, e.Info.Width / (float)((SKCanvasView)sender).Width);
                e.Surface.Canvas.Flush();
            };
            Content = canvasView;
        }

        public void Invalidate() => (Content as SKCanvasView)?.InvalidateSurface();

        protected abstract void Draw(SKCanvas canvas, SKImageInfo info, float scale);
    }
}
