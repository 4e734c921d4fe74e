/*
 * Runs GameController's mission and achievement checks against copied tables and reads each State
 * back from the XML file, so each assertion also proves the change was saved.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

// Missions and achievements on the shipped tables (a copy: the game saves into it).
public class MissionTests : SceneTest
{
	string m_Assets;

	public MissionTests()
	{
		m_Assets = UseDataCopy();
		Make<GameController>("GameController");
	}

	string SavedState(string table, string id)
	{
		var doc = new XmlDocument();
		doc.Load(Path.Combine(m_Assets, "StreamingAssets", table + ".xml"));
		// Looks up the RECORD by its ID attribute; a missing ID leaves the node null, and the test
		// then fails on InnerText.
		return doc.SelectSingleNode("//RECORDS/RECORD[@ID='" + id + "']/State").InnerText;
	}

	[Fact]
	public void MissionTwoPaysOnlyTheGoalsMet()
	{
		GameController.m_CurrentMission = "2";
		// These totals meet sub-missions 4 and 5 only, so the mission itself must stay 0.
		GameController.m_SkipNum = 1;
		GameController.m_KillSum = 9;
		int coins = GameController.m_CoinNum, gems = GameController.m_GemNum;

		GameController.ProcessMisson();

		// MissionSub 4 and 5 pay 400 and 500 coins; 6 (10 kills) would pay 5 gems.
		Assert.Equal(coins + 900, GameController.m_CoinNum);
		Assert.Equal(gems, GameController.m_GemNum);
		Assert.Equal("1", SavedState("MissionSub", "4"));
		Assert.Equal("1", SavedState("MissionSub", "5"));
		Assert.Equal("0", SavedState("MissionSub", "6"));
		Assert.Equal("0", SavedState("Mission", "2"));
	}

	[Fact]
	public void AllGoalsDonePayTheMissionOnceAndMoveOn()
	{
		GameController.m_CurrentMission = "1";
		GameController.m_KillSum = 1;
		GameController.m_CoinSum = 1;
		GameController.m_ToolSum = 1;
		int coins = GameController.m_CoinNum, gems = GameController.m_GemNum;

		// The second call must pay nothing: the total stays 1300 coins, not 2600.
		GameController.ProcessMisson();
		GameController.ProcessMisson();

		// Goals 100 + 200 coins and 5 gems, mission 1000 coins and 10 gems.
		Assert.Equal(coins + 1300, GameController.m_CoinNum);
		Assert.Equal(gems + 15, GameController.m_GemNum);
		Assert.Equal("1", SavedState("Mission", "1"));
		GameController.MoveNextMission();
		Assert.Equal("2", GameController.m_CurrentMission);
	}

	[Fact]
	public void ThousandCoinsMakeOnlyTheThousandCoinAchievementClaimable()
	{
		GameController.m_CoinSum = 1000;

		GameController.ProcessAchieve();

		Assert.Equal("1", SavedState("Achieve", "37"));
		// The neighbouring achievements 36 and 38 stay 0, and the table in memory changes along
		// with the file.
		Assert.Equal("0", SavedState("Achieve", "36"));
		Assert.Equal("0", SavedState("Achieve", "38"));
		Assert.Equal("1", GameController.m_Achieve.Select("ID=37")[0]["State"]);
	}

	[Fact]
	public void TheRecordCarriesEachKillAchievementsLevelInProgress()
	{
		// The kill counters are set as text; the record columns Achieve1 and Achieve2 must then
		// read exactly as asserted.
		GameController.m_AchieveKill["AchieveKill1"] = GameController.m_AchieveKill["AchieveKill2"] = "100";
		GameController.m_AchieveKill["AchieveKill3"] = "5";

		GameController.ProcessAchieve();

		Assert.Equal("5.3", GameController.m_UserRecord.Rows[0]["Achieve1"]);
		Assert.Equal("0.1", GameController.m_UserRecord.Rows[0]["Achieve2"]);
	}
}
