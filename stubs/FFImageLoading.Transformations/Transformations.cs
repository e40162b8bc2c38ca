// Stand-in for the Xamarin.FFImageLoading.Transformations package: the transformations the views
// list on their images, with their settings.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class TintTransformation : ITransformation
    {
        public bool EnableSolidColor { get; set; }
        public string HexColor { get; set; }
    }

    public class CircleTransformation : ITransformation
    {
    }

    public class BorderTransformation : ITransformation
    {
        public double BorderSize { get; set; }
        public string BorderHexColor { get; set; }
    }
}
