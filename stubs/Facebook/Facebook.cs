// Stand-in for the Facebook SDK for Unity 7.x: Init succeeds at once; login and share call back at once with a cancelled result unless a test's own call set the next one.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        bool Cancelled { get; }
        string Error { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    // The result a test hands to FB.NextLoginResult / FB.NextShareResult; UserId is the logged-in user's id.
    public class FBResult : ILoginResult, IShareResult
    {
        public bool Cancelled { get; set; }
        public string Error { get; set; }
        public string RawResult { get; set; } = "";
        public string PostId { get; set; }
        public string UserId { get; set; }
    }

    public class AccessToken
    {
        public string UserId { get; private set; }
        public static AccessToken CurrentAccessToken { get; internal set; }
        internal AccessToken(string userId) { UserId = userId; }
    }

    public sealed class FB
    {
        // Host side: the result of the next login / share call (consumed by it); null means cancelled.
        public static FBResult NextLoginResult;
        public static FBResult NextShareResult;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            FBResult r = Take(ref NextLoginResult);
            if (!r.Cancelled && string.IsNullOrEmpty(r.Error)) AccessToken.CurrentAccessToken = new AccessToken(r.UserId);
            callback?.Invoke(r);
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            callback?.Invoke(Take(ref NextShareResult));
        }

        static FBResult Take(ref FBResult next)
        {
            FBResult r = next ?? new FBResult { Cancelled = true };
            next = null;
            return r;
        }

        public static void Reset()
        {
            NextLoginResult = null;
            NextShareResult = null;
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
        }
    }
}
