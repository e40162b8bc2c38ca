using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.AspNetCore.Builder;
using QuataNia.Backend;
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
