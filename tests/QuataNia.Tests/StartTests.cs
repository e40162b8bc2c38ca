/*
 * Starts the app with no stored account and checks what a logged-out user sees first, both online
 * and with the network switched off.
 */
using QuataNia.Services.Impl;
using Xunit;

namespace QuataNia.Tests
{
    /// <summary>The app starts from MainActivity on the stand-in phone; a logged-out user sees the start screen.</summary>
    public class StartTests
    {
        private static Phone.Phone StartLoggedOut()
        {
            // Removing the stored account data makes the next start behave as logged out.
            new UserSecurityStore().DeleteAccountData();
            return TestApp.Start();
        }

        [Fact]
        public void TheAppStartsOnTheStartScreenWithLoginAndRegister()
        {
            var screen = StartLoggedOut().WaitFor("Register");

            Assert.Contains("(StartScreenPage)", screen);
            Assert.Contains("button \"Login\" #Login", screen);
            Assert.Contains("button \"Register\" #Register", screen);
        }

        [Fact]
        public void RegisteringOfflineShowsTheNoConnectionPopup()
        {
            var phone = StartLoggedOut();
            phone.WaitFor("Register");
            // The network is turned off only after the start screen is shown, so the tap alone
            // must notice it.
            phone.Net(false);
            try
            {
                phone.Tap("Register");
                var screen = phone.WaitFor("NoConnectionPage");

                Assert.Contains("No Internet Connection!", screen);
                // Registration must not open its web page while offline.
                Assert.DoesNotContain("WebViewPage", screen);
            }
            finally
            {
                // Restored in finally so the following tests run online even if an assertion
                // fails.
                phone.Net(true);
            }
        }
    }
}
