using UnityEngine;
using Xunit;

// The three tabs of the main panel.
public class PanelTests
{
	// A quest is bought and upgraded with gems; the next quest waits for its stage; each
	// period pays gems.
	[Fact]
	public void QuestsBuyUpgradeGateAndPay()
	{
		Play.NewPlayer();
		Play.Player.SetItem(1, 10);
		// A locked row hides its buy button: the Unlock header buys the first level.
		Assert.Equal("PublicUIMgr/QuestScroll/Grid/0/Obj0/Buy is not showing", Scenes.Tap("PublicUIMgr/QuestScroll/Grid/0/Obj0/Buy", "Click_Buy"));
		Play.Tap("PublicUIMgr", "Click_QuestUP");
		Assert.Equal(1, Play.Player.GetQuestLV(0));
		Assert.Equal(7, Play.Player.GetItem(1));
		Play.Tap("PublicUIMgr/QuestScroll/Grid/0/Obj0/Buy", "Click_Buy");
		Assert.Equal(2, Play.Player.GetQuestLV(0));
		Assert.Equal(3, Play.Player.GetItem(1));
		Assert.Equal("Lv 2", Play.Label("PublicUIMgr/QuestScroll/Grid/0/Label1"));
		Play.Tap("PublicUIMgr/QuestScroll/Grid/0/Obj0/Buy", "Click_Buy");
		Assert.Equal(2, Play.Player.GetQuestLV(0));

		Play.Tap("PublicUIMgr", "Click_QuestUP");
		Assert.Equal(string.Format(SingleTon<TableMgr>.Instance.GetLanguage(null, 371), 2), Play.Label("OneButtonMgr/Visible/Label1"));
		Assert.Equal(0, Play.Player.GetQuestLV(1));

		// One period of 10 s has passed: 1 + 2 x 3 / 2 gems.
		Play.Player.SetQuest(0, 2, Play.Player.GetQuestTime(0) - 10);
		Play.Run(0.1f);
		Assert.Equal(7, Play.Player.GetItem(1));
		Play.Until(() => Play.Row("Quest", "Q_IDX", 0, "Q_LV") == 2 && Play.Row("Item", "I_IDX", 1, "I_Value") == 7);
	}

	// +1 and +10 hero levels at their prices; a hero unlocks with 30 shards, not 29, and takes
	// the empty slot.
	[Fact]
	public void HeroLevelsUnlockAndSlot()
	{
		Play.NewPlayer();
		Play.Player.SetItem(1, 500);
		Play.Tap("PublicUIMgr", "Click_Hero");
		Assert.Equal("7", Play.Label("PublicUIMgr/HeroScroll/Grid/0/Label6"));
		Play.Tap("PublicUIMgr/HeroScroll/Grid/0", "Click_LVUP");
		Assert.Equal(2, Play.Player.GetHeroLV(0));
		Assert.Equal(493, Play.Player.GetItem(1));
		Play.Tap("PublicUIMgr", "Click_Lv10");
		Play.Tap("PublicUIMgr/HeroScroll/Grid/0", "Click_LVUP");
		Assert.Equal(12, Play.Player.GetHeroLV(0));
		Assert.Equal(313, Play.Player.GetItem(1));

		Play.Tap("PublicUIMgr/HeroScroll/Grid/3", "Click_Change");
		Assert.True(Play.Shown("HeroListMgr"));
		Play.Player.SetItem(6, 29);
		Play.Tap("HeroListMgr/Scroll/Grid/3", "Click_Get");
		Assert.Equal(0, Play.Player.GetHeroLV(3));
		Play.Player.SetItem(6, 1);
		Play.Tap("HeroListMgr/Scroll/Grid/3", "Click_Get");
		Assert.Equal(1, Play.Player.GetHeroLV(3));
		Assert.Equal(0, Play.Player.GetItem(6));

		Play.Tap("HeroListMgr/Scroll/Grid/3", "Click_Change");
		Assert.Equal(4, Play.Player.GetHeroSlot(3));
		Play.Until(() => Play.Scene == "Episode" && SingleTon<UnitMgr>.Instance.GetHeroCnt() == 4);
		Play.Until(() => Play.Row("Hero", "H_IDX", 3, "H_Slot") == 4 && Play.Row("Hero", "H_IDX", 0, "H_LV") == 12);
	}

	// Normal and premium attributes rise with their currency, and stop at the max and without
	// enough currency.
	[Fact]
	public void AttributesStopAtMaxAndWithoutCurrency()
	{
		Play.NewPlayer();
		int attack = Play.Player.GetHeroAttack(0);
		Play.Tap("PublicUIMgr", "Click_Attribute");
		Play.Player.SetItem(0, 150);
		Play.Tap("PublicUIMgr/AttributeScroll/Grid/0", "Click_Buy");
		Assert.Equal(1, Play.Player.GetAttributeLV(1, 0));
		Assert.Equal(50, Play.Player.GetItem(0));
		Assert.Equal(attack + 2, Play.Player.GetHeroAttack(0));
		Play.Tap("PublicUIMgr/AttributeScroll/Grid/0", "Click_Buy");
		Assert.Equal(1, Play.Player.GetAttributeLV(1, 0));

		Play.Tap("PublicUIMgr", "Click_Premium");
		Play.Player.SetItem(2, 1000);
		for(int i = 0; i < 6; i++)
		{
			Play.Tap("PublicUIMgr/AttributeScroll/Grid/0", "Click_Buy");
		}
		Assert.Equal(5, Play.Player.GetAttributeLV(0, 0));
		Assert.Equal(1000 - 5 - 11 - 17 - 23 - 29, Play.Player.GetItem(2));
		Play.Until(() => Play.OnServer.Rows["Attribute"].Exists(r => r["A_PriceType"] == 0 && r["A_LV"] == 5));
	}
}
