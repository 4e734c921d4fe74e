/*
 * Creates GameController on a fresh copy of the data tables and checks three things. It loads
 * first-launch values. It counts the login streak on its first frame. Saved user info is read back
 * on the next load and also written into the record file.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

// Loading the game data at start and saving it, on a copy of the shipped tables.
public class DataTests : SceneTest
{
	[Fact]
	public void ShippedTablesLoadAsAFirstLaunch()
	{
		UseDataCopy();
		Make<GameController>("GameController");

		Assert.Equal("1", GameController.m_CurrentMission);
		Assert.Equal("0", GameController.isNewUser);
		Assert.Equal("0", GameController.m_HeroID);
		Assert.Equal("1", GameController.m_HeroUnLock["HeroUnLock0"]);
		Assert.Equal("0", GameController.m_HeroUnLock["HeroUnLock1"]);
	}

	[Fact]
	public void StartCountsTheLoginStreak()
	{
		UseDataCopy();
		// With no last login, the streak restarts at 1. A login yesterday extends 5 to 6, and one
		// three days ago resets it to 1.
		Assert.Equal(1, Launch(null, 5));
		Assert.Equal(6, Launch(DateTime.Now.AddDays(-1), 5));
		Assert.Equal(1, Launch(DateTime.Now.AddDays(-3), 5));
	}

	// A GameController whose loaded login data is replaced before its Start, as a saved file would hold it.
	static int Launch(DateTime? lastLogin, int streak)
	{
		// Reset gives each call its own scene. The login fields are overwritten after Make, which
		// loads the data, and before RunFrame, which runs Start, so Start sees them.
		Host.Reset();
		Make<GameController>("GameController");
		GameController.m_LastLoginTime = lastLogin == null ? string.Empty : lastLogin.Value.ToString("yyyy-MM-dd HH:mm:ss");
		GameController.m_ContinuousDay = streak;
		Host.RunFrame();
		return GameController.m_ContinuousDay;
	}

	[Fact]
	public void SavedUserInfoIsReadBackAndMirroredIntoTheRecord()
	{
		string assets = UseDataCopy();
		Make<GameController>("GameController");
		GameController.m_CoinNum = 4321;
		GameController.m_HeroUnLock["HeroUnLock3"] = "1";
		GameController.m_HeroLevel["HeroLevel3"] = "2";
		GameController.SaveUserInfo();

		// A new GameController on the same data copy must reload what SaveUserInfo wrote.
		Host.Reset();
		Make<GameController>("GameController");
		Assert.Equal(4321, GameController.m_CoinNum);
		Assert.Equal("2", GameController.m_HeroLevel["HeroLevel3"]);
		Assert.Equal("1", GameController.m_HeroUnLock["HeroUnLock3"]);

		var record = new XmlDocument();
		record.Load(Path.Combine(assets, "StreamingAssets", "UserRecord.xml"));
		Assert.Equal("4321", record.SelectSingleNode("//RECORDS/RECORD/Coin").InnerText);
		Assert.Equal("2", record.SelectSingleNode("//RECORDS/RECORD/Character3").InnerText);
		// Hero 3's level shows as Character3, while Character4, never changed, holds -1.
		Assert.Equal("-1", record.SelectSingleNode("//RECORDS/RECORD/Character4").InnerText);
	}
}
