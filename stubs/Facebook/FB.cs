// Stand-in for the Facebook SDK's Facebook.Unity.FB and AccessToken: initialises at once; nobody is logged in
// unless a test sets AccessToken.CurrentAccessToken.
using System;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsInitialized { get; set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(Action onInitComplete)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void LogOut() { AccessToken.CurrentAccessToken = null; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; set; }
		public string TokenString { get; private set; }
		public AccessToken(string tokenString) { TokenString = tokenString; }
	}
}
