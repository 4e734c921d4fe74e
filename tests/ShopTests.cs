/*
 * Tests the purchase flow in the three shops. Each shop sends a "buy(item#shop)" call to the
 * Android activity held in ControllOnclickEvent.jo, and only a paid answer adds anything. Purchase
 * confirms the same item twice, first with the unpaid answer and then with the paid one, and
 * checks the totals each time. The number after # tells the shops apart: 0 for the main menu, 1
 * for the fight shop and 2 for the result screen.
 */
using System;
using UnityEngine;
using Xunit;

// The three shops ask the Android activity for a payment; it answers the "control" object.
public class ShopTests : FightScene
{
	public ShopTests()
	{
		// All three shops post through this static field, so each test sets it to the current
		// activity again.
		ControllOnclickEvent.jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
	}

	static T Get<T>(Component root, string path) { return root.transform.Find(path).GetComponent<T>(); }

	// Confirms item 4 (page 1, slot 1) unpaid, then paid as this test switches it: only the paid answer
	// adds the item's coins (22000) and gems (0), and its price (2) to m_Pay, once.
	static void Purchase(Action confirm, string sent, tk2dTextMesh toast)
	{
		// The totals are taken before confirming, so the test can show that the unpaid answer
		// changes nothing.
		int coins = GameController.m_CoinNum, gems = GameController.m_GemNum;
		float pay = GameController.m_Pay;
		confirm();
		// lastCall holds the last call sent to the activity.
		Assert.Equal(sent, AndroidJavaObject.lastCall);
		Assert.Equal((coins, gems, pay), (GameController.m_CoinNum, GameController.m_GemNum, GameController.m_Pay));
		Assert.Equal("支付失败", toast.text);
		AndroidJavaObject.answerPaid = true;
		// The finally block turns answerPaid back off even if the confirm throws, because the flag
		// is static and would otherwise leak into later tests.
		try { confirm(); }
		finally { AndroidJavaObject.answerPaid = false; }
		Assert.Equal((coins + 22000, gems, pay + 2), (GameController.m_CoinNum, GameController.m_GemNum, GameController.m_Pay));
	}

	[Fact]
	public void MainMenuShopBuysTheChosenItem()
	{
		UseDataCopy();
		ControllOnclickEvent c = MainMenuScene.Build().control;
		c.gameObject.SendMessage("showShopWindow");
		// Opens the coin tab, whose page 1 holds the item bought here.
		c.gameObject.SendMessage("moneyOptionCardClickEvent");
		c.layoutArrShop[1].transform.Find("1").gameObject.SendMessage("buyOnclickEvent");
		Purchase(() => c.gameObject.SendMessage("secondConfirmBtnOnclick"), "buy(4#0)", Get<tk2dTextMesh>(c.ToastWindow, "TextMesh"));
	}

	[Fact]
	public void FightShopBillsItsOwnSlotAndCreditsOnce()
	{
		Data();
		Make<FightingUIControll>("control");
		// The window is also stored in FightingUIControll.shopWindow before any click reaches it.
		GameObject shop = FightingUIControll.shopWindow = Build(new GameObject("shopWindow(Clone)"), ":FightingShopControl", "toastWindow:tk2dSprite",
			"toastWindow/TextMesh0:tk2dTextMesh", "secondWindow:tk2dSprite", "secondWindow/info:tk2dTextMesh", "shopWindow:tk2dSprite", "1:fightingShopBuy");
		FightingShopControl.shopPageIndex = 1;
		shopBuyOnclick.onclickIndex = 0; // the main-menu shop's slot, chosen earlier
		// This selects slot 1 in the fight shop; the billed "#1" shows that the shop uses its own
		// selection.
		shop.transform.Find("1").gameObject.SendMessage("buyOnclickEvent");
		// In the fight shop, the confirm is buyOnclickEvent sent to the shop window itself.
		Purchase(() => shop.SendMessage("buyOnclickEvent"), "buy(4#1)", Get<tk2dTextMesh>(shop.transform, "toastWindow/TextMesh0"));
	}

	[Fact]
	public void ResultShopBuysTheChosenItem()
	{
		Data();
		FightingResultControll c = Make<FightingResultControll>("control");
		Build(c.gameObject, "shelter:tk2dSprite", "Toast/TextMesh:tk2dTextMesh", "Shop:tk2dSprite", "Toast:tk2dSprite", "Confirm:tk2dSprite",
			"Confirm/Info:tk2dTextMesh", "Confirm/title:tk2dTextMesh", "Confirm/btn/ButtonGraphic/Text:tk2dTextMesh", "Shop/1:shopBuyOnclick");
		c.shelterSprite = Get<tk2dSprite>(c, "shelter");
		c.ToastWindow = Get<tk2dSprite>(c, "Toast");
		c.shopWindow = Get<tk2dSprite>(c, "Shop");
		var slot = Get<shopBuyOnclick>(c, "Shop/1");
		slot.shelterSprite = c.shelterSprite;
		// The slot shares the controller's shelter and confirmation window, so its click opens the
		// same window that secondConfirmBtnOnclick answers.
		slot.SecondaryConfirmationWindow = c.SecondaryConfirmationWindow = Get<tk2dSprite>(c, "Confirm");
		Host.RunFrame();
		FightingResultControll.shopPageIndex = 1;
		slot.gameObject.SendMessage("buyOnclickEvent");
		Purchase(() => c.gameObject.SendMessage("secondConfirmBtnOnclick"), "buy(4#2)", Get<tk2dTextMesh>(c.ToastWindow, "TextMesh"));
	}
}
