/*
 * Builds the main-menu objects from name paths. Add walks or creates each path through
 * SceneTest.FindOrAdd and reuses a component already on the last object, so several Add calls on
 * one path stack components on a single object. Build first sets the statics that the earlier
 * scene would leave. It then makes the hidden windows, the list templates with their click
 * handlers, the roster slot and the tutorial prefab, and copies shared references into MainMenu
 * before its single frame runs. Run turns seconds into a count of frames.
 */
using UnityEngine;

// The scene "mainMenu" as the inspector would set it up, after the first scene (Music, GameController,
// Loading's statics). Build() makes every window, list template and roster slot the scripts look up,
// the "control" object (ControllOnclickEvent) and MainMenu, and runs the first frame (their Starts).
// Call it after SceneTest.UseDataCopy().
public class MainMenuScene
{
	public ControllOnclickEvent control;
	public MainMenu menu;
	/// <summary>
	/// The tk2dUIManager under the camera object; every window made by Window is a direct child of
	/// it.
	/// </summary>
	public Transform ui;
	public AudioSource music;
	/// <summary>
	/// The tutorial template registered as Prefab/loading; tests read the opened copy from
	/// ControllOnclickEvent.loadingWidow, not from this object.
	/// </summary>
	public GameObject loadingPrefab;

	/// <summary>
	/// Reads MainMenu.layoutArr, which Build never sets, so it only means something after Build's
	/// frame has run; the tests use indexes 0 to 14.
	/// </summary>
	public Transform Slot(int i) { return menu.layoutArr[i].transform; }

	// The object at a path of names under parent, made where missing, with a T on the last one.
	public static T Add<T>(Component parent, string path) where T : Component
	{
		// FindOrAdd makes any missing object along the path, so "a/b/c" under parent yields c and
		// makes a and b where needed.
		Transform t = SceneTest.FindOrAdd(parent.transform, path);
		// Reusing an existing T makes Add idempotent per path and type; this is how Btn_lingqu
		// ends up with a tk2dSprite, a tk2dButton and a chengjiuOnclickEvent on one object.
		return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
	}

	static void Adds<T>(Component parent, params string[] paths) where T : Component
	{
		// Each path is resolved from parent on its own, so "lvimg" and "lvimg/lvNum" share the
		// same lvimg object.
		foreach (string p in paths) Add<T>(parent, p);
	}

	// A window (a sprite under the UI manager), hidden until the game shows it.
	T Window<T>(string name) where T : Component
	{
		T w = Add<T>(ui, name);
		// Hidden right after it is made; the tests expect each window to appear only through its
		// show handler.
		w.gameObject.SetActive(false);
		return w;
	}

