// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB and its result types). There is no
// Facebook here: Init succeeds and calls back, a sign-in answers "cancelled, not logged in", and
// token refresh and app-link requests answer with an error and no data.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IAccessTokenRefreshResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }
    }

    public class AccessToken
    {
        public string TokenString { get; private set; }
        public string UserId { get; private set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return false; }
        }

        /// <summary>
        /// The callback runs at once, inside Init, and onHideUnity and authResponse are ignored;
        /// the real SDK finishes initialising asynchronously.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>
        /// This does nothing here, while the real SDK logs an app activation event.
        /// </summary>
        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            if (callback != null)
            {
                callback(new Result(null, true));
            }
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            if (callback != null)
            {
                callback(new Result("No app link: not logged in", false));
            }
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                if (callback != null)
                {
                    callback(new Result("Not logged in", false));
                }
            }

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null)
            {
                if (callback != null)
                {
                    callback(new Result("No deferred app link", false));
                }
            }
        }

        sealed class Result : ILoginResult, IAccessTokenRefreshResult, IAppLinkResult
        {
            internal Result(string error, bool cancelled)
            {
                Error = error;
                Cancelled = cancelled;
                RawResult = cancelled ? "{\"cancelled\":true}" : "{\"error\":\"" + error + "\"}";
            }

            public string Error { get; private set; }
            public bool Cancelled { get; private set; }
            public string RawResult { get; private set; }
            public AccessToken AccessToken { get { return null; } }
            public string Url { get { return string.Empty; } }
        }
    }
}
