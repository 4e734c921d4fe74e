/*
 * Drives the main menu the way the engine would, by sending handler names as messages to the
 * control object, slots or windows. Before each test the constructor copies the data and builds a
 * fresh scene. Saved reads a table back from the copied XML to prove a change reached disk, while
 * Row reads the tables GameController holds in memory. MainMenuScene.Run lets timed openings and
 * closings finish between clicks.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

// The main menu, run from the handlers the engine calls.
public class MainMenuTests : SceneTest
{
	readonly MainMenuScene s;

	/// <summary>
	/// xUnit builds a new instance for every test, so each test starts from its own data copy and
	/// scene.
	/// </summary>
	public MainMenuTests()
	{
		UseDataCopy();
		s = MainMenuScene.Build();
	}

	void Send(string handler) { s.control.gameObject.SendMessage(handler); }

	// A value as saved in a table on disk: the row with that ID, or the only row.
	static string Saved(string table, string column, string id = null)
	{
		XDocument doc = XDocument.Load(Path.Combine(Application.dataPath, "StreamingAssets", table + ".xml"));
		// With no ID the first RECORD is taken; an ID that no row has makes First throw, which
		// fails the test.
		return doc.Root.Elements("RECORD").First(r => id == null || (string)r.Attribute("ID") == id).Element(column).Value;
	}

	static string Row(System.Data.DataTable table, int row, string column) { return table.Rows[row][column].ToString(); }

	[Fact]
	public void TheRosterShowsEachSlotsHeroAndEscapeSaves()
	{
		for (int i = 0; i < 15; i++)
		{
			// The hero table has four rows per hero, so hero * 4 is a hero's first row and hero *
			// 4 + 1 its next level; the first row's order must equal the slot plus one, so slot 0
			// needs "1".
			int hero = MainMenu.roleOrder[i];
			Assert.Equal(i + 1 + "", Row(GameController.m_HeroInfo, hero * 4, "order"));
			// A slot's lock image shows exactly when that hero's HeroUnLock value is "0"; slot 0
			// has no sprite check because its animation is checked below.
			Assert.Equal(GameController.m_HeroUnLock["HeroUnLock" + hero].ToString() == "0", s.Slot(i).Find("suoImg").gameObject.activeSelf);
			if (i > 0) Assert.Equal("role_" + hero + "_0", s.Slot(i).Find(i + "").GetComponent<tk2dSprite>().spriteName);
		}
		Assert.Equal("Hero_" + MainMenu.roleOrder[0] + "_0_Down", s.Slot(0).Find("roleAnim").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		// The upgrade price comes from the next-level row and is followed by the fixed suffix.
		Assert.Equal(Row(GameController.m_HeroInfo, MainMenu.roleOrder[0] * 4 + 1, "Coin_Up") + "升级", s.menu.rolpUpCoin.text);

		// Escape is pressed after the coin count changes; the next frame must write 4321 to
		// UserInfo.xml and request quit.
		GameController.m_CoinNum = 4321;
		Input.keys.Add(KeyCode.Escape);
		Host.RunFrame();
		Assert.Equal("4321", Saved("UserInfo", "CoinNum"));
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void FirstRunCreatesTheRoleAndTheTutorialMarksTheUserKnown()
	{
		var input = s.control.creadRoleWindow.transform.Find("TextInput").GetComponent<tk2dUITextInput>();
		// The window is open on the first run; a click with an empty name keeps it open and leaves
		// NickName empty on disk.
		Assert.True(s.control.creadRoleWindow.gameObject.activeSelf);
		Send("creadRoleOnclick");
		Assert.True(s.control.creadRoleWindow.gameObject.activeSelf);
		Assert.Equal("", Saved("UserInfo", "NickName"));

		input.Text = "小明";
		Send("creadRoleOnclick");
		Assert.Equal("小明", Saved("UserInfo", "NickName"));
		// A 32-character Imei and a non-empty RegTime are written along with the name.
		Assert.Equal(32, Saved("UserInfo", "Imei").Length);
		Assert.NotEqual("", Saved("UserInfo", "RegTime"));
		GameObject tutorial = ControllOnclickEvent.loadingWidow;
		Assert.Equal("Anchor (MiddleCenter)", tutorial.transform.parent.name);

		for (int page = 1; page < 9; page++) tutorial.SendMessage("loading" + page + "NextBtnOnclick");
		Assert.True(tutorial.transform.Find("loading9").gameObject.activeSelf);
		Assert.False(tutorial.transform.Find("loading8").gameObject.activeSelf);
		tutorial.SendMessage("eixtBtn");
		Host.RunFrame();
		// Unity's overloaded == makes a destroyed object equal null, so this checks that the exit
		// removed the tutorial once the frame ran.
		Assert.True(tutorial == null);
		Assert.Equal("1", Saved("UserInfo", "NewUser"));
	}

	[Fact]
	public void HeroInfoShowsTheChosenHeroAndItsNextLevel()
	{
		Send("showRoleToolsInfo");
		tk2dSprite w = s.control.heroInfoWindow;
		// The first slot whose hero is still locked; the info window for that hero must hide the
		// gem upgrade button.
		int locked = Enumerable.Range(0, 15).First(i => GameController.m_HeroUnLock["HeroUnLock" + MainMenu.roleOrder[i]].ToString() == "0");
		s.Slot(locked).gameObject.SendMessage("onclickEvent");
		Send("ShowheroInfoWindow");
		Assert.False(w.transform.Find("shengjizuanshiBtn").gameObject.activeSelf);
		Send("heroInfoWindowExitBtn");
		MainMenuScene.Run(2f);

		s.Slot(0).gameObject.SendMessage("onclickEvent");
		Send("ShowheroInfoWindow");
		// With roleOrder[0] = h, rows 4h and 4h + 1 are the current and next level; nextHpValue is
		// their Hp difference with a plus sign, so 120 and 150 give "+30".
		int row = MainMenu.roleOrder[0] * 4;
		Assert.Equal(Row(GameController.m_HeroInfo, row, "Name"), Text(w, "name"));
		Assert.Equal("+" + (int.Parse(Row(GameController.m_HeroInfo, row + 1, "Hp")) - int.Parse(Row(GameController.m_HeroInfo, row, "Hp"))), Text(w, "nextHpValue"));
		Assert.Equal(Row(GameController.m_HeroInfo, row + 1, "Coin_Up"), Text(w, "shengjiBtn/moneyIcon/TextMesh"));
		Assert.True(w.transform.Find("shengjiBtn").gameObject.activeSelf);
		Assert.True(w.transform.Find("shengjizuanshiBtn").gameObject.activeSelf);
		Assert.Equal(Row(GameController.m_HeroInfo, row + 1, "Gem_up"), Text(w, "shengjizuanshiBtn/moneyIcon/TextMesh"));

		Send("heroInfoWindowExitBtn");
		MainMenuScene.Run(2f);
		Assert.False(w.gameObject.activeSelf);
		Assert.False(s.control.shelterSprite.gameObject.activeSelf);
	}

	[Fact]
	public void SkippingAGoalPaysCountsAndCompletesIt()
	{
		GameController.m_CurrentMission = "3";
		Send("showRankTaskChengjiuWindow");
		tk2dSprite w = s.control.rankTaskChengjiuWindow;
		// Mission 3 owns sub-missions 7, 8 and 9 (6 + i), one per task row.
		for (int i = 1; i < 4; i++) Assert.Equal(Saved("MissionSub", "Info", 6 + i + ""), Text(w, "TaskWindowInfo/taskName" + i));

		int coins = GameController.m_CoinNum;
		// Skip button 2 opens the dialog for sub-mission 8, and the dialog text must contain its
		// skip price.
		Send("taskTiaoguoBtnOnclick2");
		MainMenuScene.Run(0.6f);
		Assert.Contains(Saved("MissionSub", "CoinPass", "8"), Text(s.control.taskTiaoguoWindow, "Info"));
		Send("taskTiaoguoBtnOnclick");
		// Confirming pays the price and the goal's reward in one step (coins - CoinPass + Coin),
		// counts one skip and saves State 1.
		Assert.Equal(coins - int.Parse(Saved("MissionSub", "CoinPass", "8")) + int.Parse(Saved("MissionSub", "Coin", "8")), GameController.m_CoinNum);
		Assert.Equal(1, GameController.m_SkipNum);
		Assert.Equal("1", Saved("MissionSub", "State", "8"));
		Assert.True(w.transform.Find("TaskWindowInfo/wanchengIcon2").gameObject.activeSelf);

		MainMenuScene.Run(0.6f);
		// With one coin the skip of sub-mission 7 must fail: nothing is paid, SkipNum stays 1,
		// State stays 0 and a toast is shown.
		GameController.m_CoinNum = 1;
		Send("taskTiaoguoBtnOnclick1");
		MainMenuScene.Run(0.6f);
		Send("taskTiaoguoBtnOnclick");
		Assert.Equal(1, GameController.m_CoinNum);
		Assert.Equal(1, GameController.m_SkipNum);
		Assert.Equal("0", Saved("MissionSub", "State", "7"));
		Assert.Equal("绿豆不足", Text(s.control.ToastWindow, "TextMesh"));
	}

	[Fact]
	public void ClaimingAReachedAchievementPaysAndMarksItClaimed()
	{
		GameController.AddAchieveReLive();
		GameController.ProcessAchieve();
		Send("showRankTaskChengjiuWindow");
		Send("chengjiuOptionCardOnClicked");
		// Row 8 of the achievement list holds the revive kind, and its child named "8" is the
		// claim button.
		Transform revive = ControllOnclickEvent.layoutArrChengJiu[8].transform;
		Assert.True(revive.Find("8").gameObject.activeSelf);

		int coins = GameController.m_CoinNum;
		revive.Find("8").gameObject.SendMessage("lingquBtnEvent");
		// Table row 40 is the achievement with ID 41; claiming it adds its Coin and saves State 2.
		Assert.Equal(coins + int.Parse(Row(GameController.m_Achieve, 40, "Coin")), GameController.m_CoinNum);
		Assert.Equal("2", Saved("Achieve", "State", "41"));
		MainMenuScene.Run(3f);
		Assert.False(revive.Find("8").gameObject.activeSelf);
		Assert.True(revive.Find("ProgressBar1").gameObject.activeSelf);

		// A kind with every level claimed shows its last level as done.
		for (int row = 40; row < 45; row++) GameController.m_Achieve.Rows[row]["State"] = "2";
		Send("chengjiuOptionCardOnClicked");
		Assert.Equal(Row(GameController.m_Achieve, 44, "Name"), Text(revive, "chengjiuName"));
		Assert.True(revive.Find("wanchengImg").gameObject.activeSelf);
	}

	[Fact]
	public void SettingsMuteMusicAndSetTheEffectVolume()
	{
		Send("showSetWindowBtn");
		Transform w = s.control.setWindow.transform;
		Assert.False(w.Find("yinyueCheckbox").GetComponent<tk2dUIToggleControl>().IsOn);
		// Turning the music checkbox on must drop both the stored volume and the music source to
		// 0.
		w.Find("yinyueCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = true;
		Send("MusicCheckBoxOnclick");
		Assert.Equal(0f, GameController.musicVolume);
		Assert.Equal(0f, s.music.volume);

		w.Find("yinxiaoSlider").GetComponent<tk2dUIScrollbar>().Value = 0.3f;
		Send("effectSliderOnDrag");
		Assert.Equal(0.3f, GameController.effectVolume);
		w.Find("xinshouCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = false;
		Send("keyButtonCheckBoxOnclick");
		Assert.Equal("0", GameController.IsShowKeyButton);
		Send("setWindowExitBtn");
		MainMenuScene.Run(1f);
		Assert.False(w.gameObject.activeSelf);
	}

	[Fact]
	public void HelpPagesWrapAndAboutAndMenuOpen()
	{
		Send("showHelpWindow");
		tk2dSprite help = s.control.helpWindow;
		// Makes at most eight right clicks, stopping on the page with that text; one left click
		// from there must land on the page with image 9 and help icon 7 set to sprite 1.
		for (int i = 0; i < 8 && Text(help, "Info") != "手指在屏幕上划动,队伍就会跟着转弯."; i++) Send("helpOnClickEventRigth");
		Send("helpOnClickEventLeft");
		Assert.Equal("勇敢的少年,快和贪吃英雄们一起创造奇迹吧!", Text(help, "Info"));
		Assert.Equal(9, help.transform.Find("helpImg").GetComponent<tk2dSprite>().spriteId);
		Assert.Equal(1, s.control.helpIcon[7].spriteId);
		Send("eixtHelpWindow");
		MainMenuScene.Run(1f);

		Send("showAboutWindow");
		MainMenuScene.Run(1f);
		Assert.True(s.control.aboutWindow.gameObject.activeSelf);
		Assert.Equal(1f, s.control.aboutWindow.transform.localScale.x);
		Send("exitAboutWindow");
		MainMenuScene.Run(1f);

		Send("showMenuWindow");
		MainMenuScene.Run(1f);
		Assert.Equal(1f, s.control.menuWindow.color.a);
		// showMenuWindow toggles: the first call fades the menu in to alpha 1 and the second
		// closes it.
		Send("showMenuWindow");
		MainMenuScene.Run(1f);
		Assert.False(s.control.menuWindow.gameObject.activeSelf);
	}

	[Fact]
	public void StartingAGameShowsTheMissionIntroThenLoadsDemo()
	{
		Send("startGameBtnOnclick");
		// The intro lists sub-missions 1 to 3, each after the new-task prefix; ten seconds later
		// Demo is loaded with a map ID from 1 to 5.
		for (int i = 1; i < 4; i++) Assert.Equal("新任务:" + Saved("MissionSub", "Info", i + ""), Text(s.control.taskLoadingWindow, "task" + i + "/info"));
		MainMenuScene.Run(10f);
		Assert.Equal("Demo", Application.loadedLevelName);
		Assert.InRange(int.Parse(GameController.m_MapID), 1, 5);
	}

	[Fact]
	public void WhenEveryMissionIsDoneTheLastStaysCurrentAndAGameStillStarts()
	{
		Host.Reset();
		foreach (string table in new[] { "Mission", "MissionSub" })
		{
			string path = Path.Combine(Application.dataPath, "StreamingAssets", table + ".xml");
			XDocument doc = XDocument.Load(path);
			// Every State in Mission and MissionSub is set to 1, so the rebuilt scene finds all
			// missions done.
			foreach (XElement state in doc.Descendants("State")) state.Value = "1";
			doc.Save(path);
		}
		ControllOnclickEvent control = MainMenuScene.Build().control;
		// With every mission done, the current mission stays 10 even after MoveNextMission, and
		// starting a game still lists its sub-missions 28 to 30.
		Assert.Equal("10", GameController.m_CurrentMission);
		GameController.MoveNextMission();
		Assert.Equal("10", GameController.m_CurrentMission);
		control.gameObject.SendMessage("startGameBtnOnclick");
		for (int i = 1; i < 4; i++) Assert.Equal("新任务:" + Saved("MissionSub", "Info", 27 + i + ""), Text(control.taskLoadingWindow, "task" + i + "/info"));
		MainMenuScene.Run(10f);
		Assert.Equal("Demo", Application.loadedLevelName);
	}
}
