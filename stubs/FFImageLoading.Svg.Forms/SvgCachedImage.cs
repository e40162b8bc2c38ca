// Stand-in for the Xamarin.FFImageLoading.Svg.Forms package: the SVG image view, a CachedImage.
namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : FFImageLoading.Forms.CachedImage
    {
    }
}
