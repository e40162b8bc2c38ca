// Stand-in for the app's backend server: the REST routes of Common/Enums/Urls.cs as a minimal API on 127.0.0.1,
// holding its data in memory (see Store.cs; the website pages are in Pages.cs, the shared content in catalogue.json).
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

namespace QuataNia.Backend
{
    public static class BackendServer
    {
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions(JsonSerializerDefaults.Web)
        {
            PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static int Main(string[] args)
        {
            try
            {
                Create(args).Run();
                return 0;
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine(e.Message);
                return 2;
            }
        }

        /// <summary>
        /// Options: --urls / ASPNETCORE_URLS, or --port / QUATANIA_BACKEND_PORT (default 5080; 0 picks a free port);
        /// --seed user:password[,user2:password2]; --min-app-version X.Y.Z.
        /// </summary>
        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var config = builder.Configuration;
            var urls = config["urls"] ?? $"http://127.0.0.1:{config["port"] ?? config["QUATANIA_BACKEND_PORT"] ?? "5080"}";
            foreach (var url in urls.Split(';', StringSplitOptions.RemoveEmptyEntries))
                if (new Uri(url.Replace("://*", "://any").Replace("://+", "://any")).Host is var host && host != "127.0.0.1" && host != "localhost")
                    throw new ArgumentException($"The backend stand-in listens on 127.0.0.1 only, not on {url}.");
            builder.WebHost.UseUrls(urls);
            var store = new Store(config);
            var app = builder.Build();

            // The URL constants join "host/" and "/path": collapse the double slashes before routing.
            app.Use((ctx, next) =>
            {
                if (ctx.Request.Path.Value?.Contains("//") == true)
                    ctx.Request.Path = new PathString(Regex.Replace(ctx.Request.Path.Value, "/{2,}", "/"));
                return next(ctx);
            });
            app.UseRouting();
            MapAccount(app, store);
            MapContent(app, store);
            MapCommunity(app, store);
            MapDevices(app, store);
            Pages.Map(app, store);
            return app;
        }

        // Helpers shared by the routes.

        static string Base(HttpContext ctx) => $"{ctx.Request.Scheme}://{ctx.Request.Host}/";

        static IResult Reply(HttpContext ctx, object value, int status = 200) =>
            Results.Text(JsonSerializer.Serialize(value, Json).Replace("{base}", Base(ctx)), "application/json", null, status);

        static IResult Error(HttpContext ctx, int status, string code, string message) =>
            Reply(ctx, new { Code = code, Message = message, Data = new { Status = status } }, status);

        /// <summary>The request body as a JSON object, from JSON or from form fields.</summary>
        static async Task<JsonObject> Body(HttpContext ctx)
        {
            if (ctx.Request.HasFormContentType)
            {
                var form = await ctx.Request.ReadFormAsync();
                var fields = new JsonObject();
                foreach (var field in form)
                    fields[field.Key] = field.Value.ToString();
                return fields;
            }
            try
            {
                return await JsonNode.ParseAsync(ctx.Request.Body) as JsonObject ?? new JsonObject();
            }
            catch (JsonException)
            {
                return new JsonObject();
            }
        }

        static string Text(JsonObject body, string key) => body[key] is JsonValue v ? v.ToString() : null;

        /// <summary>Runs f for the token's account; 401 without a valid token.</summary>
        static IResult Auth(HttpContext ctx, Store store, Func<Account, IResult> f)
        {
            var header = ctx.Request.Headers.Authorization.ToString();
            lock (store)
            {
                var account = store.Validate(header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null);
                if (account == null)
                    return Error(ctx, 401, "jwt_auth_invalid_token", "The token is missing, invalid or expired.");
                return f(account);
            }
        }

