// Stand-in for the servers the Basic app calls, which can't be had here (one small ASP.NET Core program):
//  - the access-code check (the app's licence check) that 007 AuthenticationManager.ValidateAccessCode calls:
//    GET /api/Authentications/{accessCode}/{deviceId}. It ALWAYS refuses; no valid code exists anywhere.
//  - Google Drive's REST API v3 as 005 GoogleDriveService calls it, with its OAuth 2 authorize and token
//    endpoints (Drive.cs, OAuthStore.cs). Sign-in is not rebuilt: the authorize page redirects back at once.
//  - the company cloud's patient/document sync that 005 CloudSyncManager reaches through IWebClient (SyncStore.cs).
//  - the version check behind Foundation.Core's IVersionCheckManager.StartServerBackendCheck.
// Start: dotnet run --project stubs/CloudServer --urls http://127.0.0.1:PORT [--data-dir PATH]
// The data folder (--data-dir, or the CLOUDSERVER_DATA_DIR environment variable; default ~/.basic-cloudserver)
// holds the Drive files, the issued tokens, the synced patients/documents and versions.json.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using CloudServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

var builder = WebApplication.CreateBuilder(args);
string dataDir = builder.Configuration["data-dir"] ?? Environment.GetEnvironmentVariable("CLOUDSERVER_DATA_DIR");
if (string.IsNullOrEmpty(dataDir))
{
    string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
    dataDir = Path.Combine(string.IsNullOrEmpty(home) ? Path.GetTempPath() : home, ".basic-cloudserver");
}
dataDir = Path.GetFullPath(dataDir);
Directory.CreateDirectory(dataDir);

var oauth = new OAuthStore(Path.Combine(dataDir, "oauth.json"));
var drive = new DriveStore(Path.Combine(dataDir, "drive"));
var patients = new SyncStore(Path.Combine(dataDir, "sync", "patients.json"), "patientId");
var documents = new SyncStore(Path.Combine(dataDir, "sync", "documents.json"), "documentId");

var app = builder.Build();
app.Logger.LogInformation("Data folder: {DataDir}", dataDir);

// Access-code check: the licence check stays in force, so every code is refused. HTTP 200 with Status "failure"
// is the answer the app reads as "code not accepted" (LegitimationActivity: Legitimation_Online_Verification_Feedback_Negative).
app.MapGet("/api/Authentications/{accessCode}/{deviceId}", (string accessCode, string deviceId) =>
{
    app.Logger.LogInformation("Access code {AccessCode} from device {DeviceId}: refused", accessCode, deviceId);
    return Results.Json(new
    {
        Status = "failure",
        StatusCode = "403",
        Message = "Access code " + accessCode + " is not accepted for device " + deviceId + ": this stand-in server accepts no access code."
    }, JsonFile.AsWritten);
});

// Version check: versions.json in the data folder, e.g. { "Basic": { "frozen": ["1.0.0"], "outdated": ["1.1.0"] } }.
app.MapGet("/api/version/{appName}/{version}", (string appName, string version) =>
{
    string path = Path.Combine(dataDir, "versions.json");
    var rules = new Dictionary<string, VersionRule>(StringComparer.OrdinalIgnoreCase);
    string text = File.Exists(path) ? File.ReadAllText(path) : "";
    if (text.Trim().Length > 0)
    {
        foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, VersionRule>>(text, JsonFile.Options))
        {
            rules[pair.Key] = pair.Value;
        }
    }
    rules.TryGetValue(appName, out var rule);
    if (rule != null && rule.Frozen.Any(v => VersionRule.Same(v, version)))
    {
        return Results.Json(new { Status = "Frozen", Title = "App locked",
            Message = "Version " + version + " of " + appName + " may no longer be used. Please install the latest version." }, JsonFile.AsWritten);
    }
    if (rule != null && rule.Outdated.Any(v => VersionRule.Same(v, version)))
    {
        return Results.Json(new { Status = "Outdated", Title = "Update available",
            Message = "Version " + version + " of " + appName + " is outdated. Please install the latest version." }, JsonFile.AsWritten);
    }
    return Results.Json(new { Status = "Ok", Title = "", Message = "Version " + version + " of " + appName + " is current." }, JsonFile.AsWritten);
});

