/*
 * Checks and requests runtime permissions through CrossPermissions and records the outcome in
 * CrossSettings. One constructor binds a single permission and settings key for
 * RequestPermissionIfNeeded, which requests the permission when it is not yet granted, saves
 * whether it was refused and then persists the application properties. The other constructor takes
 * only the dialogs, which suits IsPermissionGranted, since that method receives the permission as
 * an argument and shows an alert on refusal. The static IsPermissionGrantedAsync only checks the
 * status and never prompts.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Settings;
using Xamarin.Forms;

namespace QuataNia.Common
{
    internal class PermissionHelper
    {
        private readonly Permission _neededPermission;
        private readonly IUserDialogs _userDialogs;
        private readonly string _permissionConfigKey;
        private bool _needToShowError = true;

        /// <summary>
        /// The key is checked after the fields are set, so an empty or null key throws
        /// ArgumentNullException and no object is returned.
        /// </summary>
        internal PermissionHelper(Permission permission, IUserDialogs userDialogs, string permissionConfigKey)
        {
            _neededPermission = permission;
            _userDialogs = userDialogs;
            _permissionConfigKey = permissionConfigKey;

            if (string.IsNullOrEmpty(_permissionConfigKey))
            {
                throw new ArgumentNullException(nameof(permissionConfigKey), "This parammeter should not be null or empty");
            }
        }

        /// <summary>
        /// Leaves the permission and the settings key unset, so only members that take the
        /// permission as an argument should be used on this instance.
        /// </summary>
        internal PermissionHelper(IUserDialogs userDialogs)
        {
            _userDialogs = userDialogs;
        }

        /// <summary>
        /// True once any value has been stored under the key; RequestPermissionIfNeeded uses it to
        /// choose its branch.
        /// </summary>
        private bool IsContainsAskPermissionKey =>
          CrossSettings.Current.Contains(_permissionConfigKey);

        private bool NeedToAskPermission =>
            CrossSettings.Current.GetValueOrDefault(_permissionConfigKey, true);

        private void SaveProperty(bool value)
        {
            CrossSettings.Current.AddOrUpdateValue(_permissionConfigKey, value);
        }

        /// <summary>
        /// The setting is stored as the inverse of the grant, so true means the last request was
        /// refused; for example, a denial saves true. _needToShowError is never reassigned, so the
        /// second tuple item is true. A permission that is already granted skips the request and
        /// leaves the setting unchanged.
        /// </summary>
        internal async Task<(bool hasERequestedPermision, bool needToShowError)> RequestPermissionIfNeeded()
        {
            var askPermissionResult = false;
            var permissionStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(_neededPermission);

            if (permissionStatus != PermissionStatus.Granted)
            {
                await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(_neededPermission);
                if (!IsContainsAskPermissionKey)
                {
                    var isGranted = await AskPermission();
                    SaveProperty(!isGranted);
                    askPermissionResult = isGranted;
                }
                else
                {
                    var isGranted = await AskPermission();

                    SaveProperty(!isGranted);
                    askPermissionResult = isGranted;
                }
            }
            else
            {
                askPermissionResult = true;
            }

            await Application.Current.SavePropertiesAsync();
            return (askPermissionResult, _needToShowError);
        }

        public static async Task<bool> IsPermissionGrantedAsync(Permission permission)
        {
            var permissionStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(permission);
            if (permissionStatus == PermissionStatus.Granted)
            {
                return true;
            }

            return false;
        }

        internal async Task<bool> IsPermissionGranted(Permission permission)
        {
            var permistionCheck = await CrossPermissions.Current.CheckPermissionStatusAsync(permission);
            if (permistionCheck != PermissionStatus.Granted)
            {
                var result = await CrossPermissions.Current.RequestPermissionsAsync(permission);
                permistionCheck = result[permission];
            }

            if (permistionCheck == PermissionStatus.Granted)
            {
                return true;
            }

            await _userDialogs.AlertAsync("Permissions Denied", "Unable to take photos.", "OK");
            return false;
        }

        /// <summary>
        /// Returns true only when the result contains the permission with status Granted; a missing
        /// entry counts as refused.
        /// </summary>
        private async Task<bool> AskPermission()
        {
            var result = await CrossPermissions.Current.RequestPermissionsAsync(_neededPermission);
            if (result.ContainsKey(_neededPermission))
            {
                if (result[_neededPermission] == PermissionStatus.Granted)
                {
                    return true;
                }

                return false;
            }

            return false;
        }
    }
}
