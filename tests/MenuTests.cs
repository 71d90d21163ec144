/*
 * Drives the popups of the main panel and the episode screen through the test helpers. Each test
 * starts with Play.NewPlayer, then either sets player values directly or taps a named object's
 * handler. It then checks the player's values, the labels shown and the rows saved on the server.
 * Play.Until is used wherever a result depends on later frames or on a server answer, and Play.Run
 * where a short stretch of play is enough before a check.
 */
using UnityEngine;
using Xunit;

// The popups opened from the main panel and the episode screen.
public class MenuTests
{
	static TableMgr Tables { get { return SingleTon<TableMgr>.Instance; } }

	// Spending and the stage reached advance achievements; a full one lights the badge and
	// is claimed once.
	[Fact]
	public void AchievementsProgressClaimAndBadge()
	{
		Play.NewPlayer();
		Assert.Null(Scenes.Find("AchieveMgr/New"));
		int goal = Tables.GetAchieveMax(0, 1, Play.Player.GetAchieveNum(0, 1));
		// Gems (item 1) are topped up first, so the negative SetItem that follows is a spend of
		// exactly goal; the values of groups 0, 1 and 2 at index 1 each count that spend.
		Play.Player.SetItem(1, 1000);
		Play.Player.SetItem(1, -goal);
		Assert.Equal(goal, Play.Player.GetAchieveValue(0, 1));
		Assert.Equal(goal, Play.Player.GetAchieveValue(1, 1));
		Assert.Equal(goal, Play.Player.GetAchieveValue(2, 1));
		Play.Run(0.1f);
		Assert.NotNull(Scenes.Find("AchieveMgr/New"));

		Play.Tap("PublicUIMgr", "Click_Achieve");
		int type = Tables.GetAchieveRewardType(0, 1, Play.Player.GetAchieveNum(0, 1));
		// The reward's currency is read before the tap, so the claim can be checked as an increase
		// by exactly the table's reward value.
		double before = Play.Player.GetItem(type);
		Play.Tap("AchieveMgr/Scroll/Grid/1", "Click_Reward");
		Assert.Equal(1, Play.Player.GetAchieveLV(0, 1));
		Assert.Equal(before + Tables.GetAchieveRewardValue(0, 1, Play.Player.GetAchieveNum(0, 1)), Play.Player.GetItem(type));
		// The result popup is closed first so the second tap reaches the row; the level staying at
		// 1 shows that a claimed achievement is not paid twice.
		Play.Tap("OneButtonMgr", "Click_Close");
		Play.Tap("AchieveMgr/Scroll/Grid/1", "Click_Reward");
		Assert.Equal(1, Play.Player.GetAchieveLV(0, 1));

		// SetEpisode adds to the stage, so a new player on stage 1 goes to 5, which is the value
		// the stage achievement at group 2, index 2 reads.
		Play.Player.SetEpisode(4);
		Assert.Equal(5, Play.Player.GetAchieveValue(2, 2));
		Play.Tap("AchieveMgr", "Click_Tab2");
		Play.Tap("AchieveMgr/Scroll/Grid/2", "Click_Reward");
		Assert.Equal(1, Play.Player.GetAchieveLV(2, 2));
		Assert.Equal(string.Format(Tables.GetLanguage(null, 73), 10), Play.Label("AchieveMgr/Scroll/Grid/2/Label0"));
		// Both claims must also reach the server: level 1 in the AchieveAccumulate row at index 2
		// and in the AchieveDaily row at index 1.
		Play.Until(() => Play.Row("AchieveAccumulate", "AA_IDX", 2, "AA_LV") == 1 && Play.Row("AchieveDaily", "AD_IDX", 1, "AD_LV") == 1);
	}

