using System.IO;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions.Abstractions;
using QuataNia.Common;
using QuataNia.Services.Interfaces;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// Profile pictures from the phone's camera or gallery, once the permission is granted, and the
    /// profile's picture from the server kept as a local file.
    /// </summary>
    public class MediaFilesService : IMediaFilesService
    {
        private readonly IUserManagement _userManagement;
        private readonly PermissionHelper _permissionHelper;

        public MediaFilesService(IUserManagement userManagement, IUserDialogs userDialogs)
        {
            _userManagement = userManagement;
            _permissionHelper = new PermissionHelper(userDialogs);
        }

        public async Task<byte[]> TakePhotoFromCamera(Permission permission) =>
            await _permissionHelper.IsPermissionGranted(permission)
                ? ReadAll(await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions { Name = "profile_picture.jpg" }))
                : null;

        public async Task<byte[]> PickPhotoFromGallary(Permission permission) =>
            await _permissionHelper.IsPermissionGranted(permission) ? ReadAll(await CrossMedia.Current.PickPhotoAsync()) : null;

        /// <summary>
        /// The local picture file, fetched from the server when the profile names one that is not here yet.
        /// </summary>
        public async Task<string> GetProfilePicture()
        {
            var path = _userManagement.UserProfile?.ProfileImagePath;
            if (!File.Exists(path) && await _userManagement.GetProfilePicture())
                path = _userManagement.UserProfile.ProfileImagePath;
            return path;
        }

        public async void DownloadProfilePictureIfNeed() => await GetProfilePicture();

        /// <summary>
        /// A cancelled capture or pick (no file) gives null.
        /// </summary>
        private static byte[] ReadAll(MediaFile file)
        {
            if (file == null)
                return null;
            using (var stream = file.GetStream())
            using (var bytes = new MemoryStream())
            {
                stream.CopyTo(bytes);
                return bytes.ToArray();
            }
        }
    }
}
