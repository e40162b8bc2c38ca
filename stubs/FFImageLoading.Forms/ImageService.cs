// Stand-in for the Android side of Xamarin.FFImageLoading(.Forms) that MainActivity initialises:
// the renderer init and the image service with its configuration.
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

namespace FFImageLoading.Config
{
    public class Configuration
    {
        public bool VerboseLogging { get; set; }
        public bool VerbosePerformanceLogging { get; set; }
        public bool VerboseMemoryCacheLogging { get; set; }
        public bool VerboseLoadingCancelledLogging { get; set; }
    }
}

namespace FFImageLoading
{
    using FFImageLoading.Config;

    public interface IImageService
    {
        void Initialize(Configuration configuration);
    }

    public class ImageService : IImageService
    {
        public static IImageService Instance { get; } = new ImageService();

        Configuration configuration = new Configuration();

        public void Initialize(Configuration configuration) => this.configuration = configuration;
    }
}