	// The ranking lists the players by stage reached, with the caller's rank.
	[Fact]
	public void RankingListsPlayersAndMyRank()
	{
		// Two players are made so the ranking has at least two rows; the second one, now
		// Play.Player, jumps to stage 100001 and so takes rank 1.
		Play.NewPlayer();
		Play.NewPlayer();
		Play.Player.SetEpisode(100000);
		Play.Tap("PublicUIMgr", "Click_Ranking");
		Play.Until(() => Scenes.Find("RankingMgr/Scroll/Grid/1") != null);
		Assert.Equal("1", Play.Label("RankingMgr/Scroll/Grid/0/Label0"));
		Assert.Equal(Play.Player.GetName(), Play.Label("RankingMgr/Scroll/Grid/0/Label2"));
		Assert.Equal(string.Format(Tables.GetLanguage(null, 218), 100001), Play.Label("RankingMgr/Scroll/Grid/0/Label3"));
		Assert.Equal("2", Play.Label("RankingMgr/Scroll/Grid/1/Label0"));
		// The caller's own rank is shown separately, built from language entry 217 with the rank
		// 1.
		Assert.Equal(string.Format(Tables.GetLanguage(null, 217), 1), Play.Label("RankingMgr/Visible/Label1"));
	}

	// Mail is listed, received once, not listed once expired, and lights the badge.
	[Fact]
	public void MailReceiveOnceExpiryAndBadge()
	{
		Play.NewPlayer();
		Assert.Null(Scenes.Find("MailMgr/New"));
		// The first mail, with 3600, is listed and pays 50 gems; the second, with -1, is the
		// expired one the list must leave out.
		SingleTon<NetworkMgr>.Instance.InsertMail(401, 3600, 1, 50);
		SingleTon<NetworkMgr>.Instance.InsertMail(401, -1, 0, 10);
		Assert.NotNull(Scenes.Find("MailMgr/New"));

		Play.Tap("PublicUIMgr", "Click_Mail");
		Play.Until(() => Scenes.Find("MailMgr/Scroll/Grid/0") != null);
		// Opening the mail popup clears the badge even though one mail is still unreceived.
		Assert.Null(Scenes.Find("MailMgr/New"));
		Assert.Null(Scenes.Find("MailMgr/Scroll/Grid/1"));
		Assert.Equal(Tables.GetLanguage(null, 401), Play.Label("MailMgr/Scroll/Grid/0/Label0"));
		double gems = Play.Player.GetItem(1);
		Play.Tap("MailMgr/Scroll/Grid/0", "Click_Receive");
		Assert.Equal(gems + 50, Play.Player.GetItem(1));
		Assert.Null(Scenes.Find("MailMgr/Scroll/Grid/0"));
		Play.Tap("OneButtonMgr", "Click_Close");
		Play.Tap("MailMgr", "Click_Close");

		// Reopening fetches the list again; waiting for the waiting popup to close makes sure the
		// check runs after the answer, so the received mail does not come back.
		Play.Tap("PublicUIMgr", "Click_Mail");
		Play.Until(() => !Play.Shown("WaitingMgr"));
		Assert.Null(Scenes.Find("MailMgr/Scroll/Grid/0"));
	}

	// A valid coupon sends its mails; a used or an unknown one sends none; an empty field does
	// nothing.
	[Fact]
	public void CouponSendsMailsOnce()
	{
		Play.NewPlayer();
		Play.Tap("PublicUIMgr", "Click_Option");
		Play.Tap("OptionMgr", "Click_Coupon");
		// With the field still empty, the tap opens no waiting popup, so nothing is sent.
		Assert.False(Play.Shown("WaitingMgr"));
		// The valid code is entered twice and is followed by an unknown one; each entry waits for
		// its answer before the next.
		foreach(string code in new[] { "G0000000000000001", "G0000000000000001", "X0000000000000009" })
		{
			Scenes.Find("OptionMgr/Visible/Coupon").GetComponent<UIInput>().value = code;
			Play.Tap("OptionMgr", "Click_Coupon");
			Play.Until(() => !Play.Shown("WaitingMgr"));
		}
		Play.Tap("OptionMgr", "Click_Close");

		// Exactly two rows are listed, both from the first use of the valid code; the repeat and
		// the unknown code add none.
		Play.Tap("PublicUIMgr", "Click_Mail");
		Play.Until(() => Scenes.Find("MailMgr/Scroll/Grid/1") != null);
		Assert.Null(Scenes.Find("MailMgr/Scroll/Grid/2"));
		Assert.Equal(Tables.GetLanguage(null, 400), Play.Label("MailMgr/Scroll/Grid/0/Label0"));
		Assert.Equal("100", Play.Label("MailMgr/Scroll/Grid/0/Label1"));
		Assert.Equal("1A", Play.Label("MailMgr/Scroll/Grid/1/Label1"));
	}

