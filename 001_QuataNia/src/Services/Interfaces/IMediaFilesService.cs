/*
 * Contract that returns photos as byte arrays from the camera or the gallery, each taking a plugin
 * Permission, plus profile picture access and download.
 */
using Plugin.Media.Abstractions;
using Plugin.Permissions.Abstractions;
using System.Threading.Tasks;

namespace QuataNia.Services.Interfaces
{
    public interface IMediaFilesService
    {
        Task<byte[]> TakePhotoFromCamera(Permission permission);

        Task<byte[]> PickPhotoFromGallary(Permission permission);

        Task<string> GetProfilePicture();

        void DownloadProfilePictureIfNeed();
    }
}
