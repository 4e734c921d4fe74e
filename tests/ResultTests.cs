/*
 * Tests the result screen through FightScene's helpers: Build makes objects from "path:Component"
 * strings, Server supplies the GameServer whose Scores list records uploads, and Frames runs
 * frames. ResultScreen builds the shared windows and the control, runs one frame and hands back
 * the root. Both button tests then drive that root by message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene ResultUI, after a fight left its totals in PlayerPrefs.
public class ResultTests : FightScene
{
	[Fact]
	public void TheResultCountsUpToTheFightTotalsAddsTheMissionBonusAndUploadsTheNewTopScore()
	{
		Data();
		// The fight's totals are 6000 points, 90 coins and 12 kills; one kill in the mission total
		// completes the first task.
		PlayerPrefs.SetInt("Score", 6000);
		PlayerPrefs.SetInt("Coin", 90);
		PlayerPrefs.SetInt("Kill", 12);
		GameController.m_KillSum = 1;
		var ui = new List<string> { "ScoreNumRed:tk2dTextMesh", "MoneyNumValue:tk2dTextMesh", "killedNumValue:tk2dTextMesh", "numBg/numValue:tk2dTextMesh", "role:tk2dSprite", "jiacheng:tk2dTextMesh", "LvBg/NumLv:tk2dSprite" };
		for (int k = 1; k < 4; k++)
			ui.AddRange(new[] { "TaskTitle" + k + ":tk2dTextMesh", "progressValue" + k + ":tk2dTextMesh", "ProgressBar" + k + ":tk2dUIProgressBar", "wanchengImg" + k + ":tk2dSprite" });
		// Every path is made under the UI manager's anchor, and the assertions read from that
		// anchor.
		Transform anchor = Build(new GameObject("tk2dCamera"), ui.Select(p => "tk2dUIManager/Anchor (MiddleCenter)/" + p).ToArray()).transform.Find("tk2dUIManager/Anchor (MiddleCenter)");
		// The bonus text starts hidden, and the screen must show it.
		anchor.Find("jiacheng").gameObject.SetActive(false);
		GameServer server = Server();
		Make<FightingResualt>("ResultUI");
		// 250 frames give the count-up time to reach the totals.
		Frames(250);
		// There must be exactly one upload: hero 0, mode 0 and 6600, which is 6000 times the x1.1
		// bonus shown in jiacheng.
		GameServer.Score upload = Assert.Single(server.Scores);
		Assert.Equal(new object[] { "0", "0", 6600 }, new object[] { upload.HeroId, upload.Mode, upload.Value });
		Assert.Equal(new[] { "6600", "90", "12", "0" }, new[] { "ScoreNumRed", "MoneyNumValue", "killedNumValue", "numBg/numValue" }.Select(p => Text(anchor, p)));
		Assert.Equal("分数加成：x1.1", Text(anchor, "jiacheng"));
		Assert.True(anchor.Find("jiacheng").gameObject.activeSelf);
		// Task 1 (one kill) reads 1/1 with a full bar, while task 2 stays at 0/1.
		Assert.Equal(new[] { "杀死1个敌人", "1/1", "0/1" }, new[] { "TaskTitle1", "progressValue1", "progressValue2" }.Select(p => Text(anchor, p)));
		Assert.Equal(1f, anchor.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value);
		// The new top score is kept and the pending upload string is emptied.
		Assert.Equal(6600, GameController.m_TopScore);
		Assert.Equal("", GameController.m_UploadScore);
	}

	// The result screen's windows and its "control", after the first frame.
	static FightingResultControll ResultScreen(out Transform ui)
	{
		// The shelter, Toast, Confirm, Challenge and Shop objects are the windows the control
		// receives below, and Item is the shop row template.
		var windows = new List<string> { "Toast/TextMesh:tk2dTextMesh", "Confirm/Info:tk2dTextMesh", "Confirm/title:tk2dTextMesh", "Confirm/btn/ButtonGraphic/Text:tk2dTextMesh",
			"Challenge/infobg2/Sprite0/roleIcon:tk2dSprite", "Challenge/hero:tk2dSprite", "Shop/ShopWindowInfo/ScrollableArea_Vertical:tk2dUIScrollableArea",
			"Item:tk2dUILayout", "Item/Btn_buy/Text:tk2dTextMesh", "Item/libao/moneyValue:tk2dTextMesh", "Item/libao/zuanshiValue:tk2dTextMesh" };
		foreach (string w in new[] { "shelter", "Toast", "Confirm", "Challenge", "Shop", "Item/Btn_buy", "Item/libao", "Item/privilegeImg", "Item/shopImg" }) windows.Add(w + ":tk2dSprite");
		foreach (string t in new[] { "heroName", "infoBg1/scoreNum", "infoBg1/roleName", "day", "hour", "minute", "second", "infobg2/curRank", "infobg2/historyRank", "infobg2/name" }) windows.Add("Challenge/" + t + ":tk2dTextMesh");
		foreach (string t in new[] { "shopName", "numValue", "numTitle" }) windows.Add("Item/" + t + ":tk2dTextMesh");
		foreach (string card in new[] { "money", "libao", "zuanshi" }) windows.AddRange(new[] { "Shop/ShopWindowInfo/" + card + "OptionCardBg:tk2dSprite", "Shop/ShopWindowInfo/" + card + "OptionCardText:tk2dTextMesh" });
		Transform root = ui = Build(new GameObject("ResultUI"), windows.ToArray()).transform;
		// The shop list's content container is a Content child of the root.
		ui.Find("Shop/ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().contentContainer = Child(ui.gameObject, "Content");
		ui.Find("Challenge").gameObject.SetActive(false);
		FightingResultControll result = Make<FightingResultControll>("control", r =>
		{
			r.shelterSprite = root.Find("shelter").GetComponent<tk2dSprite>();
			r.ToastWindow = root.Find("Toast").GetComponent<tk2dSprite>();
			r.SecondaryConfirmationWindow = root.Find("Confirm").GetComponent<tk2dSprite>();
			r.challengeWindow = root.Find("Challenge").GetComponent<tk2dSprite>();
			r.shopWindow = root.Find("Shop").GetComponent<tk2dSprite>();
			r.shopListItem = root.Find("Item").GetComponent<tk2dUILayout>();
		});
		// One frame lets the control's Start run before any message arrives.
		Host.RunFrame();
		return result;
	}

	[Fact]
	public void ResultButtonsLeaveOrReplayAndAChallengeReplayShowsTheLeaderThenChargesAGem()
	{
		Data();
		Transform ui;
		FightingResultControll result = ResultScreen(out ui);
		result.gameObject.SendMessage("showShopWindow");
		Assert.Equal(new[] { "小量黄豆", "中量黄豆", "大量黄豆" }, result.layoutArrShop.Select(item => Text(item.transform, "shopName")));

		GameController.m_ChallengeMode = 1;
		// With a failing server, the challenge replay must answer with the retry dialog's network
		// message.
		Server(false);
		result.gameObject.SendMessage("againGameOnclick");
		Host.RunFrame();
		Assert.Equal("获取资料失败,请确认网络通畅后再试.", Text(ui, "Confirm/Info"));
		Host.RunFrame(16f); // the wait's 15-second timer leaves the retry dialog alone
		// Twenty more frames let the dialog finish scaling in.
		Frames(20);
		Assert.True(ui.Find("Confirm").gameObject.activeSelf);
		Assert.Equal(1f, ui.Find("Confirm").localScale.x);
		Server();
		string now = "," + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		GameController.m_Imei = "t";
		GameController.m_NickName = "Tom";
		// Two scores for today: imei t with hero 3 and 1200, and imei a, the current player, with
		// 900, which ranks the player second.
		GameController.SendPaiHangInfo("3,1,1200" + now);
		GameController.m_Imei = "a";
		GameController.SendPaiHangInfo("0,1,900" + now);
		// Confirming fetches again from the working server and opens the challenge window with the
		// leader's hero, score and name.
		result.gameObject.SendMessage("secondConfirmBtnOnclick");
		Host.RunFrame();
		Assert.True(ui.Find("Challenge").gameObject.activeSelf);
		Assert.Equal(new[] { "本期队长：初音", "1200", "玩家:Tom", "2", "2" }, new[] { "heroName", "infoBg1/scoreNum", "infoBg1/roleName", "infobg2/curRank", "infobg2/historyRank" }.Select(t => Text(ui, "Challenge/" + t)));
		TimeSpan left = TimeSpan.Parse(Text(ui, "Challenge/day") + "." + string.Join(":", new[] { "hour", "minute", "second" }.Select(t => Text(ui, "Challenge/" + t))));
		// The countdown must equal the time left until midnight, give or take five seconds.
		Assert.InRange((DateTime.Today.AddDays(1) - DateTime.Now - left).TotalSeconds, -5, 5);
		int gems = GameController.m_GemNum;
		// The player already has a score today, so entering again asks for a gem; after 16 frames
		// the dialog shows the challenge button.
		result.gameObject.SendMessage("intoChallengeGame");
		Frames(16);
		Assert.Equal("挑  战", Text(ui, "Confirm/btn/ButtonGraphic/Text"));
		result.gameObject.SendMessage("secondConfirmBtnOnclick");
		// Confirming costs exactly one gem, takes the leader's hero 3 and loads Demo.
		Assert.Equal(new object[] { gems - 1, "3", "Demo" }, new object[] { GameController.m_GemNum, GameController.m_HeroID, Application.loadedLevelName });

		GameController.m_ChallengeMode = 0;
		// Outside challenge mode each button must set showUIIndex and load its level; for example,
		// backToShopOnclick gives 1 and mainMenu.
		foreach (string[] button in new[] { new[] { "backToShopOnclick", "1", "mainMenu" }, new[] { "againGameOnclick", "1", "Demo" }, new[] { "backOnclick", "0", "mainMenu" } })
		{
			result.gameObject.SendMessage(button[0]);
			Assert.Equal(button[1] + button[2], MainMenu.showUIIndex + Application.loadedLevelName);
		}
	}

	[Fact]
	public void AFreeChallengeReplayStartsWithoutTheGemDialog()
	{
		Data();
		Transform ui;
		FightingResultControll result = ResultScreen(out ui);
		Server();
		GameController.m_ChallengeMode = 1;
		GameController.m_Imei = "t";
		GameController.SendPaiHangInfo("3,1,1200," + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		GameController.m_Imei = "n"; // no challenge today: the attempt is free
		int gems = GameController.m_GemNum;
		result.gameObject.SendMessage("againGameOnclick");
		Host.RunFrame();
		result.gameObject.SendMessage("intoChallengeGame");
		// There is no dialog and no extra frame: the free attempt takes hero 3 and loads Demo with
		// the gem count unchanged.
		Assert.Equal(new object[] { gems, "3", "Demo" }, new object[] { GameController.m_GemNum, GameController.m_HeroID, Application.loadedLevelName });
	}
}