        static void MapAccount(WebApplication app, Store store)
        {
            app.MapPost("/wp-json/jwt-auth/v1/token", async (HttpContext ctx) =>
            {
                var body = await Body(ctx);
                lock (store)
                {
                    var account = store.CheckPassword(Text(body, "username"), Text(body, "password"), out var error);
                    if (account == null)
                        return Error(ctx, 403, "[jwt_auth] " + error, "The user name or password is not correct.");
                    return Reply(ctx, new
                    {
                        Token = store.IssueToken(account), Name = account.FullName, UserEmail = account.Email,
                        UserNicename = account.UserName, UserDisplayName = account.FullName
                    });
                }
            });
            app.MapPost("/wp-json/jwt-auth/v1/token/validate", (HttpContext ctx) =>
                Auth(ctx, store, a => Reply(ctx, new { Code = "jwt_auth_valid_token", Data = new { Status = 200 } })));

            // For a try and for tests: make an account without the web page.
            app.MapPost("/stand-in/accounts", async (HttpContext ctx) =>
            {
                var body = await Body(ctx);
                lock (store)
                {
                    var account = store.Register(Text(body, "username"), Text(body, "password"), Text(body, "email"),
                        Text(body, "first_name"), Text(body, "last_name"), out var error);
                    if (account == null)
                        return Error(ctx, 400, "registration_failed", error);
                    if (Text(body, "onboarded") == "true")
                        foreach (var c in store.Catalogue["onboarding"].AsArray())
                            account.Onboarding[(string)c["category"]] = "completed";
                    return Reply(ctx, store.Profile(account), 201);
                }
            });

            app.MapGet("/app", (HttpContext ctx) => Reply(ctx, store.Catalogue["app"]));
            // For a try and for tests: the lowest app version accepted from now on, as --min-app-version sets it.
            app.MapPost("/stand-in/app", async (HttpContext ctx) =>
            {
                var body = await Body(ctx);
                lock (store)
                    store.Catalogue["app"]["min_version"] = Text(body, "min_version");
                return Reply(ctx, store.Catalogue["app"]);
            });
            app.MapGet("/user/me", (HttpContext ctx) => Auth(ctx, store, a => Reply(ctx, store.Profile(a))));
            app.MapPost("/user/me", async (HttpContext ctx) =>
            {
                var deletePicture = ctx.Request.Query["action"] == "delete_profile_picture";
                var form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : null;
                var body = form == null && !deletePicture ? await Body(ctx) : null;
                var memory = new MemoryStream();
                if (form?.Files.FirstOrDefault() is IFormFile file)
                    await file.CopyToAsync(memory);
                return Auth(ctx, store, a =>
                {
                    if (deletePicture)
                        (a.Picture, a.PictureType) = (null, null);
                    else if (form != null && memory.Length == 0)
                        return Error(ctx, 400, "no_picture", "The multipart upload holds no file.");
                    else if (form != null)
                        (a.Picture, a.PictureType, a.PictureVersion) = (memory.ToArray(), form.Files[0].ContentType, a.PictureVersion + 1);
                    else
                        UpdateProfile(a, body);
                    return Reply(ctx, store.Profile(a));
                });
            });
            app.MapGet("/user/{id:int}/picture", (int id) =>
            {
                lock (store)
                    return store.Find(id)?.Picture is byte[] picture
                        ? Results.Bytes(picture, store.Find(id).PictureType ?? "application/octet-stream")
                        : Results.NotFound();
            });

            app.MapGet("/user/me/onboarding", (HttpContext ctx, string category) =>
                Auth(ctx, store, a => Reply(ctx, store.Onboarding(a, category))));
            app.MapPost("/user/me/onboarding", async (HttpContext ctx) =>
            {
                var body = await Body(ctx);
                return Auth(ctx, store, a =>
                {
                    var category = Text(body, "category");
                    var status = Text(body, "status");
                    if (!store.Catalogue["onboarding"].AsArray().Any(c => (string)c["category"] == category))
                        return Error(ctx, 404, "unknown_category", $"There is no onboarding category '{category}'.");
                    if (!Store.OnboardingStatuses.Contains(status))
                        return Error(ctx, 400, "unknown_status", "The status is one of " + string.Join(", ", Store.OnboardingStatuses) + ".");
                    a.Onboarding[category] = status;
                    return Reply(ctx, store.Onboarding(a, null));
                });
            });

            app.MapGet("/user/me/privacy", (HttpContext ctx) => Auth(ctx, store, a => Reply(ctx, store.Privacy(a))));
            app.MapPost("/user/me/privacy", async (HttpContext ctx) =>
            {
                var body = await Body(ctx);
                return Auth(ctx, store, a =>
                {
                    var key = Text(body, "key");
                    if (!Store.PrivacyKeys.Contains(key) || !bool.TryParse(Text(body, "value"), out var value))
                        return Error(ctx, 400, "bad_setting", "Send a key (" + string.Join(", ", Store.PrivacyKeys) + ") and a value true or false.");
                    a.Privacy[key] = value;
                    return Reply(ctx, store.Privacy(a));
                });
            });
        }

        static void UpdateProfile(Account a, JsonObject body)
        {
            string S(string key, string old) => body.ContainsKey(key) ? Text(body, key) : old;
            int I(string key, int old) => int.TryParse(Text(body, key), out var v) ? v : old;
            (a.FirstName, a.LastName, a.Sex, a.Country, a.MobilePhone, a.SubStatus) = (S("first_name", a.FirstName),
                S("last_name", a.LastName), S("sex", a.Sex), S("country", a.Country), S("mobile_phone", a.MobilePhone), S("sub_status", a.SubStatus));
            (a.Weight, a.Height) = (I("weight", a.Weight), I("height", a.Height));
            if (body.ContainsKey("birth_date"))
                a.BirthDate = DateTimeOffset.TryParse(Text(body, "birth_date"), out var d) ? d : null;
        }

