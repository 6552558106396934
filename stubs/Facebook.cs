// Plain stand-in of the Facebook SDK for Unity, a sign-in service: the user accepts each login
// (unless the host has them cancel), and a small Graph stand-in keeps what is posted under its
// path. Json hands its parsing on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST
    }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IAppInviteResult : IResult
    {
    }

    class Result : ILoginResult, IGraphResult, IAppInviteResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; } = "";
        public bool Cancelled { get; set; }
        public Texture2D Texture { get; set; }
    }

    public class AccessToken
    {
        // Settable by the host: a session already on the device.
        public static AccessToken CurrentAccessToken { get; set; }

        public string UserId { get; set; }
        public IEnumerable<string> Permissions { get; set; }
    }

    public static class Utilities
    {
        public static string ToCommaSeparateList(IEnumerable<string> list)
        {
            return string.Join(",", list);
        }
    }

    public static class FB
    {
        static readonly Dictionary<string, Dictionary<string, string>> graph = new Dictionary<string, Dictionary<string, string>>();

        // Stand-in setting, set by the host or a test: the user cancels the login dialog.
        public static bool cancelLogin;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>
        /// Stand-in only: no session, no init, nothing posted.
        /// </summary>
        public static void Reset()
        {
            IsInitialized = cancelLogin = false;
            AccessToken.CurrentAccessToken = null;
            graph.Clear();
        }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            LogIn(permissions, callback);
        }

        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (cancelLogin)
            {
                callback(new Result { Cancelled = true, RawResult = "{\"cancelled\":true}" });
                return;
            }
            AccessToken token = AccessToken.CurrentAccessToken;
            List<string> granted = token == null ? new List<string>() : token.Permissions.ToList();
            granted.AddRange(permissions.Except(granted));
            AccessToken.CurrentAccessToken = new AccessToken { UserId = token?.UserId ?? "1", Permissions = granted };
            callback(new Result { RawResult = JsonSerializer.Serialize(new { user_id = AccessToken.CurrentAccessToken.UserId, permissions = granted }) });
        }

        /// <summary>
        /// A POST keeps its form under the path (the query without its "?..." part); a GET answers
        /// with the JSON of what the path holds. Without a login: an Error and no RawResult.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
        {
            if (!IsLoggedIn)
            {
                callback(new Result { Error = "An active access token must be used to query information about the current user." });
                return;
            }
            string path = query.Split('?')[0];
            if (method == HttpMethod.POST)
            {
                graph[path] = new Dictionary<string, string>(formData ?? new Dictionary<string, string>());
                callback(new Result { RawResult = "{\"success\":true}" });
                return;
            }
            graph.TryGetValue(path, out Dictionary<string, string> held);
            callback(new Result
            {
                RawResult = JsonSerializer.Serialize(held ?? new Dictionary<string, string>()),
                Texture = path.EndsWith("/picture") ? new Texture2D { name = path } : null
            });
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
            {
                callback(new Result { RawResult = JsonSerializer.Serialize(new { app_link_url = appLinkUrl.ToString(), preview_image_url = previewImageUrl.ToString() }) });
            }
        }
    }
}

namespace Facebook.MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// A JSON object comes back as a Dictionary of string to object, an array as a List of
        /// objects, a string as a string, a whole number as a long, another number as a double;
        /// text that is not JSON, as null.
        /// </summary>
        public static object Deserialize(string json)
        {
            try
            {
                using JsonDocument document = JsonDocument.Parse(json);
                return Value(document.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Value(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    return element.EnumerateObject().ToDictionary(property => property.Name, property => Value(property.Value));
                case JsonValueKind.Array:
                    return element.EnumerateArray().Select(Value).ToList();
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.TryGetInt64(out long whole) ? whole : element.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return element.GetBoolean();
                default:
                    return null;
            }
        }
    }
}
