// Stand-in for the Xam.Plugin.Media package: the phone's camera and gallery. Each hands over the picture file
// the phone was last told (CrossMedia.NextPicture, the phone's `picture <path>` command); none set means the
// user cancelled, which the package reports as null.
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public class MediaFile
    {
        public MediaFile(string path) => Path = path;

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);
    }

    public class StoreCameraMediaOptions
    {
        public string Name { get; set; }
    }

    public interface IMedia
    {
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync();
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new Phone();

        public static string NextPicture { get; set; }

        private sealed class Phone : IMedia
        {
            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => PickPhotoAsync();

            public Task<MediaFile> PickPhotoAsync() =>
                Task.FromResult(File.Exists(NextPicture) ? new MediaFile(NextPicture) : null);
        }
    }
}
