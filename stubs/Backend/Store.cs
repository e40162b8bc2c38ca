// Stand-in for the app's backend server: accounts, signed tokens and each user's data, held in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.Configuration;

namespace QuataNia.Backend
{
    public class Account
    {
        public int Id;
        public string UserName, Email, FirstName, LastName, Sex, Country, MobilePhone;
        public int Weight, Height;
        public DateTimeOffset? BirthDate;
        public string Package = "Office Coach", SubStatus = "signed up";
        public DateTimeOffset PeriodStart, PeriodEnd;
        public byte[] Salt, Hash, Picture;
        public string PictureType;
        public int PictureVersion;
        public Dictionary<string, string> Onboarding = new Dictionary<string, string>();
        public Dictionary<string, bool> Privacy = Store.PrivacyKeys.ToDictionary(k => k, k => true);
        public HashSet<int> Friends = new HashSet<int>(), Requested = new HashSet<int>();
        public SortedDictionary<string, JsonObject> Events = new SortedDictionary<string, JsonObject>();

        public string FullName => $"{FirstName} {LastName}".Trim() is var n && n.Length > 0 ? n : UserName;
    }

    public class Device
    {
        public int Id, Owner;
        public string Serial, FirmwareVersion;
        public DateTimeOffset RegisteredAt;
    }

    public class Store
    {
        public static readonly string[] PrivacyKeys = { "community_visibility", "share_results", "rankings" };
        public static readonly string[] OnboardingStatuses = { "not_started", "in_progress", "completed", "skipped" };

        public readonly List<Account> Accounts = new List<Account>();
        public readonly Dictionary<string, Device> Devices = new Dictionary<string, Device>(StringComparer.OrdinalIgnoreCase);
        public readonly List<JsonObject> Feed;
        public int DeviceIds;
        public readonly JsonObject Catalogue;
        public readonly string MediaFolder = Path.Combine(AppContext.BaseDirectory, "media");
        public readonly byte[] FirmwareImage;
        readonly byte[] _secret;
        static readonly TimeSpan TokenLifetime = TimeSpan.FromDays(7);

