// Stand-in for the Google Play Games and Facebook sign-in plugins (not those SDKs): each signs in the
// machine's user at once with a stable id. Plus empty declarations of the Play Games types that
// src/GooglePlayGames/GooglePlayGames.cs names.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static readonly PlayGamesPlatform _Instance = new PlayGamesPlatform();
		private readonly PlayGamesLocalUser _User = new PlayGamesLocalUser();

		public static PlayGamesPlatform Instance { get { return _Instance; } }
		public ILocalUser localUser { get { return _User; } }

		// Makes Social.Active this platform.
		public static PlayGamesPlatform Activate()
		{
			UnityEngine.Social.Active = _Instance;
			return _Instance;
		}

		// A stable id for the machine's user: prefix plus 16 hex digits.
		internal static string MachineUserId(string prefix)
		{
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(prefix + ":" + Environment.UserName + "@" + Environment.MachineName));
			return prefix + Convert.ToHexString(hash, 0, 8).ToLowerInvariant();
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		private bool _Authenticated;

		public string id { get { return _Authenticated ? PlayGamesPlatform.MachineUserId("g") : "0"; } }
		public bool authenticated { get { return _Authenticated; } }

		public void Authenticate(Action<bool> callback)
		{
			// Sign-in always succeeds here, with no dialog, unlike Play Games, where it can fail
			// or be cancelled.
			_Authenticated = true;
			if (callback != null) callback(true);
		}
	}

	public interface TokenClient { }
}

namespace GooglePlayGames.BasicApi
{
	public enum Gravity { }
	public enum CommonStatusCodes { }
	public struct PlayGamesClientConfiguration { }
	public class PlayerStats { }
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
	public class PendingResult<R> where R : class, Result { }
	public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface PlayerStats { }

	public class Stats_LoadPlayerStatsResultObject : Stats_LoadPlayerStatsResult
	{
		public Com.Google.Android.Gms.Common.Api.Status getStatus() { return null; }
		public PlayerStats getPlayerStats() { return null; }
	}
}

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult { }

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; private set; }
		public string UserId { get; private set; }

		internal static AccessToken LogIn() { return CurrentAccessToken = new AccessToken { UserId = GooglePlayGames.PlayGamesPlatform.MachineUserId("f") }; }
	}

	public static class FB
	{
		private class LoginResult : ILoginResult
		{
			public AccessToken AccessToken { get; set; }
		}

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete = null)
		{
			if (onInitComplete != null) onInitComplete();
		}

		// Signs the machine's user in at once and answers the callback.
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			// The permissions are ignored and the result is never a cancel or an error, unlike the
			// Facebook SDK, whose login dialog the user can decline.
			LoginResult result = new LoginResult { AccessToken = AccessToken.LogIn() };
			if (callback != null) callback(result);
		}
	}
}
