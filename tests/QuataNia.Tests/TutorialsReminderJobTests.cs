using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Connectivity;
using QuataNia.Controls;
using QuataNia.Services.Impl;
using QuataNia.Services.Interfaces;
using Rg.Plugins.Popup.Services;
using Splat;
using Xunit;

namespace QuataNia.Tests
{
    /// <summary>
    /// The tutorials reminder at a start, through the phone. A class of its own: a process shows the busy overlay
    /// of the tabs' start once (a phone's start is a new process), and here no other test has opened the tabs before.
    /// A new user's next start: OnboardingJobTests.
    /// </summary>
    public class TutorialsReminderJobTests
    {
        /// <summary>
        /// The start of an onboarded user, still logged in, whose tour is still to do, the connection lost while the start
        /// loads: the busy overlay goes when the loading ends, the no-connection popup stays while offline; with the
        /// connection back the reminder comes and stays until it is answered.
        /// </summary>
        [Fact]
        public void TheTutorialsReminderAtAStartLosingTheConnectionComesWithItAndStaysUntilItIsAnswered()
        {
            var user = $"reminder{Guid.NewGuid():N}@example.org";
            TestApp.CreateAccount(user, "secret1", onboarded: true);
            using (var http = TestApp.Authorised(user, "secret1"))
                http.PostAsync(TestApp.BackendUrl + "user/me/onboarding", new FormUrlEncodedContent(new Dictionary<string, string>
                    { { "category", "app_tour" }, { "status", "not_started" } })).Result.EnsureSuccessStatusCode();
            new UserSecurityStore().DeleteAccountData();
            var phone = TestApp.Start();
            phone.OnUi(() => Locator.Current.GetService<IUserManagement>().Login(user, "secret1")).GetAwaiter().GetResult();

            // The connection drops while the busy overlay is up (seen and switched off in one turn of the UI thread).
            var ui = phone;
            var dropped = Task.Run(() => SpinWait.SpinUntil(() => ui.OnUi(() =>
                PopupNavigation.Instance.PopupStack.Any(popup => popup is CustomActivityIndicator) && Disconnect()), 20000));
            phone = TestApp.Start();
            Assert.True(dropped.Result);
            Assert.Contains("No Internet Connection!", phone.WaitFor("NoConnectionPage"));
            phone.Tap("TryAgain");
            Assert.Contains("(NoConnectionPage)", phone.Show());
            phone.Net(true);
            Assert.Contains("Tutorials Reminder", phone.WaitFor("Tutorials Reminder", 20));
            phone.Settle(1000);
            Assert.Contains("Tutorials Reminder", phone.Show());
            phone.Tap("Later");
            Assert.Contains("(AppTabbedPage)", phone.Show());
        }

        private static bool Disconnect()
        {
            CrossConnectivity.SetConnected(false);
            return true;
        }
    }
}
