// Stand-in of the Facebook SDK (Facebook.Unity), a sign-in service that is not rebuilt here: it only lets
// the game's scripts run. Signing in signs in the local user whose first name is in the environment
// variable FB_FIRST_NAME; with none set the dialog is cancelled. Nothing leaves this machine.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate ();
    public delegate void HideUnityDelegate (bool isUnityShown);
    public delegate void FacebookDelegate<T> (T result) where T : IResult;

    public enum HttpMethod { GET }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
    }

    public interface IGraphResult : IResult { Texture2D Texture { get; } }

    public interface ILoginResult : IResult { }

    public interface IShareResult : IResult { }

    class Result : IGraphResult, ILoginResult, IShareResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string RawResult { get { return Error; } }
        public Texture2D Texture { get; set; }
    }

    public static class FB
    {
        private static HideUnityDelegate onHide;
        private static string user;

        public static bool IsLoggedIn { get { return user != null; } }

        public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            onHide = onHideUnity;
            onInitComplete ();
        }

        // The dialog covers the game and uncovers it again; without a name it is cancelled
        public static void LogInWithReadPermissions (IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            onHide (false);
            string name = Environment.GetEnvironmentVariable ("FB_FIRST_NAME");
            user = string.IsNullOrEmpty (name) ? null : name;
            onHide (true);
            callback (new Result ());
        }

        public static void API (string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData)
        {
            if (!IsLoggedIn) callback (new Result { Error = "Nobody is logged in" });
            else if (query.StartsWith ("/me/picture")) callback (new Result { Texture = new Texture2D (128, 128) });
            else callback (new Result { ResultDictionary = new Dictionary<string, object> { { "first_name", user } } });
        }

        public static void LogOut () { user = null; }

        public static void FeedShare (string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            callback (new Result { Error = IsLoggedIn ? null : "Nobody is logged in" });
        }
    }
}
