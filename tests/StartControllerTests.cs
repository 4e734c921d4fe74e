/*
 * Tests the quick-start screen, where StartController reads a hero and a map from two drop-down
 * menus. On a start click it sets GameController's hero and map ids and loads "Demo".
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartControllerTests : SceneTest
{
	/// <summary>
	/// The menus exist before StartController, and one frame runs before the selections are set.
	/// </summary>
	static tk2dUIItem QuickStartScreen(string hero, string map)
	{
		var heroMenu = Make<tk2dUIDropDownMenu>("DropDownMenuHero");
		var mapMenu = Make<tk2dUIDropDownMenu>("DropDownMenuMap");
		var button = Make<tk2dUIItem>("StartButton");
		Make<StartController>("StartUI", s => s.m_StartButton = button);
		Host.RunFrame();
		heroMenu.SelectedItem = hero;
		mapMenu.SelectedItem = map;
		return button;
	}

	[Fact]
	public void QuickStartMapsTheChosenHeroAndMapAndLoadsDemo()
	{
		QuickStartScreen("春丽", "食人部落").SimulateClick();
		Assert.Equal("2", GameController.m_HeroID);
		Assert.Equal("2", GameController.m_MapID);
		Assert.Equal("Demo", Application.loadedLevelName);

		Host.Reset();
		QuickStartScreen("星矢", "不存在的地图").SimulateClick();
		// A map name that is not in the menu's list gives map "1".
		Assert.Equal("1", GameController.m_MapID);
	}

	[Fact]
	public void ATurnedOffScreenDoesNotSubmitAndTurnedOnAgainSubmitsOnce()
	{
		tk2dUIItem button = QuickStartScreen("春丽", "食人部落");
		GameObject screen = GameObject.Find("StartUI");
		screen.SetActive(false);
		button.SimulateClick();
		// No level is loaded while the screen is inactive.
		Assert.Null(Application.loadedLevelName);

		screen.SetActive(true);
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { button.SimulateClick(); }
		finally { Console.SetOut(console); }
		// Each load writes a line, so exactly one match shows that the click is handled only once
		// after the screen is turned back on.
		Assert.Single(Regex.Matches(log.ToString(), "LoadLevel Demo"));
	}
}
