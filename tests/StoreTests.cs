using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
	static void Buy(string row)
	{
		Play.Tap("StoreMgr/Scroll/Grid/" + row, "OnClick");
		Assert.True(Play.Shown("TwoButtonMgr"));
		Play.Tap("TwoButtonMgr", "Click_Accept");
	}

	// A currency row after the confirm popup, and not without the currency; the ad row; a money
	// row grants nothing (unpaid), nor does a purchase whose signature does not verify.
	[Fact]
	public void CurrencyAdAndMoneyRows()
	{
		Play.NewPlayer();
		Play.Tap("EpisodeUIMgr", "Click_Item0");
		Assert.Equal(SingleTon<TableMgr>.Instance.GetLanguage(null, 128), Play.Label("StoreMgr/Visible/Label0"));
		Buy("0");
		Assert.Equal(0, Play.Player.GetItem(0));
		Play.Player.SetItem(1, 10);
		Buy("0");
		Assert.Equal(1000, Play.Player.GetItem(0));
		Assert.Equal(0, Play.Player.GetItem(1));
		Assert.True(Play.Shown("OneButtonMgr"));
		Play.Tap("OneButtonMgr", "Click_Close");

		Play.Tap("StoreMgr", "Click_Tab1");
		Play.Tap("StoreMgr/Scroll/Grid/2", "OnClick");
		Assert.Equal(5, Play.Player.GetItem(1));
		Assert.Equal(2, Play.Player.GetChargeItem(0));
		Play.Tap("OneButtonMgr", "Click_Close");

		Play.Tap("StoreMgr/Scroll/Grid/0", "OnClick");
		Assert.False(Play.Shown("WaitingMgr"));
		Assert.Equal(5, Play.Player.GetItem(1));

		string signed = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", "{\"productId\": \"gem_100\"}" }, { "signature", "AAAA" } });
		string receipt = JsonSerializer.Serialize(new Dictionary<string, string> { { "Store", "GooglePlay" }, { "Payload", signed } });
		SingleTon<UnityIAPMgr>.Instance.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("gem_100", ProductType.Consumable), receipt)));
		Play.Run(0.1f);
		Assert.Equal(5, Play.Player.GetItem(1));
		Play.Until(() => Play.Row("Item", "I_IDX", 0, "I_Value") == 1000 && Play.Row("Item", "I_IDX", 1, "I_Value") == 5);
	}

	// The gacha row draws on the server; the speed row sets the speed; a purchase limit and the
	// ad's charges cover their rows.
	[Fact]
	public void GachaSpeedLimitAndCharges()
	{
		Play.NewPlayer();
		Play.Player.SetItem(1, 1000);
		Play.Tap("PublicUIMgr", "Click_Store");
		Play.Tap("StoreMgr", "Click_Tab2");
		Buy("1");
		Play.Until(() => Play.Shown("GachaMgr"));
		// Five draws of the server's item table (gems, stones, shards), each granted once.
		double drawn = Play.Player.GetItem(1) - 860;
		for(int i = 2; i <= 8; i++)
		{
			drawn += Play.Player.GetItem(i);
		}
		Assert.Equal(5, drawn);
		Assert.NotNull(Scenes.Find("GachaMgr/Visible/Item4"));
		Play.Until(() => !Play.Shown("GachaMgr"));
		Assert.Equal("Episode", Play.Scene);

		double stones = Play.Player.GetItem(2);
		for(int i = 0; i < 3; i++)
		{
			Buy("3");
			Play.Tap("OneButtonMgr", "Click_Close");
		}
		Assert.Equal(stones + 15, Play.Player.GetItem(2));
		Play.Run(0.1f);
		Assert.NotNull(Scenes.Find("StoreMgr/Scroll/Grid/3/Cover"));
		Play.Tap("StoreMgr/Scroll/Grid/3", "OnClick");
		Assert.False(Play.Shown("TwoButtonMgr"));

		Play.Tap("StoreMgr", "Click_Tab1");
		for(int i = 0; i < 4; i++)
		{
			Play.Tap("StoreMgr/Scroll/Grid/2", "OnClick");
		}
		Assert.Equal(0, Play.Player.GetChargeItem(0));
		Assert.NotNull(Scenes.Find("StoreMgr/Scroll/Grid/2/Cover"));

		Play.Tap("StoreMgr", "Click_Tab3");
		Buy("0");
		Assert.Equal(2, Play.Player.GetSpeed());
		Assert.Equal(2f, Time.timeScale);
		Play.Until(() => Play.OnServer.P["P_Speed"] == 2 && Play.Row("ResetItem", "RI_IDX", 0, "RI_Value") == 3 && Play.Row("ChargeItem", "CI_IDX", 0, "CI_Value") == 0);
	}
}
