// Stand-in for the Xamarin.FFImageLoading package: the image service MainActivity initialises with its
// configuration (the app imports the FFImageLoading namespace elsewhere without using it).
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

        // No image is loaded through the service here, so its configuration changes nothing.
        public void Initialize(Configuration configuration)
        {
        }
    }
}
