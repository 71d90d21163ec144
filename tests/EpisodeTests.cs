using System.Reflection;
using UnityEngine;
using Xunit;

public class EpisodeTests
{
	static EpisodeMgr Episode { get { return SingleTon<EpisodeMgr>.Instance; } }
	static UnitMgr Units { get { return SingleTon<UnitMgr>.Instance; } }

	// Ready, walk, fight; kills give EXP and gems and a level-up popup; the phases run out and
	// the next episode starts; all heroes down restarts the episode.
	[Fact]
	public void EpisodeLoop()
	{
		Play.NewPlayer();
		EpisodeMgr first = Episode;
		Assert.Equal(EpisodeMgr.GameState.Ready, first.GetState());
		Assert.Equal(3, Units.GetHeroCnt());
		Play.Until(() => first.GetState() == EpisodeMgr.GameState.Walk);
		Play.Until(() => first.GetState() == EpisodeMgr.GameState.Battle);
		Assert.Equal(2, Units.GetEnemyCnt());
		Play.Until(() => Units.GetEnemyCnt() == 0);
		Assert.Equal(2, Play.Player.GetItem(1));
		Assert.Equal(4, Play.Player.GetEXP());

		Play.Until(() => Play.Shown("LVMgr"));
		Assert.Equal(2, Play.Player.GetLV());
		Assert.Equal("Lv 2", Play.Label("LVMgr/Visible/Label1"));
		Play.Until(() => Episode != first && Episode.GetState() == EpisodeMgr.GameState.Ready);
		Assert.Equal(2, Play.Player.GetEpisode(true));
		Assert.Equal(5, Play.Player.GetItem(1));
		Assert.StartsWith("스테이지 2", Play.Label("EpisodeUIMgr/Label4"));
		Play.Until(() => Play.OnServer.P["P_Episode"] == 2 && Play.Row("Item", "I_IDX", 1, "I_Value") == 5 && Play.OnServer.P["P_LV"] == 2);

		EpisodeMgr second = Episode;
		Play.Until(() => second.GetState() == EpisodeMgr.GameState.Battle);
		for(int i = 0; i < 3; i++)
		{
			Units.GetHero(i).SetDamage(100000);
		}
		Play.Until(() => Episode != second && Episode.GetState() == EpisodeMgr.GameState.Ready);
		Assert.Equal(2, Play.Player.GetEpisode(true));
		Assert.Equal(3, Units.GetHeroCnt());
	}

	// The skill works only in battle and is covered while cooling down; a hero button focuses
	// the camera on that hero.
	[Fact]
	public void SkillAndHeroButton()
	{
		Play.NewPlayer();
		// The login starts the cooldown; its cover keeps the touch off the button.
		Assert.Equal("EpisodeUIMgr/Skill is under its cover", Scenes.Tap("EpisodeUIMgr/Skill", "Click_Skill"));
		// Its 20 s have run out.
		typeof(PlayerMgr).GetField("_CoolTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Play.Player, 0d);
		Play.Run(0.1f);
		Play.Tap("EpisodeUIMgr/Skill", "Click_Skill");
		Assert.Equal(0d, Play.Player.GetCoolTime());
		Assert.Null(Scenes.Find("EffectMgr/SkillEffect0(Clone)"));

		Play.Until(() => Episode.GetState() == EpisodeMgr.GameState.Battle);
		Play.Tap("EpisodeUIMgr/Skill", "Click_Skill");
		Assert.True(Play.Player.GetCoolTime() > 0d);
		Assert.NotNull(Scenes.Find("EffectMgr/SkillEffect0(Clone)"));
		Assert.Equal("EpisodeUIMgr/Skill is under its cover", Scenes.Tap("EpisodeUIMgr/Skill", "Click_Skill"));
		// Three hits of level x 10 on each enemy (the slimes have no defence).
		Play.Run(0.6f);
		Assert.Contains(Scenes.Labels(Scenes.Find("EffectMgr")), line => line.EndsWith("Label: 10"));

		Play.Tap("EpisodeUIMgr/BtnHero1", "OnClick");
		Assert.Same(Units.GetHero(1), SingleTon<CameraMgr>.Instance.GetFocus());

		// A hit that kills one enemy still reaches the next one.
		EpisodeMgr first = Episode;
		Play.Until(() => Episode != first && Episode.GetState() == EpisodeMgr.GameState.Battle && Units.GetEnemyCnt() == 2);
		Play.Player.SetLV(SingleTon<TableMgr>.Instance.GetEXPCnt());
		Units.Skill();
		Assert.Equal(0, Units.GetEnemyCnt());
	}
}
