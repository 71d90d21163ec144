using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does (its scenes and prefabs), against the server stand-in started
/// in-process on loopback, with PlayerPrefs in a file of the test's own, and steps its frames.
/// </summary>
static class Play
{
	public static readonly GameServer Server = StartServer();
	public static readonly List<string> Output = new List<string>();
	static readonly HttpClient _Http = new HttpClient();
	static readonly string _Prefs = Path.Combine(Path.GetTempPath(), "PlayerPrefs-tests.json");

	static GameServer StartServer()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// An unsupported device language: the first language of the list, Korean.
		Environment.SetEnvironmentVariable("LANG", "C");
		Engine.Printed += line => Output.Add(line);
		GameServer server = new GameServer(Path.Combine(AppContext.BaseDirectory, "settings.json"));
		server.Start();
		return server;
	}

	// Starts from Ready; a new device has no saved login, so the title shows the login popup.
	public static void Start(bool newDevice = true)
	{
		if(newDevice)
		{
			File.Delete(_Prefs);
			SystemInfo.deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
		}
		Engine.Reset();
		AdColony.Ads.Reset();
		Output.Clear();
		PlayerPrefs.Path = _Prefs;
		Scenes.Register();
		SceneManager.LoadSceneAsync("Ready");
		Until(() => Scene == "Title" && SingleTon<TableMgr>.Instance.GetLanguageCnt() > 0);
	}

	// A new guest logged in, on the title at the prologue: loaded, with no episode running.
	public static void LoggedIn()
	{
		Start();
		Tap("LoginMgr", "Click_Guest");
		Until(() => Shown("PrologueMgr"));
	}

	// A new guest through the login popup, the prologue and the starter gacha, into the first episode.
	public static void NewPlayer()
	{
		LoggedIn();
		Tap("PrologueMgr", "Click_Close");
		Until(() => Scene == "Episode" && Shown("PublicUIMgr"));
	}

	public static string Scene { get { return SceneManager.GetActiveScene().name; } }
	public static PlayerMgr Player { get { return SingleTon<PlayerMgr>.Instance; } }
	public static GameServer.Player OnServer { get { return Server.GetPlayer(Player.GetIDX()); } }

	// What another device sends: a post of the game's protocol straight to the server.
	public static void Post(string page, string json)
	{
		FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { { "Data", CryptUtil.AESEncryptString(json, Scenes.NetworkKey) } });
		_Http.PostAsync(Server.Url + page + ".php", form).Result.EnsureSuccessStatusCode();
	}

	// A popup's UI is showing.
	public static bool Shown(string popup)
	{
		return Scenes.Find(popup + "/Visible") != null;
	}

	// What the server holds in a row of one of the player's tables, or -1 without that row.
	public static double Row(string table, string key, int index, string field)
	{
		GameServer.Player player = OnServer;
		Dictionary<string, double> row = player == null ? null : player.Rows[table].Find(r => r[key] == index);
		return row == null ? -1 : row[field];
	}

	public static void Until(Func<bool> done, float seconds = 60f)
	{
		Assert.True(Engine.RunUntil(done, seconds), "timed out; engine said:\n" + string.Join("\n", Output));
	}

	public static void Run(float seconds)
	{
		Engine.Run(seconds);
	}

	// A touch on an active object's button.
	public static void Tap(string path, string method)
	{
		Assert.Null(Scenes.Tap(path, method));
		Run(0.1f);
	}

	public static string Label(string path)
	{
		return Scenes.Find(path).GetComponent<UILabel>().text;
	}
}
