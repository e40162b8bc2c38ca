// Stand-in for the Syncfusion.Xamarin.Core package (Syncfusion.XForms.Border): a content view with
// a border colour, width and corner radii.
using Xamarin.Forms;

namespace Syncfusion.XForms.Border
{
    public class SfBorder : ContentView
    {
        public Color BorderColor { get; set; }
        public double BorderWidth { get; set; }
        public Thickness CornerRadius { get; set; }
    }
}