        static void MapContent(WebApplication app, Store store)
        {
            app.MapGet("/exercise", (HttpContext ctx) => Auth(ctx, store, a => Reply(ctx, store.Catalogue["exercises"])));
            app.MapGet("/exercise/size", (HttpContext ctx) => Auth(ctx, store, a => Results.Text(store.MediaSize("exercises").ToString())));
            app.MapGet("/device/size", (HttpContext ctx) => Auth(ctx, store, a => Results.Text(store.MediaSize("devices").ToString())));
            app.MapGet("/device", (HttpContext ctx, string name, string type) => Auth(ctx, store, a =>
            {
                var devices = store.Catalogue["devices"].AsArray();
                if (name == null && type == null)
                    return Reply(ctx, devices);
                var found = devices.FirstOrDefault(d => (name == null || (string)d["name"] == name) && (type == null || (string)d["type"] == type));
                return found == null ? Error(ctx, 404, "unknown_device", $"There is no device '{name}'.") : Reply(ctx, found);
            }));
            app.MapGet("/is_cached_data_update_required", (HttpContext ctx, string timestamp) => Auth(ctx, store, a =>
            {
                var since = DateTimeOffset.TryParse(timestamp, out var t) ? t : DateTimeOffset.MinValue;
                return Reply(ctx, store.Catalogue["updated"].AsObject().ToDictionary(p => p.Key, p => DateTimeOffset.Parse((string)p.Value) > since));
            }));
            app.MapGet("/media/{name}", (string name) =>
            {
                var path = Path.Combine(store.MediaFolder, Path.GetFileName(name));
                var type = Path.GetExtension(name) switch { ".png" => "image/png", ".mp4" => "video/mp4", _ => "application/octet-stream" };
                return File.Exists(path) ? Results.File(path, type) : Results.NotFound();
            });

            // Statistics: the app uploads event-log entries ({"statistic_id", "date", "value", ...}) and restores them by date.
            app.MapPost("/event", async (HttpContext ctx) =>
            {
                JsonNode body;
                try { body = await JsonNode.ParseAsync(ctx.Request.Body); }
                catch (JsonException) { body = null; }
                var entries = (body as JsonArray)?.OfType<JsonObject>().ToList();
                return Auth(ctx, store, a =>
                {
                    if (entries == null || entries.Any(e => !DateTimeOffset.TryParse(Text(e, "date"), out _)))
                        return Error(ctx, 400, "bad_entries", "Send an array of entries, each with a date.");
                    foreach (var e in entries)
                        a.Events[DateTimeOffset.Parse(Text(e, "date")).UtcDateTime.ToString("o") + "|" + Text(e, "statistic_id")] = (JsonObject)e.DeepClone();
                    return Reply(ctx, new { Stored = entries.Count, Total = a.Events.Count });
                });
            });
            app.MapGet("/statistic/GetDataForLastWeek/{date}/{days:int}", (HttpContext ctx, string date, int days) => Auth(ctx, store, a =>
            {
                if (!DateTimeOffset.TryParse(Uri.UnescapeDataString(date), out var end))
                    return Error(ctx, 400, "bad_date", "The date is not readable.");
                var to = end.UtcDateTime.Date.AddDays(1);
                var from = to.AddDays(-Math.Max(days, 1));
                return Reply(ctx, a.Events.Values.Where(e => DateTimeOffset.Parse(Text(e, "date")) is var d && d >= from && d < to));
            }));

            app.MapGet("/firmware", (HttpContext ctx) => Reply(ctx, Firmware(store)));
            app.MapGet("/firmware/{id:int}/file", (int id) =>
                id == (int)store.Catalogue["firmware"]["id"] ? Results.Bytes(store.FirmwareImage, "application/octet-stream", "firmware.bin") : Results.NotFound());
            app.MapGet("/is_update_required/{serial}", (HttpContext ctx, string serial, string firmware_version) => Auth(ctx, store, a =>
            {
                store.Devices.TryGetValue(serial, out var device);
                var current = firmware_version ?? (device?.Owner == a.Id ? device.FirmwareVersion : null);
                if (current == null)
                    return Error(ctx, 404, "unknown_device", "The clip is not registered to this account and no firmware_version was given.");
                var latest = (string)store.Catalogue["firmware"]["version"];
                return Reply(ctx, new { UpdateRequired = CompareVersions(current, latest) < 0, CurrentVersion = current, LatestVersion = latest, Firmware = Firmware(store) });
            }));
        }

        static JsonObject Firmware(Store store)
        {
            var info = store.Catalogue["firmware"].DeepClone().AsObject();
            info["url"] = $"{{base}}firmware/{info["id"]}/file";
            return info;
        }

        static int CompareVersions(string a, string b) =>
            Version.TryParse(a, out var va) && Version.TryParse(b, out var vb) ? va.CompareTo(vb) : string.CompareOrdinal(a, b);

