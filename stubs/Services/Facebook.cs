// Stand-in for the Facebook SDK (Facebook.Unity), the sign-in service, not Facebook's code.
// Init calls back initialised; a log-in signs in the user of the PLAYER_USER_ID / PLAYER_USER_NAME
// settings and calls back; sharing and requests print what they would post; users' pictures are
// blank placeholder PNGs of the size the picture address asks for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BigGustave;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }

        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IShareResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    internal class Result : ILoginResult, IShareResult, IAppRequestResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; internal set; }

        public string TokenString { get; internal set; }

        public IEnumerable<string> Permissions { get; internal set; }

        /// <summary>The user name behind a token this stand-in issued, for the game-server stand-in.</summary>
        internal static readonly Dictionary<string, string> Issued = new Dictionary<string, string>();
        internal string UserName;
    }

    public static class FB
    {
        static FB()
        {
            World.ResetHooks += () =>
            {
                IsInitialized = false;
                AccessToken.CurrentAccessToken = null;
            };
        }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            // onHideUnity is ignored here. The real SDK calls it when its own views cover the
            // game.
            IsInitialized = true;
            World.Print("[Facebook] initialised");
            if (onInitComplete != null)
                onInitComplete();
        }

        public static void ActivateApp()
        {
            World.Print("[Facebook] app activated");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // No log-in dialog opens, and the sign-in always succeeds, never cancelled or failed.
            // With the real SDK the user may cancel or the log-in may fail.
            var userId = Setting("PLAYER_USER_ID", "1001");
            var token = new AccessToken
            {
                UserId = userId,
                UserName = Setting("PLAYER_USER_NAME", "Player"),
                TokenString = Guid.NewGuid().ToString("N"),
                Permissions = new List<string>(permissions)
            };
            AccessToken.Issued[token.TokenString] = userId + "\n" + token.UserName;
            AccessToken.CurrentAccessToken = token;
            World.Print("[Facebook] signed in as " + token.UserName + " (" + userId + ") with " + string.Join(", ", permissions));
            if (callback != null)
                callback(new Result { AccessToken = token });
        }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback = null)
        {
            // Nothing is posted and no share dialog opens. The callback always gets a result with
            // no error that is not cancelled.
            World.Print("[Facebook] would post to the feed: " + linkName + " / " + linkCaption + " / " + link);
            if (callback != null)
                callback(new Result());
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            // No request dialog opens, and the callback always reports success.
            World.Print("[Facebook] would send the request \"" + title + "\": " + message);
            if (callback != null)
                callback(new Result());
        }

        /// <summary>
        /// A user's picture at https://graph.facebook.com/ID/picture?…&amp;width=W&amp;height=H: a blank
        /// placeholder PNG of that size; null for an address it can't read.
        /// </summary>
        internal static byte[] Picture(Uri address)
        {
            var path = address.AbsolutePath.Trim('/').Split('/');
            var query = HttpUtility.ParseQueryString(address.Query);
            int width, height;
            if (path.Length != 2 || path[1] != "picture" || !path[0].All(char.IsDigit)
                || !int.TryParse(query["width"], out width) || width < 1
                || !int.TryParse(query["height"], out height) || height < 1)
                return null;
            return PngBuilder.Create(width, height, false).Save();
        }

        private static string Setting(string name, string fallback)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
