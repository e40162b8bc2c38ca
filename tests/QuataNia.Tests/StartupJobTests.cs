using System;
using System.Collections.Generic;
using System.Net.Http;
using QuataNia.Services.Impl;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace QuataNia.Tests
{
    /// <summary>
    /// What the app does when it starts, through the phone: an app older than the backend accepts offers
    /// the store, and Setup's Tutorials entry.
    /// </summary>
    public class StartupJobTests
    {
        private static void MinAppVersion(string version)
        {
            using var http = new HttpClient();
            http.PostAsync(TestApp.BackendUrl + "stand-in/app",
                new FormUrlEncodedContent(new Dictionary<string, string> { { "min_version", version } })).Result.EnsureSuccessStatusCode();
        }

        [Fact]
        public void AnOutdatedAppAsksAndYesOpensTheAppInTheStore()
        {
            new UserSecurityStore().DeleteAccountData();
            MinAppVersion("99.0.0");
            try
            {
                var phone = TestApp.Start();
                Assert.Contains("go to dhe store", phone.WaitFor("go to dhe store"));
                phone.Tap("Yes");
                Assert.Contains(new Uri("https://play.google.com/store/apps/details?id=" + phone.Activity.PackageName),
                    AndroidPlatformServices.OpenedUris);
            }
            finally
            {
                MinAppVersion("1.0.0");
            }
        }

        /// <summary>
        /// The reminder at a start while the tour is still to do: OnboardingJobTests (a new user's next start).
        /// </summary>
        [Fact]
        public void SetupTutorialsOpensTheGuidedTour()
        {
            var phone = TestApp.StartLoggedIn($"tutorials{Guid.NewGuid():N}@example.org", onboarded: true);
            phone.WaitFor("#SetupWheelButton", 20);
            phone.Tap("SetupWheelButton");
            phone.WaitFor("(ProfilePage)");
            phone.Tap("TutorialsMenuItem");
            Assert.Contains("(KpiStartPage)", phone.WaitFor("(KpiStartPage)"));
        }
    }
}
