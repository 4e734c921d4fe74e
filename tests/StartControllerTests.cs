using UnityEngine;
using Xunit;

public class StartControllerTests : SceneTest
{
	static void QuickStart(string hero, string map)
	{
		var heroMenu = Make<tk2dUIDropDownMenu>("DropDownMenuHero");
		var mapMenu = Make<tk2dUIDropDownMenu>("DropDownMenuMap");
		var button = Make<tk2dUIItem>("StartButton");
		Make<StartController>("StartUI", s => s.m_StartButton = button);
		Host.RunFrame();
		heroMenu.SelectedItem = hero;
		mapMenu.SelectedItem = map;
		button.SimulateClick();
	}

	[Fact]
	public void QuickStartMapsTheChosenHeroAndMapAndLoadsDemo()
	{
		QuickStart("春丽", "食人部落");
		Assert.Equal("2", GameController.m_HeroID);
		Assert.Equal("2", GameController.m_MapID);
		Assert.Equal("Demo", Application.loadedLevelName);

		Host.Reset();
		QuickStart("星矢", "不存在的地图");
		Assert.Equal("1", GameController.m_MapID);
	}
}
