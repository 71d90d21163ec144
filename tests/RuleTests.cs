/*
 * Checks the rules the game's screens rest on: number and time formatting, the encrypted int, the
 * player's timers and formulas, table loading, AES and purchase-signature checks, and the hero
 * list's row recycling. Most tests first start the game through Play, and the two static
 * properties reach the SystemMgr and TableMgr singletons it has loaded; the crypto and signature
 * tests work without a started game.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

// Rules the game's screens rest on.
public class RuleTests
{
	static SystemMgr System { get { return SingleTon<SystemMgr>.Instance; } }
	static TableMgr Tables { get { return SingleTon<TableMgr>.Instance; } }

	[Fact]
	public void NumbersAndTimesAsShown()
	{
		Play.Start();
		// Values below the first suffix are printed plainly, with trailing zeros dropped.
		Assert.Equal("0", System.GetDoubleString(0));
		Assert.Equal("999", System.GetDoubleString(999));
		Assert.Equal("0.5", System.GetDoubleString(0.5));
		Assert.Equal("0.05", System.GetDoubleString(0.05));
		// 45600 is 45.6 thousands, written with the suffix A; 1234567 keeps two decimals, 1.23
		// with B.
		Assert.Equal("45.6A", System.GetDoubleString(45600));
		Assert.Equal("45.6A", System.GetDoubleString(45600));
		Assert.Equal("-45.6A", System.GetDoubleString(-45600));
		Assert.Equal("1.23B", System.GetDoubleString(1234567));
		Assert.Equal("2.5Z", System.GetDoubleString(2.5e78));
		// Past Z the suffixes go on as two letters, so 3e81 becomes 3AA.
		Assert.Equal("3AA", System.GetDoubleString(3e81));

		// 90061 s is 1 day, 1 hour, 1 minute and 1 s; the second argument caps the units shown,
		// here day and hour, each followed by a space.
		Assert.Equal("1일 1시간 ", System.GetTime(90061, 2));
		// With three units allowed, 3600 s shows a zero minute as nothing but keeps the seconds.
		Assert.Equal("1시간 0초", System.GetTime(3600, 3));
		Assert.Equal("1시간 ", System.GetTime(3661, 1));
		Assert.Equal("59초", System.GetTime(59, 3));
	}

	[Fact]
	public void EncriptedIntKeepsItsValue()
	{
		Encription.Int value = new Encription.Int();
		// A fresh value reads 0 before any set.
		Assert.Equal(0, value.Self);
		foreach(int n in new[] { 1, 5, -7, 123456 })
		{
			value.Self = n;
			Assert.Equal(n, value.Self);
			Assert.Equal(n.ToString(), value.ToString());
		}
	}

	[Fact]
	public void PlayerTimersAndFormulas()
	{
		Play.LoggedIn();
		PlayerMgr player = Play.Player;
		double now = System.GetTimestamp();

		// 2.5 recharge periods give 2 charges and keep the half period; never past the max.
		player.SetChargeItem(0, 0, now - 1500);
		Play.Run(0.05f);
		Assert.Equal(2, player.GetChargeItem(0));
		Assert.InRange(player.GetChargeItemTime(0), now - 302, now - 298);
		// 6000 s would give 10 charges on top of 2, but the count stops at 3.
		player.SetChargeItem(0, 2, now - 6000);
		Play.Run(0.05f);
		Assert.Equal(3, player.GetChargeItem(0));

		// A level 3 quest pays 1 + 3 x 4 / 2 gems for each 10 s period, and keeps the remainder.
		double gems = player.GetItem(1);
		// 25 s at 7 gems a 10 s period pays 14; the 5 s left sets the quest time to about now - 5.
		player.SetQuest(0, 3, now - 25);
		Play.Run(0.05f);
		Assert.Equal(gems + 14, player.GetItem(1));
		Assert.InRange(player.GetQuestTime(0), now - 7, now - 3);

		// A speed boost ends after its time.
		player.SetSpeed(2, now - 1);
		Play.Run(0.05f);
		Assert.Equal(1, player.GetSpeed());
		// Ending the boost also puts the engine's time scale back to 1.
		Assert.Equal(1f, Time.timeScale);

		// (base + hero level x up + attribute), plus 5 % a player level.
		Assert.Equal(12, player.GetHeroAttack(0));
		player.SetLV(10);
		Assert.Equal(18, player.GetHeroAttack(0));
		player.SetAttributeLV(1, 2, 1, false);
		Assert.Equal(180, player.GetHeroHP(0));

		// One level a gain, the rest kept; none past the last level.
		player.SetLV(1);
		// Level 1 needs 8, so 10 gives level 2 with 2 left.
		player.ADDEXP(10);
		Assert.Equal(2, player.GetLV());
		Assert.Equal(2, player.GetEXP());
		// From 102, level 2 takes 13 and 89 stay, though that may already cover level 3: only one
		// level is gained a call.
		player.ADDEXP(100);
		Assert.Equal(3, player.GetLV());
		Assert.Equal(89, player.GetEXP());
		player.SetLV(Tables.GetEXPCnt());
		// At the last level experience is not added at all.
		player.ADDEXP(5);
		Assert.Equal(89, player.GetEXP());
		// The top level, one past the last row, reads the last row.
		Assert.Equal(512, Tables.GetEXP());
	}

	[Fact]
	public void TablesLoadFromEncryptedRows()
	{
		Play.Start();
		// Each row of a table file is an AES string under the table key; this reads the second
		// line.
		string line = File.ReadAllLines(Path.Combine(Resources.Root, "Tables/Item.txt"))[1];
		Assert.Equal("0,30", CryptUtil.AESDecryptString(line, Scenes.TableKey));

		Tables.LoadTable();
		Assert.Equal(773, Tables.GetLanguageCnt());
		Assert.Equal(12, Tables.GetItemCnt());
		Assert.Equal(new[] { 2, 3, 4, 1 }, new[] { Tables.GetStoreCnt(0), Tables.GetStoreCnt(1), Tables.GetStoreCnt(2), Tables.GetStoreCnt(3) });
		Assert.Equal("gem_100", Tables.GetStoreSKU(1, 0));
		// Rows of store tab 0 carry an empty SKU.
		Assert.Equal(string.Empty, Tables.GetStoreSKU(0, 0));
		Assert.Equal(1.8f, Tables.GetHeroRange(0));
		Assert.Equal(3, Tables.GetAchieveCnt(2));
		Assert.Equal(5, Tables.GetAchieveAccumulateMaxLV(2));
		Assert.Equal(1, Tables.GetAttributeCnt(0));
		Assert.Equal("기사", Tables.GetHeroName(null, 0));
	}

	[Fact]
	public void CryptUtilRoundTrip()
	{
		string text = "{\"P_Name\": \"용사 1\"}";
		string once = CryptUtil.AESEncryptString(text, Scenes.NetworkKey);
		// The same text and key always give the same cipher text, and another key gives another.
		Assert.Equal(once, CryptUtil.AESEncryptString(text, Scenes.NetworkKey));
		Assert.NotEqual(once, CryptUtil.AESEncryptString(text, Scenes.TableKey));
		Assert.Equal(text, CryptUtil.AESDecryptString(once, Scenes.NetworkKey));
	}

	[Fact]
	public void GoogleSignatureChecks()
	{
		using(RSA rsa = RSA.Create(2048))
		{
			string json = "{\"productId\": \"gem_100\"}";
			// The check takes a base64 SHA-1 PKCS#1 signature over the UTF-8 JSON and a base64
			// SubjectPublicKeyInfo key.
			string signature = Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(json), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
			GoogleSignatureVerify verify = new GoogleSignatureVerify(Convert.ToBase64String(rsa.ExportSubjectPublicKeyInfo()));
			Assert.True(verify.Verify(json, signature));
			Assert.False(verify.Verify(json.Replace("100", "550"), signature));
			// A null or non-base64 signature returns false rather than throwing.
			Assert.False(verify.Verify(json, null));
			Assert.False(verify.Verify(json, "not base64"));
		}
	}

	// Nine heroes on five rows: a drag past a row moves the first row to the end, and back.
	[Fact]
	public void ScrollRecyclesRowsWhileDragged()
	{
		Play.NewPlayer();
		Play.Tap("PublicUIMgr", "Click_Hero");
		Play.Tap("PublicUIMgr/HeroScroll/Grid/0", "Click_Change");
		Assert.NotNull(Scenes.Find("HeroListMgr/Scroll/Grid/4"));
		Assert.Null(Scenes.Find("HeroListMgr/Scroll/Grid/5"));
		UIScrollView view = Scenes.Find("HeroListMgr/Scroll").GetComponent<UIScrollView>();

		// Dragging 150 up passes one row: row 0 leaves, row 5 takes its object as the last child,
		// and the view is shifted back by one row so its y reads 50.
		view.MoveRelative(new Vector3(0f, 150f, 0f));
		Play.Run(0.1f);
		Assert.Null(Scenes.Find("HeroListMgr/Scroll/Grid/0"));
		Assert.Equal(Tables.GetHeroName(null, 5), Play.Label("HeroListMgr/Scroll/Grid/5/Label0"));
		Assert.Equal(50f, view.transform.localPosition.y, 3);
		Assert.Equal(4, Scenes.Find("HeroListMgr/Scroll/Grid/5").transform.GetSiblingIndex());

		// Dragging back down past the top row restores row 0 and drops row 5.
		view.MoveRelative(new Vector3(0f, -200f, 0f));
		Play.Run(0.1f);
		Assert.NotNull(Scenes.Find("HeroListMgr/Scroll/Grid/0"));
		Assert.Null(Scenes.Find("HeroListMgr/Scroll/Grid/5"));
	}
}
