using System;
using System.Collections.Generic;
using System.Net.Http;
using Plugin.BLE.Simulation;
using QuataNia.Bluetooth;
using QuataNia.Services.Impl;
using Rg.Plugins.Popup.Services;
using Xunit;

namespace QuataNia.Tests
{
    /// <summary>
    /// Through the phone, with the backend stand-in in this process: log in, register
    /// in the web view, and stay logged in over a restart.
    /// </summary>
    public class LoginJobTests
    {
        private const string Password = "secret1";

        [Fact]
        public void LoginOpensTheWelcomePageForANewUserEvenAfterARestartAndAWrongPasswordStays()
        {
            // A new account, its user name an e-mail address.
            var user = $"user{Guid.NewGuid():N}@example.org";
            TestApp.CreateAccount(user, Password);
            var phone = TestApp.LogIn(StartLoggedOut(), user, "wrong");
            Assert.Contains("(LoginPage)", phone.WaitFor("#WrongLogin"));
            Assert.Contains("#WrongLogin", phone.Show());

            phone.Type("Password", Password);
            phone.Tap("Login");
            Assert.Contains("(WelcomePage)", phone.WaitFor("(WelcomePage)", 30));

            // Logged in, started again: past the start screen, still before the onboarding.
            Assert.Contains("(WelcomePage)", TestApp.Start().WaitFor("(WelcomePage)", 30));
        }

        [Fact]
        public void RegisteringInTheWebViewLogsInAndOpensTheWelcomePage()
        {
            var phone = StartLoggedOut();
            phone.WaitFor("#Register");
            phone.Tap("Register");
            Assert.Contains("/register?opened_from_app", phone.WaitFor("(WebViewPage)"));

            // The page's links: the terms open in a page of their own, the login link leaves for the login page.
            phone.Open(TestApp.BackendUrl + "agb");
            Assert.Contains("/agb", phone.WaitFor("(SimpleWebViewPage)"));
            phone.Back();
            phone.WaitFor("(WebViewPage)");
            phone.Open("norbetia://app.company.example/login");
            phone.WaitFor("(LoginPage)");
            phone.Tap("Register");
            phone.WaitFor("(WebViewPage)");

            // What the web view sends when the form is filled in; its redirect carries the token.
            var email = $"rosa{Guid.NewGuid():N}@example.org";
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var answer = client.PostAsync(TestApp.BackendUrl + "en/register/", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "first_name", "Rosa" }, { "last_name", "Reg" }, { "email", email },
                    { "password", Password }, { "terms", "yes" }
                })).GetAwaiter().GetResult();
                phone.Open(answer.Headers.Location.ToString());
            }
            Assert.Contains("(WelcomePage)", phone.WaitFor("(WelcomePage)", 30));
        }

        /// <summary>
        /// No one logged in, no clip connected and no popup left open by an earlier test.
        /// </summary>
        private static Phone.Phone StartLoggedOut()
        {
            BluetoothConnector.Instance.Disconnect().Wait();
            SimulatedBle.Reset();
            PopupNavigation.Instance.PopAllAsync().Wait();
            new UserSecurityStore().DeleteAccountData();
            return TestApp.Start();
        }
    }
}
