using System.Threading.Tasks;
using QuataNia.Common.Enums;
using QuataNia.Model;
using QuataNia.Services.Impl;
using QuataNia.Services.Interfaces;
using Xunit;

namespace QuataNia.Tests
{
    /// <summary>
    /// Login through NetworkService against the backend stand-in; the settings store is the
    /// process's, which the phone tests share.
    /// </summary>
    [Collection("Phone")]
    public class UserManagementTests
    {
        [Fact]
        public async Task LoginKeepsTokenProfileAndOnboardingAndAWrongPasswordIsUnauthorized()
        {
            var user = LoginJobTests.Account(onboarded: true);
            var securityStore = new UserSecurityStore();
            var database = new TempStore();
            var userManagement = new UserManagement(new NetworkService(securityStore, null, null), securityStore, database,
                new OldApp(), null);
            securityStore.DeleteAccountData();

            Assert.Equal(LoginCode.Unauthorized, await userManagement.Login(user, "wrong"));
            Assert.False(userManagement.IsLogged());

            Assert.Equal(LoginCode.OK, await userManagement.Login(user, "secret1"));
            Assert.True(userManagement.IsLogged());
            Assert.True(userManagement.IsOnboardingCompleted());
            Assert.Single(database.GetInstance().All<UserProfile>());
            Assert.True(await userManagement.NeedUpdate());

            securityStore.DeleteAccountData();
            database.DropDatabase();
        }

        /// <summary>
        /// An app older than the backend's lowest accepted version (1.0.0).
        /// </summary>
        private class OldApp : IApplicationInfo
        {
            public string GetAppName() => "QuataNia";

            public string GetAppVersion() => "0.9.0";

            public int GetAppBuildNumber() => 1;

            public bool IsCellularDataAllowed() => true;

            public float GetSystemFontScale() => 1;
        }
    }
}
