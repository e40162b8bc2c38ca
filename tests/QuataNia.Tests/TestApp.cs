using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using QuataNia.Backend;
using QuataNia.Services.Interfaces;
using Splat;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuataNia.Tests
{
    /// <summary>
    /// The app as the phone starts it (MainActivity on the stand-in host) against the backend stand-in on a
    /// loopback port of its own, which the app's URL settings point at.
    /// </summary>
    internal static class TestApp
    {
        private static WebApplication backend;

        public static string BackendUrl { get; private set; }

        [ModuleInitializer]
        internal static void StartBackend()
        {
            backend = BackendServer.Create(new[] { "--port", "0" });
            backend.StartAsync().GetAwaiter().GetResult();
            BackendUrl = backend.Urls.First().TrimEnd('/') + "/";
            Environment.SetEnvironmentVariable("QUATANIA_BASE_URL", BackendUrl);
            Environment.SetEnvironmentVariable("QUATANIA_API_URL", BackendUrl);
        }

        public static Phone.Phone Start() => Phone.Phone.Start();

        /// <summary>Waits until the condition holds; fails the test after the given seconds.</summary>
        public static void Until(Func<bool> condition, int seconds = 10)
        {
            for (var until = DateTime.UtcNow.AddSeconds(seconds); !condition(); Thread.Sleep(50))
                Assert.True(DateTime.UtcNow < until, "timed out");
        }

        /// <summary>The phone started logged out, and the account logged in through the login page.</summary>
        public static Phone.Phone LogIn(string user, string password)
        {
            new QuataNia.Services.Impl.UserSecurityStore().DeleteAccountData();
            var phone = Start();
            phone.Net(true);
            return LogIn(phone, user, password);
        }

        /// <summary>The account logged in through the login page, from the start screen.</summary>
        public static Phone.Phone LogIn(Phone.Phone phone, string user, string password)
        {
            phone.WaitFor("#Login");
            phone.Tap("Login");
            phone.WaitFor("#Username");
            phone.Type("Username", user);
            phone.Type("Password", password);
            phone.Tap("Login");
            return phone;
        }

        /// <summary>
        /// A new account (onboarded or not) logged in by the app's user management, and the app started again, as it
        /// starts for a logged-in user.
        /// </summary>
        public static Phone.Phone StartLoggedIn(string user, bool onboarded)
        {
            CreateAccount(user, "secret1", onboarded);
            var phone = Start();
            phone.OnUi(() => Locator.Current.GetService<IUserManagement>().Login(user, "secret1")).GetAwaiter().GetResult();
            return Start();
        }

        /// <summary>A client of the backend, authorised as the account.</summary>
        public static HttpClient Authorised(string user, string password)
        {
            var http = new HttpClient();
            var login = $"{{\"username\":\"{user}\",\"password\":\"{password}\"}}";
            var answer = http.PostAsync(BackendUrl + "wp-json/jwt-auth/v1/token", new StringContent(login, Encoding.UTF8, "application/json"))
                .GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult();
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (string)JsonNode.Parse(answer)["token"]);
            return http;
        }

        /// <summary>An account on the backend, made the way a try makes one.</summary>
        public static void CreateAccount(string user, string password, bool onboarded = false)
        {
            using var http = new HttpClient();
            var body = $"{{\"username\":\"{user}\",\"password\":\"{password}\",\"onboarded\":{(onboarded ? "true" : "false")}}}";
            http.PostAsync(BackendUrl + "stand-in/accounts", new StringContent(body, Encoding.UTF8, "application/json"))
                .GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
    }
}
