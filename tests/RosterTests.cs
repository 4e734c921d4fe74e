/*
 * Tests the main menu's roster screen by sending handler names to the control object. The tests
 * work on a temp copy of the data tables, because unlocking writes to them. The constructor opens
 * the roster, and each test then clicks a slot, opens the info window and answers the secondary
 * confirmation window. The tests read unlock prices from the hero and tool tables at row id × 4.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Choosing a roster slot (ToolsOnclickEvent), the hero check box, unlocking and upgrading.
public class RosterTests : SceneTest
{
	readonly MainMenuScene s;

	public RosterTests()
	{
		// This runs before Build so that the scene loads and saves the temp copy rather than the
		// shipped tables.
		UseDataCopy();
		s = MainMenuScene.Build();
		// showToolsUI switches between the tool and hero lists, so the tool test sends it twice.
		Send("showRoleToolsInfo");
	}

	/// <summary>
	/// SendMessage calls the named method, with no argument, on each script of the control object.
	/// </summary>
	void Send(string handler) { s.control.gameObject.SendMessage(handler); }

	string Confirm() { return Text(s.control.SecondaryConfirmationWindow, "Info"); }

	/// <summary>
	/// Cells are read as text and parsed, so "300" becomes 300; a cell that is not a number fails
	/// the test.
	/// </summary>
	static int Price(System.Data.DataTable table, int row, string column) { return int.Parse(table.Rows[row][column].ToString()); }

	[Fact]
	public void ALockedHeroIsUnlockedFromItsSlotAndThenChosenWithTheCheckBox()
	{
		// The hero shown in slot 2 is roleOrder[2], and its price sits on row hero × 4; for
		// example, hero 5 uses row 20.
		int hero = MainMenu.roleOrder[2];
		GameController.m_CoinNum = 100000;
		s.Slot(2).gameObject.SendMessage("onclickEvent");
		// Clicking the slot moves the arrow marker off slot 0 and raises the barrier over the
		// check box while the hero is locked.
		Assert.True(s.Slot(2).Find("jiantou").gameObject.activeSelf);
		Assert.False(s.Slot(0).Find("jiantou").gameObject.activeSelf);
		Assert.True(s.control.CheckBoxBarrier.gameObject.activeSelf);

		Send("ShowheroInfoWindow");
		Send("roleUnlockOnclickEvent");
		MainMenuScene.Run(0.6f);
		Assert.Contains("解锁需要" + Price(GameController.m_HeroInfo, hero * 4, "Coin_Up"), Confirm());
		Send("secondConfirmBtnOnclick");
		// Only one unlock price is taken from the 100000 coins.
		Assert.Equal(100000 - Price(GameController.m_HeroInfo, hero * 4, "Coin_Up"), GameController.m_CoinNum);
		Assert.Equal("1", GameController.m_HeroUnLock["HeroUnLock" + hero]);
		Assert.False(s.Slot(2).Find("suoImg").gameObject.activeSelf);
		Assert.False(s.control.CheckBoxBarrier.gameObject.activeSelf);

		// The check box has to be on before its click handler runs; the handler then stores the
		// hero id as a string.
		s.control.CheckboxRole.IsOn = true;
		Send("checkboxRoleOnclick");
		Assert.Equal(hero + "", GameController.m_HeroID);
	}

	[Fact]
	public void ALockedToolIsUnlockedFromItsSlot()
	{
		Send("showToolsUI");
		// Lock keys are 1-based, so slot i maps to "ToolUnLock" + (i + 1), while its table row is
		// i × 4; First fails if no tool is locked.
		int slot = Enumerable.Range(0, 10).First(i => GameController.m_ToolUnLock["ToolUnLock" + (i + 1)].ToString() == "0");
		GameController.m_CoinNum = 100000;
		s.Slot(slot).gameObject.SendMessage("onclickEvent");
		Assert.Equal(GameController.m_ToolInfo.Rows[slot * 4]["Name"], s.control.toolsNameTextMesh.text);

		Send("ShowheroInfoWindow");
		Send("secondConfirmBtnOnclick");
		Assert.Equal(100000 - Price(GameController.m_ToolInfo, slot * 4, "Coin_Unlock"), GameController.m_CoinNum);
		Assert.Equal("1", GameController.m_ToolUnLock["ToolUnLock" + (slot + 1)]);
		Assert.False(s.Slot(slot).Find("suoImg").gameObject.activeSelf);

		Send("showToolsUI"); // back to the heroes: the first slot's hero is the one shown
		Send("ShowheroInfoWindow");
		Assert.Equal(GameController.m_HeroInfo.Rows[MainMenu.roleOrder[0] * 4]["Name"], Text(s.control.heroInfoWindow, "name"));
	}

	[Fact]
	public void UpgradingWithTooFewCoinsOpensTheNoMoneyDialog()
	{
		// This leaves the player one coin short of the price in row 1.
		GameController.m_CoinNum = Price(GameController.m_HeroInfo, 1, "Coin_Up") - 1;
		s.Slot(0).gameObject.SendMessage("onclickEvent");
		Send("ShowheroInfoWindow");
		Send("roleShengjiBtnOnclick");
		MainMenuScene.Run(0.6f);
		Send("secondConfirmBtnOnclick");
		MainMenuScene.Run(0.5f);
		// The level and the coins stay unchanged, and the same confirmation window now holds the
		// no-money prompt.
		Assert.Equal("0", GameController.m_HeroLevel["HeroLevel" + MainMenu.roleOrder[0]]);
		Assert.Equal(Price(GameController.m_HeroInfo, 1, "Coin_Up") - 1, GameController.m_CoinNum);
		Assert.True(s.control.SecondaryConfirmationWindow.gameObject.activeSelf);
		Assert.Equal("绿豆不足,是否去商场购买?", Confirm());
	}
}