// OAuth 2 for Google Drive: the authorize "page" redirects back with a code; the token endpoint exchanges it.
app.MapGet("/oauth2/auth", (HttpRequest request) =>
{
    string clientId = request.Query["client_id"], redirectUri = request.Query["redirect_uri"], state = request.Query["state"];
    if (string.IsNullOrEmpty(clientId) || string.IsNullOrEmpty(redirectUri) || request.Query["response_type"] != "code")
    {
        return Results.BadRequest("client_id, redirect_uri and response_type=code are required.");
    }
    string code = oauth.IssueCode(clientId, redirectUri, request.Query["scope"]);
    string target = redirectUri + (redirectUri.Contains('?') ? "&" : "?") + "code=" + Uri.EscapeDataString(code)
        + (string.IsNullOrEmpty(state) ? "" : "&state=" + Uri.EscapeDataString(state));
    return Results.Redirect(target);
});

app.MapPost("/oauth2/token", async (HttpRequest request) =>
{
    if (!request.HasFormContentType)
    {
        return OAuthStore.Error("invalid_request", "The request must be form-urlencoded.");
    }
    var form = await request.ReadFormAsync();
    switch ((string)form["grant_type"])
    {
        case "authorization_code":
            return oauth.ExchangeCode(form["code"], form["client_id"], form["redirect_uri"]);
        case "refresh_token":
            return oauth.Refresh(form["refresh_token"], form["client_id"]);
        default:
            return OAuthStore.Error("unsupported_grant_type", "grant_type must be authorization_code or refresh_token.");
    }
});

DriveEndpoints.Map(app, drive, oauth);

// Company cloud sync: patients and documents pushed as JSON arrays, pulled by modification time.
foreach (var (name, store) in new[] { ("patients", patients), ("documents", documents) })
{
    app.MapPost("/api/sync/" + name, async (HttpRequest request) =>
    {
        var items = await SyncStore.ReadArray(request);
        if (items == null)
        {
            return Results.BadRequest(new { error = "Body must be a JSON array of objects, each with a non-empty " + store.KeyName + "." });
        }
        app.Logger.LogInformation("Sync: {Name} pushed: {Items}", name, string.Join(", ", items.Select(item => item?.ToJsonString())));
        bool valid = items.All(item => item is JsonObject && !string.IsNullOrEmpty(SyncStore.Key(item, store.KeyName)));
        return valid ? Results.Json(new { stored = store.Upsert(items) })
            : Results.BadRequest(new { error = "Each item needs a non-empty " + store.KeyName + "." });
    });
    app.MapPost("/api/sync/" + name + "/deleted", async (HttpRequest request) =>
    {
        var ids = await SyncStore.ReadArray(request);
        if (ids == null || ids.Any(id => id is not JsonValue || id.GetValueKind() != JsonValueKind.String))
        {
            return Results.BadRequest(new { error = "Body must be a JSON array of ids (strings)." });
        }
        var idList = ids.Select(id => id.GetValue<string>()).ToList();
        if (store == patients)
        {
            documents.DeleteWhere("patientId", idList);
        }
        return Results.Json(new { deleted = store.Delete(idList) });
    });
    app.MapGet("/api/sync/" + name, (string since) =>
    {
        DateTime? after = null;
        if (!string.IsNullOrEmpty(since))
        {
            if (!DateTime.TryParse(since, System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out var parsed))
            {
                return Results.BadRequest(new { error = "since must be a date and time such as 2024-01-31T12:00:00.0000000Z." });
            }
            after = parsed;
        }
        return Results.Json(store.ChangedSince(after, since));
    });
}

app.Run();

namespace CloudServer
{
    /// <summary>
    /// The versions of one app that versions.json marks frozen (locked) or outdated.
    /// </summary>
    public class VersionRule
    {
        public List<string> Frozen { get; set; } = new List<string>();
        public List<string> Outdated { get; set; } = new List<string>();

        /// <summary>
        /// True when both name one version: "1.2" and "1.2.0.0" are the same.
        /// </summary>
        public static bool Same(string a, string b)
        {
            if (Version.TryParse(a, out var va) && Version.TryParse(b, out var vb))
            {
                return Normal(va) == Normal(vb);
            }
            return string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private static Version Normal(Version v)
        {
            return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
        }
    }
}
