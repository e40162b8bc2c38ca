// Stand-in for the app's backend server: the website pages the app opens in its web view (register, lost
// password, the legal pages a register form links to, a community post), in plain HTML; and the user manual, a
// one-page PDF.
using System;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace QuataNia.Backend
{
    static class Pages
    {
        /// <summary>The app's own address for its login page; its web view intercepts it.</summary>
        const string AppLogin = "norbetia://app.company.example/login";

        static string E(string text) => WebUtility.HtmlEncode(text ?? "");

        static IResult Html(string title, string body, int status = 200) => Results.Content(
            $"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{E(title)}</title></head><body><h1>{E(title)}</h1>{body}</body></html>",
            "text/html; charset=utf-8", null, status);

        static string Field(string label, string name, string type = "text", string value = null) =>
            $"<p><label>{E(label)}<br><input type=\"{type}\" name=\"{name}\" id=\"{name}\" value=\"{E(value)}\"></label></p>";

        static IResult RegisterForm(string lang, IFormCollection form = null, string error = null) => Html("Create your account",
            (error == null ? "" : $"<p class=\"error\" id=\"error\">{E(error)}</p>") +
            "<form method=\"post\">" +
            Field("First name", "first_name", value: form?["first_name"]) + Field("Last name", "last_name", value: form?["last_name"]) +
            Field("Email", "email", "email", form?["email"]) + Field("Password", "password", "password") +
            $"<p><label><input type=\"checkbox\" name=\"terms\" id=\"terms\" value=\"yes\"> I accept the <a href=\"/{lang}/agb\">terms</a> " +
            $"and the <a href=\"/{lang}/consent-declaration\">consent declaration</a>.</label></p>" +
            "<p><button type=\"submit\" id=\"register\">Register</button></p></form>" +
            $"<p><a href=\"{AppLogin}\" id=\"login\">I have an account: log in</a></p>", error == null ? 200 : 400);

        static IResult LostPasswordForm(string message = null, int status = 200) => Html("Lost your password?",
            (message == null ? "<p>Enter your user name or email address; you get a link to set a new password by email.</p>" : $"<p id=\"message\">{E(message)}</p>") +
            "<form method=\"post\">" + Field("User name or email", "user_login") +
            "<p><button type=\"submit\" id=\"reset\">Get new password</button></p></form>" +
            $"<p><a href=\"{AppLogin}\" id=\"login\">Back to login</a></p>", status);

        /// <summary>A one-page PDF saying "User manual", with its cross-reference table.</summary>
        static byte[] Manual()
        {
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length 42 >>\nstream\nBT /F1 24 Tf 72 760 Td (User manual) Tj ET\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            var pdf = new System.Text.StringBuilder("%PDF-1.4\n");
            var offsets = objects.Select((o, i) => { var at = pdf.Length; pdf.Append($"{i + 1} 0 obj\n{o}\nendobj\n"); return at; }).ToList();
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append($"{o:D10} 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return System.Text.Encoding.ASCII.GetBytes(pdf.ToString());
        }

        public static void Map(WebApplication app, Store store)
        {
            app.MapGet("/{lang:alpha:length(2)}/register", (string lang) => RegisterForm(lang));
            app.MapPost("/{lang:alpha:length(2)}/register", async (HttpContext ctx, string lang) =>
            {
                var form = await ctx.Request.ReadFormAsync();
                Account account;
                string error = null;
                lock (store)
                    account = form["terms"] != "yes" ? null
                        : store.Register(form["email"], form["password"], form["email"], form["first_name"], form["last_name"], out error);
                if (account == null)
                    return RegisterForm(lang, form, error ?? "Please accept the terms.");
                string token;
                lock (store)
                    token = store.IssueToken(account);
                return Results.Redirect($"{ctx.Request.Scheme}://{ctx.Request.Host}/{lang}/register/done?token={Uri.EscapeDataString(token)}");
            });
            app.MapGet("/{lang:alpha:length(2)}/register/done", () =>
                Html("Welcome", "<p>Your account is ready. Go back to the app to continue.</p>"));

            // The app opens it as the lost-password page (?action=lostpassword).
            app.MapGet("/{lang:alpha:length(2)}/login", () => LostPasswordForm());
            app.MapPost("/{lang:alpha:length(2)}/login", async (HttpContext ctx) =>
            {
                var login = (await ctx.Request.ReadFormAsync())["user_login"].ToString().Trim();
                Account account;
                lock (store)
                    account = login.Length == 0 ? null : store.Find(login);
                if (account == null)
                    return LostPasswordForm("There is no account with that user name or email address.", 404);
                var at = account.Email.IndexOf('@');
                return LostPasswordForm($"Check your email: a link to set a new password was sent to {account.Email[0]}***{account.Email.Substring(at)}.");
            });

            app.MapGet("/{lang:alpha:length(2)}/agb", () =>
                Html("Terms of use", "<p>The posture clip and this app give advice on posture; they are not a medical device.</p>"));
            app.MapGet("/{lang:alpha:length(2)}/consent-declaration", () =>
                Html("Consent declaration", "<p>I agree that my posture and activity data are stored for my statistics and shown to the friends I choose.</p>"));
            app.MapGet("/uploads/manual.pdf", () => Results.Bytes(Manual(), "application/pdf"));
            app.MapGet("/community/{id:int}", (int id) =>
            {
                lock (store)
                    return store.Feed.FirstOrDefault(f => (int)f["id"] == id && (string)f["type"] == "post") is var post && post != null
                        ? Html((string)post["title"], $"<p id=\"date\">{E((string)post["date"])}</p><p id=\"text\">{E((string)post["text"])}</p>")
                        : Results.NotFound();
            });
        }
    }
}