	public static MainMenuScene Build()
	{
		var s = new MainMenuScene();
		// Recreates what the first scene leaves behind: the Music source that Loading.source
		// points at, and a GameController.
		s.music = new GameObject("Music").AddComponent<AudioSource>();
		new GameObject("GameController").AddComponent<GameController>();
		Loading.source = s.music;
		// Loading's statics are set directly because no Loading component is made in this scene.
		Loading.isUpdate = false;
		// The Java handles are static, so this step is skipped whenever jo is already set, for
		// example by an earlier Build.
		if (ControllOnclickEvent.jo == null)
		{
			ControllOnclickEvent.jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			ControllOnclickEvent.jo = ControllOnclickEvent.jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
		// Resets a static that other handlers change (the result screen's buttons set it to 0 or
		// 1), so each Build starts from showMainMenuUI.
		MainMenu.showUIIndex = MainMenu.showMainMenuUI;
		// The camera object exists only to hold tk2dUIManager; s.ui is the manager, not the
		// camera.
		Transform ui = s.ui = Add<Transform>(new GameObject("tk2dCamera0").transform, "tk2dUIManager");
		Add<Transform>(ui, "Anchor (MiddleCenter)");

		var c = s.control = new GameObject("control").AddComponent<ControllOnclickEvent>();
		c.MainUI = Add<tk2dSprite>(ui, "MainUI");
		c.roleMainUI = Add<tk2dSprite>(ui, "roleMainUI");
		// Made only so that lookups by path find it; no field holds it.
		Add<tk2dTextMesh>(c.roleMainUI, "Btn_daoju/daojuText");
		c.roleIconScrollableArea = Add<tk2dUIScrollableArea>(c.roleMainUI, "ScrollableArea_Horizontal");
		// The roster template prefabItem is made inside this Content object further down, so it
		// sits in the scrolled area.
		c.roleIconScrollableArea.contentContainer = Add<Transform>(c.roleIconScrollableArea, "Content").gameObject;
		c.roleSprite = Add<tk2dSprite>(c.roleMainUI, "roleSprite");
		c.toolsImgSprite = Add<tk2dSprite>(c.roleMainUI, "toolsImg");
		c.toolsInfoTextMesh = Add<tk2dTextMesh>(c.roleMainUI, "toolsInfo");
		c.toolsNameTextMesh = Add<tk2dTextMesh>(c.roleMainUI, "toolsName");
		c.tools_up_money = Add<tk2dTextMesh>(c.roleMainUI, "upMoney");
		c.CheckboxRole = Add<tk2dUIToggleControl>(c.roleMainUI, "CheckboxRole");
		c.CheckBoxBarrier = Add<tk2dSprite>(c.roleMainUI, "CheckBoxBarrier");
		c.enableOnclickShengjiBtn = Add<tk2dSprite>(c.roleMainUI, "enableShengjiBtn");
		c.toolsUp_bottom_Anim = Add<tk2dSpriteAnimator>(c.roleMainUI, "toolsUpBottom");
		c.toolsUp_up_Anim = Add<tk2dSpriteAnimator>(c.roleMainUI, "toolsUpUp");
		c.starImg1 = Add<tk2dSprite>(c.roleMainUI, "starImg1");
		c.starImg2 = Add<tk2dSprite>(c.roleMainUI, "starImg2");
		c.starImg3 = Add<tk2dSprite>(c.roleMainUI, "starImg3");
		Adds<tk2dSpriteAnimator>(c.roleMainUI, "starImg1/starAnim1", "starImg2/starAnim2", "starImg3/starAnim3");
		c.moneyNum = Add<tk2dTextMesh>(ui, "moneyNum");
		c.zuanshiNum = Add<tk2dTextMesh>(ui, "zuanshiNum");
		c.shelterSprite = s.Window<tk2dSprite>("shelter");

		c.helpWindow = s.Window<tk2dSprite>("helpWindow");
		Add<tk2dTextMesh>(c.helpWindow, "Info");
		Add<tk2dSprite>(c.helpWindow, "helpImg");
		// Fills every element of helpIcon, whose length ControllOnclickEvent fixes, with sprites
		// icon0, icon1 and so on; the help test reads helpIcon[7], so the array needs at least
		// eight elements.
		for (int i = 0; i < c.helpIcon.Length; i++) c.helpIcon[i] = Add<tk2dSprite>(c.helpWindow, "icon" + i);
		c.ToastWindow = s.Window<tk2dSprite>("ToastWindow");
		Add<tk2dTextMesh>(c.ToastWindow, "TextMesh");
		c.aboutWindow = s.Window<tk2dSprite>("aboutWindow");
		c.taskTiaoguoWindow = s.Window<tk2dSprite>("taskTiaoguoWindow");
		Add<tk2dTextMesh>(c.taskTiaoguoWindow, "Info");
		c.menuWindow = s.Window<tk2dSprite>("menuWindow");
		Adds<tk2dTextMesh>(c.menuWindow, "aboutBtn", "fankuiBtn", "helpBtn", "rankBtn", "setBtn");
		c.unlockWindow = s.Window<tk2dSprite>("unlockWindow");
		Adds<tk2dSpriteAnimator>(c.unlockWindow, "anim", "roleAnim");
		Adds<tk2dTextMesh>(c.unlockWindow, "Title", "info2", "info3");
		Add<tk2dSprite>(c.unlockWindow, "toolsimg");
		c.taskLoadingWindow = s.Window<tk2dSprite>("taskLoadingWindow");
		for (int i = 1; i < 4; i++)
		{
			// Each of the rows task1 to task3 also gets an info text and an icon under it.
			Add<tk2dSprite>(c.taskLoadingWindow, "task" + i).transform.position = new Vector3(40, 0, 0);
			Add<tk2dTextMesh>(c.taskLoadingWindow, "task" + i + "/info");
			Add<tk2dSprite>(c.taskLoadingWindow, "task" + i + "/icon");
		}
		Adds<tk2dSprite>(c.taskLoadingWindow, "lvimg", "lvimg/lvNum");
		Adds<tk2dSpriteAnimator>(c.taskLoadingWindow, "lvimg/Anim", "anim");
		Adds<tk2dTextMesh>(c.taskLoadingWindow, "title", "loadingInfo");
		c.SecondaryConfirmationWindow = s.Window<tk2dSprite>("SecondaryConfirmationWindow");
		Adds<tk2dTextMesh>(c.SecondaryConfirmationWindow, "Info", "title", "btn/ButtonGraphic/Text");
		c.challengeWindow = s.Window<tk2dSprite>("challengeWindow");
		Adds<tk2dTextMesh>(c.challengeWindow, "heroName", "infoBg1/scoreNum", "infoBg1/roleName", "day", "hour", "minute", "second",
			"infobg2/curRank", "infobg2/historyRank", "infobg2/name");
		Adds<tk2dSprite>(c.challengeWindow, "infobg2/Sprite0/roleIcon", "hero");
		c.rechargeWindow = s.Window<tk2dSprite>("rechargeWindow");
		Add<tk2dTextMesh>(c.rechargeWindow, "rechargeInfo");
		c.msgWindow = s.Window<tk2dSprite>("msgWindow");
		Add<tk2dUITextInput>(c.msgWindow, "TextInput");
		c.creadRoleWindow = s.Window<tk2dSprite>("creadRoleWindow");
		Add<tk2dUITextInput>(c.creadRoleWindow, "TextInput");

		c.setWindow = s.Window<tk2dSprite>("setWindow");
		// Both volume sliders get the same shape: a scrollbar, its background and highlight, and a
		// thumb graphic at the end of a deep path.
		foreach (string slider in new[] { "yinyueSlider", "yinxiaoSlider" })
		{
			Add<tk2dUIScrollbar>(c.setWindow, slider);
			Adds<tk2dSlicedSprite>(c.setWindow, slider + "/Background", slider + "/Background/ProgressBarHighlight");
			Add<tk2dSprite>(c.setWindow, slider + "/Background/BarStartPosition/ThumbButton/ButtonGraphic");
		}
		Adds<tk2dUIToggleControl>(c.setWindow, "yinyueCheckbox", "YinxiaoCheckbox", "xinshouCheckbox");

		c.heroInfoWindow = s.Window<tk2dSprite>("heroInfoWindow");
		Adds<tk2dTextMesh>(c.heroInfoWindow, "name", "infoStr", "HpValue", "defValue", "attValue", "spdValue", "nextTitle", "nextHpValue",
			"nextdefValue", "nextattValue", "nextspdValue", "jiesuoBtn/moneyIcon/TextMesh", "shengjiBtn/moneyIcon/TextMesh",
			"shengjizuanshiBtn/moneyIcon/TextMesh");
		Adds<tk2dSprite>(c.heroInfoWindow, "jiesuoBtn", "enableBtn", "shengjiBtn", "shengjizuanshiBtn", "starUpImg1", "starUpImg2", "starUpImg3");
		Adds<tk2dSpriteAnimator>(c.heroInfoWindow, "starUpImg1/starAnim1", "starUpImg2/starAnim1", "starUpImg3/starAnim1");

		// task is the rank, task and achievement window; its task panel gets three rows in the
		// loop below.
		var task = c.rankTaskChengjiuWindow = s.Window<tk2dSprite>("rankTaskChengjiuWindow");
		Adds<tk2dSprite>(task, "rankOptionCard", "chengjiuOptionCard", "taskOptionCard", "TaskWindowInfo", "chengjiuWindowInfo",
			"RankWindowInfo", "TaskWindowInfo/lvbg/LvNumImg");
		Adds<tk2dTextMesh>(task, "title1", "title2", "title3");
		for (int i = 1; i < 4; i++)
		{
			Adds<tk2dSprite>(task, "TaskWindowInfo/moneyImg" + i, "TaskWindowInfo/tiaoguoBtn" + i, "TaskWindowInfo/wanchengIcon" + i);
			Add<tk2dSpriteAnimator>(task, "TaskWindowInfo/moneyImg" + i + "/money_anim");
			Adds<tk2dTextMesh>(task, "TaskWindowInfo/taskJiangliVaule" + i, "TaskWindowInfo/taskName" + i, "TaskWindowInfo/taskProgressVaule" + i);
			Add<tk2dUIProgressBar>(task, "TaskWindowInfo/ProgressBar" + i);
		}
		// Scroll makes the scroll area and its Content, and the achievement row template is placed
		// inside that Content.
		var item = c.chengjiuListItem = Add<tk2dUILayout>(Scroll(task, "chengjiuWindowInfo/ScrollableArea_Vertical"), "chengjiuListItem");
		Adds<tk2dTextMesh>(item, "chengjiuLvValue", "chengjiuDes", "chengjiuName", "jiangliValue");
		Adds<tk2dSprite>(item, "chengjiuLvImg", "wanchengImg", "chengjiuImg", "moneyImg", "Btn_lingqu");
		Add<tk2dSpriteAnimator>(item, "moneyImg/money_anim");
		Add<tk2dUIProgressBar>(item, "ProgressBar1");
		Add<tk2dButton>(item, "Btn_lingqu");
		// Btn_lingqu already has a sprite and a tk2dButton from the lines above; the claim handler
		// joins them on the same object.
		var claim = Add<chengjiuOnclickEvent>(item, "Btn_lingqu");
		// The claim handler is given the same money texts and window that the control uses.
		claim.moneyNum = c.moneyNum;
		claim.zuanshiNum = c.zuanshiNum;
		claim.rankTaskChengjiuWindow = task;
		claim.chengjiuWanchengWindow = s.Window<tk2dSprite>("chengjiuWanchengWindow");
		Adds<tk2dSprite>(claim.chengjiuWanchengWindow, "winIcon", "winLv");
		Adds<tk2dTextMesh>(claim.chengjiuWanchengWindow, "winText", "Text2", "Text3");
		Add<tk2dSpriteAnimator>(claim.chengjiuWanchengWindow, "anim");

		c.rankWindow = s.Window<tk2dSprite>("rankWindow");
		Adds<tk2dSprite>(c.rankWindow, "ChallengeRankOptionCard", "rankOptionCard", "bottomOptionCardToday", "bottomOptionCardHistory", "iconBg/roleIcon");
		Adds<tk2dTextMesh>(c.rankWindow, "ChallengeRankText", "rankText", "todayText", "historyText", "Score");
		c.rankListItem = Add<tk2dUILayout>(Scroll(c.rankWindow, "ScrollableArea_Vertical"), "rankListItem");
		Adds<tk2dSprite>(c.rankListItem, "medalImg", "roleIcon/Sprite");
		Adds<tk2dTextMesh>(c.rankListItem, "RankId", "RoleName", "scoreNum");

		c.shopWindow = s.Window<tk2dSprite>("shopWindow");
		Adds<tk2dSprite>(c.shopWindow, "ShopWindowInfo/moneyOptionCardBg", "ShopWindowInfo/libaoOptionCardBg", "ShopWindowInfo/zuanshiOptionCardBg",
			"ShopWindowInfo/lowerOptionCardLine1", "ShopWindowInfo/lowerOptionCardLine");
		Adds<tk2dTextMesh>(c.shopWindow, "ShopWindowInfo/moneyOptionCardText", "ShopWindowInfo/libaoOptionCardText", "ShopWindowInfo/zuanshiOptionCardText");
		// The shop row template; its buy handler is wired to the shelter, the confirmation window
		// and the shop window itself.
		c.shopListItem = Add<tk2dUILayout>(Scroll(c.shopWindow, "ShopWindowInfo/ScrollableArea_Vertical"), "shopListItem");
		Adds<tk2dSprite>(c.shopListItem, "libao", "privilegeImg", "shopImg");
		Adds<tk2dTextMesh>(c.shopListItem, "shopName", "numValue", "numTitle", "libao/moneyValue", "libao/zuanshiValue", "Btn_buy/Text");
		Add<tk2dSprite>(c.shopListItem, "Btn_buy");
		var buy = Add<shopBuyOnclick>(c.shopListItem, "Btn_buy");
		buy.shelterSprite = c.shelterSprite;
		buy.SecondaryConfirmationWindow = c.SecondaryConfirmationWindow;
		buy.showWindow = c.shopWindow;

		// The roster slot that MainMenu copies 15 times.
		var slot = Add<tk2dUILayout>(c.roleIconScrollableArea.contentContainer.transform, "prefabItem");
		// The template carries this handler, so every copy made from it carries one too; tests
		// click a slot by sending onclickEvent to it.
		slot.gameObject.AddComponent<ToolsOnclickEvent>();
		Add<tk2dSpriteAnimator>(slot, "roleAnim");
		Adds<tk2dSprite>(slot, "roleImg", "toolsImg", "star1", "star2", "star3", "suoImg", "jiantou", "lingxiuIcon");

		// The tutorial window ControllOnclickEvent.creadRoleOnclick opens.
		s.loadingPrefab = new GameObject("loading");
		s.loadingPrefab.AddComponent<LoadingOnclickEvent>();
		// Nine pages, loading1 to loading9, with only loading1 active at the start; only the last
		// page gets a nextBtn item.
		for (int i = 1; i < 10; i++) Add<tk2dSprite>(s.loadingPrefab.transform, "loading" + i).gameObject.SetActive(i == 1);
		Add<tk2dUIItem>(s.loadingPrefab.transform, "loading9/nextBtn");
		// Registered under the path that ControllOnclickEvent.creadRoleOnclick opens the tutorial
		// from.
		Resources.Register("Prefab/loading", s.loadingPrefab);

		var m = s.menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		// MainMenu and ControllOnclickEvent are handed the same objects, so a sprite or text one
		// script changes is the same one the other reads.
		m.prefabItem = slot;
		m.roleIconScrollableArea = c.roleIconScrollableArea;
		m.shelterSprite = c.shelterSprite;
		m.rolpUpCoin = c.tools_up_money;
		m.starImg1 = c.starImg1;
		m.starImg2 = c.starImg2;
		m.starImg3 = c.starImg3;
		m.moneyNum = c.moneyNum;
		m.zuanshiNum = c.zuanshiNum;
		m.enableOnclickShengjiBtn = c.enableOnclickShengjiBtn;
		m.CheckboxRole = c.CheckboxRole;
		m.CheckBoxBarrier = c.CheckBoxBarrier;
		m.creadRoleWindow = c.creadRoleWindow;
		// Must come last, because the Starts that run in this frame read every field set above.
		Host.RunFrame();
		return s;
	}

	// A scrollable area at a path, with its content container.
	static Transform Scroll(Component parent, string path)
	{
		// A Content child becomes the area's content container, and its transform is returned as
		// the parent for a list template.
		var area = Add<tk2dUIScrollableArea>(parent, path);
		area.contentContainer = Add<Transform>(area, "Content").gameObject;
		return area.contentContainer.transform;
	}

	// Runs frames for t seconds of game time.
	public static void Run(float t)
	{
		// Steps of 1/30 second: Run(1f) gives about 30 frames and Run(0.6f) about 18, and float
		// rounding in the sum can add one more.
		for (float s = 0f; s < t; s += 1f / 30f) Host.RunFrame();
	}
}
