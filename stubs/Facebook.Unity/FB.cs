/*
 * Stand-in for the Facebook SDK (Facebook.Unity): app events are logged with their values; as a
 * sign-in stand-in nobody is signed in, so refreshing the access token answers with an error; the
 * app was opened from no link, so the app link answers carry none. No Facebook server is reached.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public interface IAccessTokenRefreshResult : IResult
    {
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }
    }

    class Result : IAccessTokenRefreshResult, IAppLinkResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public string Url { get; set; }
    }

    public static class FB
    {
        public static string AppId => "YOUR_FACEBOOK_APP_ID";

        public static void Init() => Engine.Log("facebook: initialized " + AppId);

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
            => Engine.Log("facebook: event " + logEvent + (valueToSum == null ? "" : " " + valueToSum)
                + (parameters == null ? "" : " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}"));

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback) => callback(NoLink());

        static Result NoLink() => new Result { Url = "", RawResult = "{\"url\":\"\"}" };

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
                => callback(new Result { Error = "No user is signed in" });

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback) => callback(NoLink());
        }
    }
}
