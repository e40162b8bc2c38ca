using System.Threading.Tasks;
using Plugin.Settings;
using QuataNia.Services.Interfaces;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// Keeps the account's user name, password and token in the settings store, so the login
    /// outlives a restart; deleting the account data empties all three.
    /// </summary>
    public class UserSecurityStore : IUserSecurityStore
    {
        private const string UsernameKey = "AccountUsername";
        private const string PasswordKey = "AccountPassword";
        private const string TokenKey = "AccountToken";

        public string Token => CrossSettings.Current.GetValueOrDefault<string>(TokenKey, null);

        public Task StoreAccountData(string username, string password, string token)
        {
            CrossSettings.Current.AddOrUpdateValue(UsernameKey, username);
            CrossSettings.Current.AddOrUpdateValue(PasswordKey, password);
            CrossSettings.Current.AddOrUpdateValue(TokenKey, token);
            return Task.CompletedTask;
        }

        public void DeleteAccountData() => StoreAccountData(null, null, null);
    }
}