	// Language, sliders, copying the account, logout and deleting the account.
	[Fact]
	public void Options()
	{
		Play.NewPlayer();
		Play.Tap("PublicUIMgr", "Click_Option");
		Play.Tap("OptionMgr", "Click_Language");
		// One tap on Language moves the setting to 1, after which the option, panel and episode
		// labels read in English.
		Assert.Equal(1, SingleTon<PrefsMgr>.Instance.GetLanguage());
		Assert.Equal("Options", Play.Label("OptionMgr/Visible/Label0"));
		Assert.Equal("Quests", Play.Label("PublicUIMgr/Visible/Tab0"));
		Assert.StartsWith("Stage 1", Play.Label("EpisodeUIMgr/Label4"));

		// The effects are checked after 0.1 s of play: the BGM volume and its saved pref follow
		// Slider0, and Slider2 at full gives a field of view of 40.
		Scenes.Find("OptionMgr/Visible/Slider0").GetComponent<UISlider>().value = 0.2f;
		Scenes.Find("OptionMgr/Visible/Slider2").GetComponent<UISlider>().value = 1f;
		Play.Run(0.1f);
		Assert.Equal(0.2f, SingleTon<SystemMgr>.Instance._BGM[1].volume);
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("BGM"));
		Assert.Equal(40f, SingleTon<CameraMgr>.Instance._Camera.fieldOfView);

		Play.Tap("OptionMgr", "Click_Copy");
		Assert.Equal("Guest," + SystemInfo.deviceUniqueIdentifier, UniClipboard.GetText());

		// The account index is kept to show that logout leaves the server account in place and
		// that a later guest login finds the same one.
		int idx = Play.Player.GetIDX();
		Play.Tap("OptionMgr", "Click_Logout");
		Play.Until(() => Play.Scene == "Title" && Play.Shown("LoginMgr"));
		Assert.Equal("None", SingleTon<PrefsMgr>.Instance.GetLoginType());
		Assert.NotNull(Play.Server.GetPlayer(idx));

