using UnityEngine;
using Xunit;

public class StartTests
{
	// Job 1: Ready loads the config and moves to Title; Title loads prefs and tables and checks the clock.
	[Fact]
	public void ReadyThenTitleLoadsConfigPrefsAndTables()
	{
		Play.Start();

		Assert.Equal("Title", Play.Scene);
		Assert.Equal("http://127.0.0.1:8642/", SingleTon<ConfigMgr>.Instance.GetUrl());
		Assert.StartsWith("Copyright", Play.Label("Copyright"));
		Assert.Equal("None", SingleTon<PrefsMgr>.Instance.GetLoginType());
		Assert.Equal(9, SingleTon<TableMgr>.Instance.GetHeroCnt());
		Assert.Equal("확인", SingleTon<TableMgr>.Instance.GetLanguage(null, 0));
		// No saved login: the login popup; the server's clock agrees, so no clock popup.
		Play.Run(1f);
		Assert.NotNull(Scenes.Find("LoginMgr/Visible"));
		Assert.Null(Scenes.Find("OneButtonMgr/Visible"));
	}
}
