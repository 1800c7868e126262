// Stand-in for the Facebook SDK (Facebook.Unity): log in as the user GAME_USER names; the login is refused when it is empty.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public interface ILoginResult { }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; private set; }
        public string UserId { get; private set; }

        internal static void LogIn(string userId) { CurrentAccessToken = string.IsNullOrEmpty(userId) ? null : new AccessToken { UserId = userId }; }
    }

    public static class FB
    {
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            AccessToken.LogIn(Environment.GetEnvironmentVariable("GAME_USER"));
            if (callback != null) callback(new LoginResult());
        }

        class LoginResult : ILoginResult { }
    }
}