        public Store(IConfiguration config)
        {
            Catalogue = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "catalogue.json"))).AsObject();
            if (config["min-app-version"] is string minVersion)
                Catalogue["app"]["min_version"] = minVersion;
            Feed = Catalogue["feed"].AsArray().Select(n => n.DeepClone().AsObject()).ToList();
            for (var i = 0; i < Feed.Count; i++)
                AddFeedId(Feed[i], i + 1);
            var firmware = Catalogue["firmware"];
            FirmwareImage = BuildFirmware((string)firmware["version"], (int)firmware["size"]);
            _secret = RandomNumberGenerator.GetBytes(32);
            foreach (var seed in (config["seed"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = seed.Split(':', 2);
                Register(parts[0], parts.Length > 1 ? parts[1] : "", null, null, null, out _);
            }
        }

        public void AddFeedId(JsonObject item, int id)
        {
            item["id"] = id;
            if ((string)item["type"] == "post")
                item["link"] = "{base}community/" + id;
        }

        // Accounts and passwords (PBKDF2, SHA-256).

        static byte[] HashPassword(string password, byte[] salt) =>
            Rfc2898DeriveBytes.Pbkdf2(password, salt, 50_000, HashAlgorithmName.SHA256, 32);

        public Account Find(string userNameOrEmail) => Accounts.FirstOrDefault(a =>
            string.Equals(a.UserName, userNameOrEmail, StringComparison.OrdinalIgnoreCase) ||
            string.Equals(a.Email, userNameOrEmail, StringComparison.OrdinalIgnoreCase));

        public Account Find(int id) => Accounts.FirstOrDefault(a => a.Id == id);

        public Account Register(string userName, string password, string email, string firstName, string lastName, out string error)
        {
            userName = userName?.Trim();
            email = string.IsNullOrWhiteSpace(email) ? (userName?.Contains('@') == true ? userName : null) : email.Trim();
            error = string.IsNullOrEmpty(userName) ? "A user name or email address is required."
                : password == null || password.Length < 6 ? "The password needs at least 6 characters."
                : email != null && !email.Contains('@') ? "The email address is not valid."
                : Find(userName) != null || (email != null && Find(email) != null) ? "An account with this name or email address exists already."
                : null;
            if (error != null)
                return null;
            var salt = RandomNumberGenerator.GetBytes(16);
            var now = DateTimeOffset.UtcNow;
            var account = new Account
            {
                Id = Accounts.Count + 1, UserName = userName, Email = email ?? userName + "@example.invalid",
                FirstName = firstName?.Trim(), LastName = lastName?.Trim(), Salt = salt, Hash = HashPassword(password, salt),
                PeriodStart = now.Date, PeriodEnd = now.Date.AddYears(1)
            };
            Accounts.Add(account);
            return account;
        }

        public Account CheckPassword(string userName, string password, out string error)
        {
            var account = string.IsNullOrEmpty(userName) ? null : Find(userName.Trim());
            error = string.IsNullOrEmpty(userName) ? "empty_username"
                : string.IsNullOrEmpty(password) ? "empty_password"
                : account == null ? "invalid_username"
                : !CryptographicOperations.FixedTimeEquals(HashPassword(password, account.Salt), account.Hash) ? "incorrect_password"
                : null;
            return error == null ? account : null;
        }

        // Tokens: header.payload.signature, base64url, HMAC-SHA256, with an expiry.

        static string B64(byte[] data) => Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        static byte[] FromB64(string text)
        {
            text = text.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(text + new string('=', (4 - text.Length % 4) % 4));
        }

        public string IssueToken(Account account)
        {
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var head = B64(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"));
            var body = B64(JsonSerializer.SerializeToUtf8Bytes(new { iss = "quatania-backend", sub = account.Id, iat = now, exp = now + (long)TokenLifetime.TotalSeconds }));
            return head + "." + body + "." + B64(HMACSHA256.HashData(_secret, Encoding.ASCII.GetBytes(head + "." + body)));
        }

        /// <summary>The account a token belongs to, or null when it is malformed, forged or expired.</summary>
        public Account Validate(string token)
        {
            var parts = token?.Split('.');
            if (parts?.Length != 3)
                return null;
            try
            {
                var expected = HMACSHA256.HashData(_secret, Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]));
                if (!CryptographicOperations.FixedTimeEquals(expected, FromB64(parts[2])))
                    return null;
                var claims = JsonNode.Parse(FromB64(parts[1]));
                if ((long)claims["exp"] <= DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                    return null;
                return Find((int)claims["sub"]);
            }
            catch (Exception e) when (e is FormatException || e is JsonException || e is InvalidOperationException)
            {
                return null;
            }
        }

        // What the routes answer.

        public object Profile(Account a) => new
        {
            Id = a.Id.ToString(), a.UserName, a.Email, a.FirstName, a.LastName, a.Sex, a.Weight, a.Height, a.BirthDate, a.Country,
            a.MobilePhone, ProfilePicture = PictureUrl(a), a.Package, a.PeriodStart, a.PeriodEnd, a.SubStatus
        };

        static string PictureUrl(Account a) => a.Picture == null ? null : $"{{base}}user/{a.Id}/picture?v={a.PictureVersion}";

        public object Person(Account a, Account viewer) => new
        {
            UserId = a.Id, a.FirstName, a.LastName, a.FullName, ProfilePicture = PictureUrl(a),
            IsRequested = viewer.Requested.Contains(a.Id), IsFriend = viewer.Friends.Contains(a.Id)
        };

        public object Friendlist(Account a) => new
        {
            Friends = a.Friends.Select(id => Person(Find(id), a)),
            Requests = Accounts.Where(o => o.Requested.Contains(a.Id)).Select(o => Person(o, a))
        };

        public object Privacy(Account a) => PrivacyKeys.Select(k => new { Key = k, Value = a.Privacy[k] });

        public object Onboarding(Account a, string category) => Catalogue["onboarding"].AsArray()
            .Where(c => string.IsNullOrEmpty(category) || (string)c["category"] == category)
            .Select(c => new
            {
                Category = (string)c["category"],
                Status = a.Onboarding.GetValueOrDefault((string)c["category"], "not_started")
            });

        public object UserDevice(Device d) => new { d.Id, Name = d.Serial, Type = "clip", d.FirmwareVersion, d.RegisteredAt };

        /// <summary>Sum of the media files a catalogue section refers to, in bytes.</summary>
        public long MediaSize(string section)
        {
            var names = System.Text.RegularExpressions.Regex.Matches(Catalogue[section].ToJsonString(), @"\{base\}media/([\w.-]+)")
                .Select(m => m.Groups[1].Value).Distinct();
            return names.Select(n => Path.Combine(MediaFolder, n)).Where(File.Exists).Sum(p => new FileInfo(p).Length);
        }

        /// <summary>
        /// The clip firmware image: a 20-byte header, then the payload.
        /// 0..3 "QNFW", 4..11 the version as ASCII "NN.NN.NN", 12..15 payload length (uint32 LE),
        /// 16..19 payload checksum (sum of the payload bytes, uint32 LE); the payload byte i is (i * 31 + 7) mod 256.
        /// </summary>
        public static byte[] BuildFirmware(string version, int size)
        {
            var image = new byte[size];
            Encoding.ASCII.GetBytes("QNFW").CopyTo(image, 0);
            Encoding.ASCII.GetBytes(version.PadRight(8).Substring(0, 8)).CopyTo(image, 4);
            uint sum = 0;
            for (var i = 20; i < size; i++)
                sum += image[i] = (byte)((i - 20) * 31 + 7);
            BitConverter.TryWriteBytes(image.AsSpan(12), (uint)(size - 20));
            BitConverter.TryWriteBytes(image.AsSpan(16), sum);
            return image;
        }
    }
}
