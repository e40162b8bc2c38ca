// Stand-in for the Android side of Xamarin.FFImageLoading.Forms: the renderer init MainActivity calls.
namespace FFImageLoading.Forms.Platform
{
    public static class CachedImageRenderer
    {
        // The native renderer needs no set-up here: the view is drawn by the stand-in host.
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}
