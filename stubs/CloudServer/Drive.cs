// Stands in for Google Drive's REST API v3 as 005 GoogleDriveService calls it: files and folders kept in a
// folder on disk (an index file plus one content file per Drive file), listed and searched with the `q` query
// forms the client sends, uploaded through a resumable session, updated with PATCH, downloaded with alt=media,
// deleted. Every call needs a bearer token that OAuthStore issued.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace CloudServer
{
    public class DriveFile
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string MimeType { get; set; }
        public List<string> Parents { get; set; } = new List<string>();
        public DateTime CreatedTime { get; set; }
        public DateTime ModifiedTime { get; set; }
        public bool Trashed { get; set; }
        public long Size { get; set; }
    }

    public class DriveStore
    {
        public const string FolderMimeType = "application/vnd.google-apps.folder";
        public const string Root = "root";

        private readonly object _lock = new object();
        private readonly string _indexPath;
        private readonly string _contentDir;
        private readonly List<DriveFile> _files;
        private readonly Dictionary<string, DriveFile> _sessions = new Dictionary<string, DriveFile>();

        public DriveStore(string dir)
        {
            _indexPath = Path.Combine(dir, "files.json");
            _contentDir = Path.Combine(dir, "content");
            Directory.CreateDirectory(_contentDir);
            _files = JsonFile.Load<List<DriveFile>>(_indexPath);
        }

        public List<DriveFile> Find(Func<DriveFile, bool> match)
        {
            lock (_lock)
            {
                return _files.Where(match).ToList();
            }
        }

        public DriveFile Get(string id)
        {
            return Find(file => file.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// A new file's metadata, not yet stored; null when a parent is no folder of this drive.
        /// </summary>
        public DriveFile NewFile(JsonNode metadata, string contentType)
        {
            var parents = (metadata?["parents"] as JsonArray)?.Select(node => (string)node).ToList() ?? new List<string>();
            if (parents.Count == 0)
            {
                // A file with no parents gets the literal id root here, and its parents field
                // shows root. Drive instead stores and returns the real id of the user's root
                // folder and accepts root only as an alias.
                parents.Add(Root);
            }
            if (parents.Any(parent => parent != Root && Get(parent)?.MimeType != FolderMimeType))
            {
                return null;
            }
            string mimeType = (string)metadata?["mimeType"];
            if (string.IsNullOrEmpty(mimeType))
            {
                mimeType = string.IsNullOrEmpty(contentType) || contentType.StartsWith("*/*") ? "application/octet-stream" : contentType;
            }
            return new DriveFile { Id = NewId(), Name = (string)metadata?["name"] ?? "Untitled", MimeType = mimeType, Parents = parents };
        }

        /// <summary>
        /// Stores the file with the given content (none for a folder or an empty file).
        /// </summary>
        public async Task<DriveFile> Create(DriveFile file, Stream content)
        {
            file.Size = await WriteContent(file.Id, content);
            file.CreatedTime = file.ModifiedTime = DateTime.UtcNow;
            lock (_lock)
            {
                _files.Add(file);
                Save();
            }
            return file;
        }

        public async Task<DriveFile> Update(DriveFile file, Stream content)
        {
            long size = await WriteContent(file.Id, content);
            lock (_lock)
            {
                file.Size = size;
                file.ModifiedTime = DateTime.UtcNow;
                Save();
            }
            return file;
        }

        /// <summary>
        /// Deletes the file, and for a folder everything in it, as Drive does.
        /// </summary>
        public void Delete(DriveFile file)
        {
            lock (_lock)
            {
                var gone = new List<DriveFile> { file };
                for (int i = 0; i < gone.Count; i++)
                {
                    gone.AddRange(_files.Where(child => child.Parents.Contains(gone[i].Id) && !gone.Contains(child)));
                }
                foreach (var item in gone)
                {
                    _files.Remove(item);
                    File.Delete(ContentPath(item.Id));
                }
                Save();
            }
        }

        public string ContentPath(string id)
        {
            return Path.Combine(_contentDir, id);
        }

        public string OpenSession(DriveFile file)
        {
            string sessionId = NewId();
            lock (_lock)
            {
                _sessions[sessionId] = file;
            }
            return sessionId;
        }

        public DriveFile TakeSession(string sessionId)
        {
            lock (_lock)
            {
                return sessionId != null && _sessions.Remove(sessionId, out var file) ? file : null;
            }
        }

        private async Task<long> WriteContent(string id, Stream content)
        {
            string temp = ContentPath(id) + ".tmp";
            await using (var target = File.Create(temp))
            {
                if (content != null)
                {
                    await content.CopyToAsync(target);
                }
            }
            long size = new FileInfo(temp).Length;
            File.Move(temp, ContentPath(id), true);
            return size;
        }

        private void Save()
        {
            JsonFile.Save(_indexPath, _files);
        }

        private static string NewId()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(14)).ToLowerInvariant();
        }
    }

    public static class DriveEndpoints
    {
        private static readonly string[] DefaultFields = { "kind", "id", "name", "mimeType" };
        private static readonly string[] AllFields = { "kind", "id", "name", "mimeType", "parents", "createdTime", "modifiedTime", "trashed", "size" };

        public static void Map(WebApplication app, DriveStore drive, OAuthStore oauth)
        {
            var api = app.MapGroup("").AddEndpointFilter(async (context, next) =>
            {
                string header = context.HttpContext.Request.Headers.Authorization.ToString();
                bool valid = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) && oauth.IsValidAccessToken(header.Substring(7).Trim());
                return valid ? await next(context) : Error(401, "Request had invalid authentication credentials. Expected an OAuth 2 access token issued by this server.");
            });

            api.MapGet("/drive/v3/files", (string q, string fields) =>
            {
                Func<DriveFile, bool> match;
                try
                {
                    match = DriveQuery.Parse(q);
                }
                catch (FormatException e)
                {
                    return Error(400, "Invalid Value: q. " + e.Message);
                }
                // All matches come back in one response, with no nextPageToken, and pageSize is
                // not read. Drive, by contrast, pages its list results.
                return Results.Json(ListJson(drive.Find(match), fields));
            });

            api.MapPost("/drive/v3/files", async (HttpRequest request, string fields) =>
            {
                var file = drive.NewFile(await ReadJson(request), null);
                return file == null ? Error(404, "File not found: parent folder.") : Results.Json(FileJson(await drive.Create(file, null), fields));
            });

            api.MapGet("/drive/v3/files/{fileId}", (string fileId, string alt, string fields) =>
            {
                var file = drive.Get(fileId);
                if (file == null)
                {
                    return Error(404, "File not found: " + fileId + ".");
                }
                if (alt != "media")
                {
                    return Results.Json(FileJson(file, fields));
                }
                // Only folders are refused here. Drive also refuses alt=media for Google Docs
                // editor files, which must be exported instead.
                return file.MimeType == DriveStore.FolderMimeType
                    ? Error(403, "Only files with binary content can be downloaded.")
                    : Results.File(drive.ContentPath(fileId), file.MimeType);
            });

            api.MapDelete("/drive/v3/files/{fileId}", (string fileId) =>
            {
                var file = drive.Get(fileId);
                if (file == null)
                {
                    return Error(404, "File not found: " + fileId + ".");
                }
                drive.Delete(file);
                return Results.NoContent();
            });

            // Resumable upload: the first request (metadata) opens a session and answers with its Location; the
            // second one (PUT as Drive expects, or POST as GoogleDriveService sends) carries the bytes.
            api.MapMethods("/upload/drive/v3/files", new[] { "POST", "PUT" }, async (HttpRequest request, string uploadType, string upload_id, string fields) =>
            {
                if (upload_id != null)
                {
                    var pending = drive.TakeSession(upload_id);
                    return pending == null ? Error(404, "No open upload session " + upload_id + ".")
                        : Results.Json(FileJson(await drive.Create(pending, request.Body), fields));
                }
                if (uploadType != "resumable")
                {
                    // Drive also serves uploadType=media and uploadType=multipart; this stub
                    // answers both with 400.
                    return Error(400, "Only uploadType=resumable is served here.");
                }
                var file = drive.NewFile(await ReadJson(request), request.Headers["X-Upload-Content-Type"]);
                if (file == null)
                {
                    return Error(404, "File not found: parent folder.");
                }
                string sessionId = drive.OpenSession(file);
                request.HttpContext.Response.Headers.Location =
                    request.Scheme + "://" + request.Host + request.PathBase + "/upload/drive/v3/files?uploadType=resumable&upload_id=" + sessionId;
                return Results.Ok();
            });

            // Update of a file's content, the body being the new bytes.
            api.MapMethods("/upload/drive/v3/files/{fileId}", new[] { "PATCH" }, async (HttpRequest request, string fileId, string fields) =>
            {
                var file = drive.Get(fileId);
                // uploadType is not read here, and only the content changes. Drive's upload PATCH
                // can also carry new metadata in a multipart body, but here such a body would be
                // stored whole as the file's content.
                return file == null ? Error(404, "File not found: " + fileId + ".") : Results.Json(FileJson(await drive.Update(file, request.Body), fields));
            });
        }

        private static async Task<JsonNode> ReadJson(HttpRequest request)
        {
            try
            {
                return await JsonNode.ParseAsync(request.Body);
            }
            catch (System.Text.Json.JsonException)
            {
                return null;
            }
        }

        private static IResult Error(int code, string message)
        {
            return Results.Json(new { error = new { code, message } }, statusCode: code);
        }

        /// <summary>
        /// A file list with the parts that `fields` asks for, e.g. "files(id,name,modifiedTime)"; as Drive does,
        /// without `fields` each file has only kind, id, name and mimeType.
        /// </summary>
        private static JsonObject ListJson(List<DriveFile> files, string fields)
        {
            var top = new List<string> { "kind", "incompleteSearch", "files" };
            string fileFields = null;
            if (fields != null)
            {
                top = SplitFields(fields);
                int index = top.FindIndex(part => part.StartsWith("files("));
                if (index >= 0)
                {
                    fileFields = top[index].Substring(6).TrimEnd(')');
                    top[index] = "files";
                }
                else if (top.Contains("*") || top.Contains("files"))
                {
                    fileFields = "*";
                    top.Add("files");
                }
            }
            var list = new JsonObject();
            if (top.Contains("*") || top.Contains("kind"))
            {
                list["kind"] = "drive#fileList";
            }
            if (top.Contains("*") || top.Contains("incompleteSearch"))
            {
                list["incompleteSearch"] = false;
            }
            if (top.Contains("files"))
            {
                list["files"] = new JsonArray(files.Select(file => (JsonNode)FileJson(file, fileFields)).ToArray());
            }
            return list;
        }

        private static JsonObject FileJson(DriveFile file, string fields)
        {
            var wanted = fields == null ? DefaultFields.ToList() : SplitFields(fields);
            if (wanted.Contains("*"))
            {
                wanted = AllFields.ToList();
            }
            var all = new Dictionary<string, JsonNode>
            {
                ["kind"] = "drive#file",
                ["id"] = file.Id,
                ["name"] = file.Name,
                ["mimeType"] = file.MimeType,
                ["parents"] = new JsonArray(file.Parents.Select(parent => (JsonNode)parent).ToArray()),
                ["createdTime"] = file.CreatedTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                ["modifiedTime"] = file.ModifiedTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                ["trashed"] = file.Trashed,
                ["size"] = file.Size.ToString()
            };
            var json = new JsonObject();
            // Field names that are not known are dropped silently. Drive answers an invalid field
            // selection with 400.
            foreach (string field in wanted.Where(all.ContainsKey))
            {
                json[field] = all[field];
            }
            return json;
        }

        // Splits "a,b(c,d),e" at the commas outside parentheses.
        private static List<string> SplitFields(string fields)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i <= fields.Length; i++)
            {
                if (i == fields.Length || (fields[i] == ',' && depth == 0))
                {
                    parts.Add(fields.Substring(start, i - start).Trim());
                    start = i + 1;
                }
                else if (fields[i] == '(')
                {
                    depth++;
                }
                else if (fields[i] == ')')
                {
                    depth--;
                }
            }
            return parts.Where(part => part.Length > 0).ToList();
        }
    }

    /// <summary>
    /// Drive's search language, the part the app's queries use: terms joined by "and", each one of
    /// 'ID' in parents | name = 'X' | name != 'X' | mimeType = 'X' | mimeType != 'X' | trashed = true|false.
    /// </summary>
    public static class DriveQuery
    {
        /// <summary>
        /// Only terms joined by and are parsed. Drive's own query language also has or, not,
        /// parentheses and operators such as contains, and each of these ends in a FormatException
        /// here, which the list endpoint turns into 400.
        /// </summary>
        public static Func<DriveFile, bool> Parse(string q)
        {
            var terms = new List<Func<DriveFile, bool>>();
            if (string.IsNullOrWhiteSpace(q))
            {
                return file => true;
            }
            var tokens = Tokenize(q);
            int i = 0;
            while (true)
            {
                terms.Add(Term(tokens, ref i));
                if (i == tokens.Count)
                {
                    break;
                }
                if (!tokens[i].Equals("and", StringComparison.OrdinalIgnoreCase))
                {
                    throw new FormatException("Expected \"and\" at \"" + tokens[i] + "\".");
                }
                i++;
            }
            return file => terms.All(term => term(file));
        }

        private static Func<DriveFile, bool> Term(List<string> tokens, ref int i)
        {
            if (i + 3 > tokens.Count)
            {
                throw new FormatException("Incomplete term.");
            }
            string first = tokens[i], op = tokens[i + 1], value = tokens[i + 2];
            i += 3;
            if (first.StartsWith("'") && op == "in" && value == "parents")
            {
                string parent = first.Substring(1);
                return file => file.Parents.Contains(parent);
            }
            bool equal = op == "=";
            if (!equal && op != "!=")
            {
                throw new FormatException("Operator \"" + op + "\" is not served here.");
            }
            switch (first)
            {
                case "name" when value.StartsWith("'"):
                    return file => (file.Name == value.Substring(1)) == equal;
                case "mimeType" when value.StartsWith("'"):
                    return file => (file.MimeType == value.Substring(1)) == equal;
                case "trashed" when value == "true" || value == "false":
                    return file => (file.Trashed == (value == "true")) == equal;
                default:
                    throw new FormatException("Term \"" + first + " " + op + " " + value + "\" is not served here.");
            }
        }

        // Quoted strings come out as ' followed by their unescaped text; words and operators as they are.
        private static List<string> Tokenize(string q)
        {
            var tokens = new List<string>();
            int i = 0;
            while (i < q.Length)
            {
                char c = q[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '\'')
                {
                    var text = new System.Text.StringBuilder("'");
                    for (i++; i < q.Length && q[i] != '\''; i++)
                    {
                        if (q[i] == '\\' && i + 1 < q.Length)
                        {
                            i++;
                        }
                        text.Append(q[i]);
                    }
                    if (i == q.Length)
                    {
                        throw new FormatException("Unterminated string.");
                    }
                    i++;
                    tokens.Add(text.ToString());
                }
                else if (c == '=' || (c == '!' && i + 1 < q.Length && q[i + 1] == '='))
                {
                    tokens.Add(c == '=' ? "=" : "!=");
                    i += c == '=' ? 1 : 2;
                }
                else if (char.IsLetterOrDigit(c) || c == '_')
                {
                    int start = i;
                    while (i < q.Length && (char.IsLetterOrDigit(q[i]) || q[i] == '_'))
                    {
                        i++;
                    }
                    tokens.Add(q.Substring(start, i - start));
                }
                else
                {
                    throw new FormatException("Unexpected \"" + c + "\".");
                }
            }
            return tokens;
        }
    }
}
