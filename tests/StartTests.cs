using System.Globalization;
using UnityEngine;
using Xunit;

public class StartTests
{
	// Ready loads the config and moves to Title; Title loads prefs and tables and checks the clock,
	// on a device whose numbers have a decimal comma.
	[Fact]
	public void ReadyThenTitleLoadsConfigPrefsAndTables()
	{
		// The server stand-in starts first, as its start sets the invariant culture.
		Assert.NotNull(Play.Server);
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			Play.Start();

			Assert.Equal("Title", Play.Scene);
			Assert.Equal("http://127.0.0.1:8642/", SingleTon<ConfigMgr>.Instance.GetUrl());
			Assert.StartsWith("Copyright", Play.Label("Copyright"));
			Assert.Equal("None", SingleTon<PrefsMgr>.Instance.GetLoginType());
			Assert.Equal(9, SingleTon<TableMgr>.Instance.GetHeroCnt());
			Assert.Equal("확인", SingleTon<TableMgr>.Instance.GetLanguage(null, 0));
			Assert.Equal(1.8f, SingleTon<TableMgr>.Instance.GetHeroRange(0));
			// No saved login: the login popup; the server's clock agrees, so no clock popup.
			Play.Run(1f);
			Assert.True(Play.Shown("LoginMgr"));
			Assert.False(Play.Shown("OneButtonMgr"));
		}
		finally
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		// A stored language below the list falls back as one above it does.
		PlayerPrefs.SetInt("Language", -1);
		Play.Start(false);
		Assert.Equal(0, SingleTon<PrefsMgr>.Instance.GetLanguage());
	}

	// Each login button saves its type and id and logs in; a saved login logs in directly.
	[Theory]
	[InlineData("Click_Guest", "Guest")]
	[InlineData("Click_Google", "Google")]
	[InlineData("Click_Facebook", "Facebook")]
	public void LoginPopupThenSavedLogin(string button, string type)
	{
		Play.Start();
		Play.Tap("LoginMgr", button);
		Play.Until(() => Play.Shown("PrologueMgr"));

		Assert.False(Play.Shown("LoginMgr"));
		Assert.False(Play.Shown("WaitingMgr"));
		Assert.Equal(type, SingleTon<PrefsMgr>.Instance.GetLoginType());
		Assert.Equal(type, Play.OnServer.Type);
		Assert.Equal(SingleTon<PrefsMgr>.Instance.GetLoginID(), Play.OnServer.ID);
		if(type == "Guest")
		{
			Assert.Equal(SystemInfo.deviceUniqueIdentifier, Play.OnServer.ID);
		}

		int idx = Play.Player.GetIDX();
		Play.Start(false);
		Play.Until(() => Play.Shown("PrologueMgr"));
		Assert.False(Play.Shown("LoginMgr"));
		Assert.Equal(idx, Play.Player.GetIDX());
	}

	// The prologue, then the starter gacha of the three heroes, then the first episode; the
	// prologue is seen once.
	[Fact]
	public void PrologueThenStarterGachaThenFirstEpisode()
	{
		Play.Start();
		Play.Tap("LoginMgr", "Click_Guest");
		Play.Until(() => Play.Shown("PrologueMgr"));
		Assert.Equal("프롤로그", Play.Label("PrologueMgr/Visible/Label0"));

		Play.Tap("PrologueMgr", "Click_Close");
		Assert.True(Play.Shown("GachaMgr"));
		Assert.NotNull(Scenes.Find("GachaMgr/Visible/Item2"));
		Assert.Null(Scenes.Find("GachaMgr/Visible/Item3"));
		Play.Until(() => Play.Scene == "Episode");
		Assert.False(Play.Shown("GachaMgr"));
		Assert.Equal(1, Play.OnServer.P["P_Prologue"]);
		Assert.Equal(1, Play.Player.GetEpisode(true));
		Assert.Equal(new[] { 0, 1, 2 }, new[] { Play.Player.GetHeroIDX(1), Play.Player.GetHeroIDX(2), Play.Player.GetHeroIDX(3) });

		Play.Start(false);
		Play.Until(() => Play.Scene == "Episode");
		Assert.False(Play.Shown("PrologueMgr"));
	}

	// An outdated version, maintenance, a blocked player, a second device and a wrong clock.
	[Fact]
	public void ServerChecks()
	{
		GameServer.ServerSettings settings = Play.Server.Settings;
		try
		{
			settings.Version = 2;
			Play.Start();
			Play.Until(() => Play.Shown("OneButtonMgr"));
			Assert.Equal(SingleTon<TableMgr>.Instance.GetLanguage(null, 6), Play.Label("OneButtonMgr/Visible/Label1"));
			Play.Tap("OneButtonMgr", "Click_Close");
			Assert.Contains("OpenURL: " + SingleTon<ConfigMgr>.Instance.GetStore(), Play.Output);
			Assert.True(Engine.QuitRequested);
			settings.Version = 1;

			settings.Maintenance = 1;
			Play.Start();
			Play.Until(() => Play.Shown("OneButtonMgr"));
			Assert.Equal(SingleTon<TableMgr>.Instance.GetLanguage(null, 4), Play.Label("OneButtonMgr/Visible/Label1"));
			settings.Maintenance = 0;

			settings.TimeOffset = 120;
			Play.Start();
			Play.Until(() => Play.Shown("OneButtonMgr"));
			Assert.Equal(SingleTon<TableMgr>.Instance.GetLanguage(null, 7), Play.Label("OneButtonMgr/Visible/Label1"));
			settings.TimeOffset = 0;

			Play.NewPlayer();
			string device = SystemInfo.deviceUniqueIdentifier;
			settings.Blocked.Add(Play.Player.GetIDX());
			Play.Start(false);
			Play.Until(() => Play.Shown("OneButtonMgr"));
			Assert.Equal(SingleTon<TableMgr>.Instance.GetLanguage(null, 5), Play.Label("OneButtonMgr/Visible/Label1"));
			settings.Blocked.Clear();

			// The same account logs in on another device; this one's next post quits.
			Play.Start(false);
			Play.Until(() => Play.Scene == "Episode");
			Play.Post("Login", string.Format("{{\"Version\": 1, \"UUID\": \"device2\", \"Type\": \"Guest\", \"ID\": \"{0}\"}}", device));
			Assert.False(Engine.QuitRequested);
			Play.Player.SetName("Someone");
			Play.Until(() => Engine.QuitRequested);
		}
		finally
		{
			settings.Version = 1;
			settings.Maintenance = 0;
			settings.TimeOffset = 0;
			settings.Blocked.Clear();
		}
	}
}