		Play.Tap("LoginMgr", "Click_Guest");
		Play.Until(() => Play.Scene == "Episode" && Play.Shown("PublicUIMgr"));
		Assert.Equal(idx, Play.Player.GetIDX());
		Play.Tap("PublicUIMgr", "Click_Option");
		// Withdrawing asks for confirmation through TwoButtonMgr; accepting removes the player
		// from the server and resets the saved login type.
		Play.Tap("OptionMgr", "Click_Out");
		Play.Tap("TwoButtonMgr", "Click_Accept");
		Play.Until(() => Play.Scene == "Title" && Play.Shown("LoginMgr"));
		Assert.Null(Play.Server.GetPlayer(idx));
		Assert.Equal("None", PlayerPrefs.GetString("LoginType"));
	}

	// The nickname changes; an empty field keeps it.
	[Fact]
	public void PlayerInfoNickname()
	{
		Play.NewPlayer();
		string name = Play.Player.GetName();
		Play.Tap("EpisodeUIMgr", "Click_PlayerInfo");
		UIInput input = Scenes.Find("PlayerInfoMgr/Visible/Name").GetComponent<UIInput>();
		Assert.Equal(name, input.value);
		// Submitting an empty field leaves the old name unchanged.
		input.value = string.Empty;
		Play.Tap("PlayerInfoMgr", "Click_Submit");
		Assert.Equal(name, Play.Player.GetName());
		input.value = "Rookie";
		Play.Tap("PlayerInfoMgr", "Click_Submit");
		Assert.Equal("Rookie", Play.Label("EpisodeUIMgr/Label2"));
		Play.Until(() => Play.OnServer.Name == "Rookie");

		// An answer that cannot be read does not stop the saves after it.
		NetworkMgr network = SingleTon<NetworkMgr>.Instance;
		string key = network._Key;
		Play.Player.SetName("Veteran");
		// With the wrong key, the answer to the Veteran save cannot be read and an exception line
		// appears in Play.Output; the key is put back before the Champion save.
		network._Key = "another key";
		Play.Until(() => Play.Output.Exists(line => line.Contains("Exception")));
		network._Key = key;
		Play.Player.SetName("Champion");
		Play.Until(() => Play.OnServer.Name == "Champion");
	}

	// Rebirth shows from episode 50; the normal reward adds 1 %, the ad's 10 %, and the player
	// starts over.
	[Fact]
	public void RebirthFromEpisode50()
	{
		Play.NewPlayer();
		Play.Player.SetEpisode(48);
		Play.Run(0.1f);
		Assert.Equal("EpisodeUIMgr/Rebirth is not showing", Scenes.Tap("EpisodeUIMgr/Rebirth", "Click_Rebirth"));
		// SetEpisode adds to the stage: 1 + 48 gives 49, where the button stays hidden, and one
		// more gives 50, where it shows; the rebirth there is worth 51.
		Play.Player.SetEpisode(1);
		Play.Run(0.1f);
		Play.Tap("EpisodeUIMgr/Rebirth", "Click_Rebirth");
		Assert.Equal(string.Format(Tables.GetLanguage(null, 370), 51, 0), Play.Label("RebirthMgr/Visible/Label1"));
		Play.Tap("RebirthMgr", "Click_Rebirth");
		Play.Until(() => Play.Scene == "Episode" && Play.Player.GetEpisode(true) == 1 && Play.Shown("PublicUIMgr"));
		Assert.Equal(51, Play.Player.GetRebirth());

		Play.Player.SetEpisode(149);
		Play.Run(0.1f);
		Play.Tap("EpisodeUIMgr/Rebirth", "Click_Rebirth");
		Play.Tap("RebirthMgr", "Click_AD");
		Play.Until(() => Play.Scene == "Episode" && Play.Player.GetEpisode(true) == 1 && Play.Shown("PublicUIMgr"));
		// The second rebirth from stage 150 adds 151, plus 15 from the ad, which is 10 % of 151 as
		// a whole number, on top of the 51 from the first.
		Assert.Equal(51 + 151 + 15, Play.Player.GetRebirth());
		Assert.Equal(51 + 151 + 15, Play.OnServer.P["P_Rebirth"]);
	}

	// The back key closes the top popup; with none, the quit prompt.
	[Fact]
	public void BackKey()
	{
		Play.NewPlayer();
		Play.Tap("PublicUIMgr", "Click_Store");
		Play.Tap("PublicUIMgr", "Click_Option");
		// Store is opened before Option, so the first Escape closes Option, the second closes
		// Store, and the third, with no popup left, opens the quit prompt.
		Input.PressKey(KeyCode.Escape);
		Play.Run(0.1f);
		Assert.False(Play.Shown("OptionMgr"));
		Assert.True(Play.Shown("StoreMgr"));
		Input.PressKey(KeyCode.Escape);
		Play.Run(0.1f);
		Assert.False(Play.Shown("StoreMgr"));
		Input.PressKey(KeyCode.Escape);
		Play.Run(0.1f);
		Assert.True(Play.Shown("QuitMgr"));
		Play.Tap("QuitMgr", "Click_Accept");
		Assert.True(Engine.QuitRequested);
	}
}