        static void MapCommunity(WebApplication app, Store store)
        {
            // Newest first; afterDateUtc pages back to the items older than it.
            app.MapGet("/feed", (HttpContext ctx, int? count, DateTimeOffset? afterDateUtc) => Auth(ctx, store, a =>
                Reply(ctx, store.Feed.OrderByDescending(f => DateTimeOffset.Parse((string)f["date"]))
                    .Where(f => afterDateUtc == null || DateTimeOffset.Parse((string)f["date"]) < afterDateUtc)
                    .Take(count ?? 20))));
            app.MapPost("/feed", async (HttpContext ctx) =>
            {
                var body = await Body(ctx);
                return Auth(ctx, store, a =>
                {
                    if (string.IsNullOrWhiteSpace(Text(body, "title")))
                        return Error(ctx, 400, "no_title", "A post needs a title.");
                    var post = new JsonObject { ["type"] = "post", ["date"] = DateTimeOffset.UtcNow.ToString("o"), ["title"] = Text(body, "title"), ["text"] = Text(body, "text") ?? "" };
                    store.AddFeedId(post, store.Feed.Count + 1);
                    store.Feed.Add(post);
                    return Reply(ctx, post, 201);
                });
            });

            app.MapGet("/user", (HttpContext ctx, string name) => Auth(ctx, store, a =>
            {
                if (string.IsNullOrWhiteSpace(name))
                    return Reply(ctx, Array.Empty<object>());
                var found = store.Accounts.Where(o => o != a && o.Privacy["community_visibility"] &&
                    new[] { o.UserName, o.FullName, o.Email }.Any(s => s?.Contains(name.Trim(), StringComparison.OrdinalIgnoreCase) == true));
                return Reply(ctx, found.Take(20).Select(o => store.Person(o, a)));
            }));
            app.MapGet("/user/me/friends", (HttpContext ctx) => Auth(ctx, store, a => Reply(ctx, store.Friendlist(a))));
            // One call requests or accepts; with ?action=delete it deletes a friend or declines/withdraws a request.
            app.MapPost("/user/me/friends/{friendId:int}", (HttpContext ctx, int friendId) => Auth(ctx, store, a =>
            {
                var other = store.Find(friendId);
                if (other == null || other == a)
                    return Error(ctx, 404, "unknown_user", "There is no such user.");
                if (ctx.Request.Query["action"] == "delete")
                {
                    a.Friends.Remove(other.Id); other.Friends.Remove(a.Id);
                    a.Requested.Remove(other.Id); other.Requested.Remove(a.Id);
                }
                else if (other.Requested.Remove(a.Id))
                {
                    a.Friends.Add(other.Id); other.Friends.Add(a.Id);
                }
                else if (!a.Friends.Contains(other.Id))
                    a.Requested.Add(other.Id);
                return Reply(ctx, store.Friendlist(a));
            }));
        }

        static void MapDevices(WebApplication app, Store store)
        {
            // Status answers: registered, already_registered (own clip), registered_to_other_user (409), unregistered, not_found (404).
            app.MapGet("/user/me/device", (HttpContext ctx) =>
                Auth(ctx, store, a => Reply(ctx, store.Devices.Values.Where(d => d.Owner == a.Id).Select(store.UserDevice))));
            app.MapPost("/user/me/device", async (HttpContext ctx) =>
            {
                var body = await Body(ctx);
                return Auth(ctx, store, a =>
                {
                    var serial = Text(body, "device_id");
                    if (string.IsNullOrWhiteSpace(serial))
                        return Error(ctx, 400, "no_device_id", "Send the clip's device_id.");
                    if (store.Devices.TryGetValue(serial, out var device) && device.Owner != a.Id)
                        return Reply(ctx, new { Status = "registered_to_other_user" }, 409);
                    var status = device == null ? "registered" : "already_registered";
                    device ??= store.Devices[serial] = new Device { Id = ++store.DeviceIds, Owner = a.Id, Serial = serial, RegisteredAt = DateTimeOffset.UtcNow };
                    device.FirmwareVersion = Text(body, "firmware_version") ?? device.FirmwareVersion;
                    return Reply(ctx, new { Status = status, Device = store.UserDevice(device) });
                });
            });
            app.MapPost("/user/me/device/{serial}/unregister", (HttpContext ctx, string serial) => Auth(ctx, store, a =>
            {
                if (!store.Devices.TryGetValue(serial, out var device))
                    return Reply(ctx, new { Status = "not_found" }, 404);
                if (device.Owner != a.Id)
                    return Reply(ctx, new { Status = "registered_to_other_user" }, 409);
                store.Devices.Remove(serial);
                return Reply(ctx, new { Status = "unregistered" });
            }));
        }
    }
}
