/*
 * Tests of the community tab drive a Phone from TestApp and seed or check the backend over HTTP
 * with Send, signed in as the test account. Each test makes fresh accounts with Account so that
 * tests don't see each other's data. It then logs in with SetupJobTests.LogIn and reaches the page
 * under test with OpenFriends or OpenPrivacy. The app sends its requests in the background after a
 * tap, so their effect on the backend is awaited with Until around a Send query.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using Xunit;
using static QuataNia.Tests.TestApp;

namespace QuataNia.Tests
{
    /// <summary>
    /// Through the phone: the community feed, friends, privacy.
    /// </summary>
    public class CommunityJobTests
    {
        /// <summary>
        /// Every account from Account gets this password, and Send authorises with it, so the two
        /// must stay the same.
        /// </summary>
        private const string Password = "secret1";

        [Fact]
        public void TheFeedListsPostsPagesBackAndOpensATappedPost_ANewPostShowsTheBadgeUntilTheTabIsOpened()
        {
            var user = Account("feed");
            // Thirty posts push the feed's other entries, such as Winter posture, past the first
            // page.
            for (var i = 0; i < 30; i++)
                Send(user, HttpMethod.Post, "feed", $"{{\"title\":\"Post {i}\",\"text\":\"News {i}\"}}");
            var phone = LogIn(user);
            // The community tab carries the badge while it has posts not yet seen; the badge can
            // take a while to arrive, hence the longer wait.
            Assert.Contains("community (badge", phone.WaitFor("community (badge", 20));
            phone.Tap("community");
            // Post 29 is the newest, so it heads the list, and opening the tab clears the badge.
            var screen = phone.WaitFor("Post 29");
            Assert.DoesNotContain("(badge", screen);
            Assert.DoesNotContain("Winter posture", screen);

            // Scrolling FeedList pages back to the older entries.
            phone.Run("scroll FeedList");
            Assert.Contains("Five minutes for your neck", phone.WaitFor("Five minutes for your neck"));
            phone.Tap("Winter posture");
            // A tapped post opens in CommunityWebViewPage at a community/<id> address.
            Assert.Matches(@"web http://\S+/community/\d+", phone.WaitFor("(CommunityWebViewPage)"));

            // A post added while the app is closed must bring the badge back after a restart, and
            // opening the tab must clear it again.
            Send(user, HttpMethod.Post, "feed", "{\"title\":\"Fresh news\"}");
            phone = TestApp.Start();
            Assert.Contains("community (badge", phone.WaitFor("community (badge", 20));
            phone.Tap("community");
            Assert.DoesNotContain("(badge", phone.WaitFor("Fresh news"));
        }

        [Fact]
        public void OneRequestsTheOtherAccepts_BothListEachOther()
        {
            var anna = Account("anna");
            var ben = Account("ben");
            // anna searches for ben's full account name and taps Add, which sends a friend
            // request.
            var phone = OpenFriends(LogIn(anna));
            phone.Tap("TopHeaderWithBarImageBarCommand");
            phone.WaitFor("(SearchPage)");
            phone.Type("SearchBar", ben);
            phone.WaitFor(ben);
            phone.Tap("Add");
            // The request leaves the app in the background, so the test polls ben's list until
            // exactly one request is pending.
            Until(() => Send(ben, HttpMethod.Get, "user/me/friends")["requests"].AsArray().Count == 1);

            // ben accepts on his own phone; the Accept row goes away and anna is listed among his
            // friends.
            phone = OpenFriends(LogIn(ben));
            Assert.Contains(anna, phone.WaitFor("Accept"));
            phone.Tap("Accept");
            Until(() => Send(ben, HttpMethod.Get, "user/me/friends")["friends"].AsArray().Count == 1);
            Assert.DoesNotContain("Accept", phone.Show());
            Assert.Contains(anna, phone.Show());

            // Back on anna's phone, ben is now a friend with no pending Accept.
            var screen = OpenFriends(LogIn(anna)).WaitFor(ben);
            Assert.Contains(ben, screen);
            Assert.DoesNotContain("Accept", screen);
        }

        [Fact]
        public void AFriendFoundBySearchCannotBeAddedAgain()
        {
            var anna = Account("anna");
            var ben = Account("ben");
            // Each account adds the other over the backend, which makes them friends without using
            // the app; the search must then show ben's Add button disabled.
            Send(anna, HttpMethod.Post, $"user/me/friends/{Send(ben, HttpMethod.Get, "user/me")["id"]}");
            Send(ben, HttpMethod.Post, $"user/me/friends/{Send(anna, HttpMethod.Get, "user/me")["id"]}");
            var phone = OpenFriends(LogIn(anna));
            phone.Tap("TopHeaderWithBarImageBarCommand");
            phone.WaitFor("(SearchPage)");
            phone.Type("SearchBar", ben);
            Assert.Contains("button \"Add\" (disabled)", phone.WaitFor(ben));
        }

        [Fact]
        public void APrivacySwitchIsStoredOnTheBackendAndShowsAgainAfterARestart()
        {
            var user = Account("privacy");
            var phone = OpenPrivacy(LogIn(user));
            // Rankings is switched on for a new account.
            phone.WaitFor("#RankingsSwitch on");
            phone.Toggle("RankingsSwitch");
            // The privacy endpoint returns a list of key/value entries; the test waits until the
            // rankings entry is false there.
            Until(() => !(bool)Send(user, HttpMethod.Get, "user/me/privacy").AsArray().Single(s => (string)s["key"] == "rankings")["value"]);

            // After a restart the page shows the stored off state, while ShareResults, never
            // touched, stays on.
            var screen = OpenPrivacy(TestApp.Start()).WaitFor("#RankingsSwitch off");
            Assert.Contains("#RankingsSwitch off", screen);
            Assert.Contains("#ShareResultsSwitch on", screen);
        }

        private static string Account(string name)
        {
            // The N format gives 32 hex digits without dashes, so names stay unique across tests
            // and runs, such as feed followed by 32 hex digits.
            var user = $"{name}{Guid.NewGuid():N}";
            TestApp.CreateAccount(user, Password, onboarded: true);
            return user;
        }

        private static Phone.Phone LogIn(string user) => SetupJobTests.LogIn(user);

        private static Phone.Phone OpenFriends(Phone.Phone phone)
        {
            // The tab bar appears only once start-up has set the first page, so the test waits for
            // it before tapping.
            phone.WaitFor("tabs:", 20);
            phone.Tap("community");
            phone.Tap("FriendlistButton");
            phone.WaitFor("(FriendslistPage)");
            return phone;
        }

        private static Phone.Phone OpenPrivacy(Phone.Phone phone)
        {
            // Reaches the privacy item through the setup menu that SetupJobTests opens.
            SetupJobTests.OpenSetup(phone).Tap("PrivacyMenuItem");
            phone.WaitFor("(PrivacyPage)");
            return phone;
        }

        /// <summary>A call to the backend as the user.</summary>
        private static JsonNode Send(string user, HttpMethod method, string path, string json = null)
        {
            // Each call makes a new client authorised as the user and disposes of it afterwards.
            using var http = TestApp.Authorised(user, Password);
            var request = new HttpRequestMessage(method, TestApp.BackendUrl + path);
            // Only calls given a body send JSON content; GETs and the friend-adding POSTs send
            // none.
            if (json != null)
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            var reply = http.Send(request);
            // A status other than success throws from EnsureSuccessStatusCode; otherwise the body
            // is parsed as JSON so that callers can index it directly.
            return JsonNode.Parse(reply.EnsureSuccessStatusCode().Content.ReadAsStringAsync().GetAwaiter().GetResult());
        }
    }
}
