/*
 * Contract for the signed-in user. It covers login returning a LoginCode, profile fetch and send,
 * logout, update checks, a local app version, profile picture upload and delete, onboarding
 * completion, and a settable current UserProfile.
 */
using QuataNia.Common.Enums;
using QuataNia.Model;
using System;
using System.Threading.Tasks;

namespace QuataNia.Services.Interfaces
{
    public interface IUserManagement
    {
        Task<LoginCode> Login(string userName, string password);

        Task<bool> GetProfile(string token);

        bool IsLogged();

        Task<bool> Logout();

        Task<bool> NeedUpdate();

        Task<Tuple<LoginCode, UserProfile>> GetUserProfile();

        Task SendUserProfile();

        bool IsLocalAppVersionUpdated();

        void SetLocalAppVersion();

        Task UploadProfilePicture(byte[] imageArray);

        Task DeleteProfilePicture();

        Task SetOnboardingCompleted();

        bool IsOnboardingCompleted();

        Task<bool> GetProfilePicture();

        UserProfile UserProfile { get; set; }
    }
}
