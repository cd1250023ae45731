// Stand-in for the Facebook SDK sign-in service (not Facebook): login succeeds with the profile in
// the environment (FB_USER_ID and FB_USER_NAME) and answers an error without them, as a cancelled
// login does; /me answers that profile and /me/picture a blank 128x128 texture.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result);
    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IGraphResult : IResult
    {
        IDictionary<string, object> ResultDictionary { get; }
        Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult { }

    public interface IAppInviteResult : IResult { }

    class Result : IGraphResult, ILoginResult, IAppRequestResult, IAppInviteResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public Texture2D Texture { get; set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        static string UserId { get { return Environment.GetEnvironmentVariable("FB_USER_ID"); } }
        static string UserName { get { return Environment.GetEnvironmentVariable("FB_USER_NAME"); } }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Only logs here; the SDK's ActivateApp records an app-activation event with Facebook.
        /// </summary>
        public static void ActivateApp() { Debug.Log("FB: app activated"); }

        /// <summary>
        /// The permissions are ignored here, while the SDK asks the user for them in its login
        /// dialog.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IsLoggedIn = !string.IsNullOrEmpty(UserId) && !string.IsNullOrEmpty(UserName);
            callback?.Invoke(new Result { Error = IsLoggedIn ? null : "Login cancelled" });
        }

        public static void LogOut() { IsLoggedIn = false; }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            var result = new Result();
            if (!IsLoggedIn) result.Error = "Not logged in";
            else if (query.StartsWith("/me/picture")) result.Texture = new Texture2D(128, 128, TextureFormat.RGB24, false);
            else if (query.StartsWith("/me")) result.ResultDictionary = new Dictionary<string, object> { { "id", UserId }, { "name", UserName } };
            else result.Error = "Unknown query " + query;
            callback?.Invoke(result);
        }

        /// <summary>
        /// Sends nothing; recipients, filters, data and the limit are ignored, and success depends
        /// only on IsLoggedIn.
        /// </summary>
        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            Debug.Log("FB: app request \"" + title + "\": " + message);
            callback?.Invoke(new Result { Error = IsLoggedIn ? null : "Not logged in" });
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
            {
                Debug.Log("FB: app invite " + appLinkUrl);
                callback?.Invoke(new Result { Error = IsLoggedIn ? null : "Not logged in" });
            }
        }
    }
}
