/*
 * Checks what the game posts to its game server and what it shows from the replies. The server
 * runs on a loopback port through SceneTest.Server. Server(false) points GAME_SERVER at a closed
 * port, and Server() points it back, so a test can fail requests partway through. The server keeps
 * its records, advice and version settings for the whole test. The data tables are copied to a
 * temp folder, because a failed upload is saved to UserInfo.xml.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// What the game posts to its server, against the stand-in (stubs/GameServer)
// started in-process on a free local port (SceneTest.Server).
public class ServerTests : SceneTest
{
	readonly GameServer server;
	readonly MainMenuScene s;

	public ServerTests()
	{
		// The server starts before the scene is built, so GAME_SERVER is already set when the
		// scene starts.
		server = Server();
		UseDataCopy();
		s = MainMenuScene.Build();
	}

	/// <summary>
	/// Each upload carries whatever imei and nickname were set last, so As comes before every
	/// SendPaiHangInfo.
	/// </summary>
	static void As(string imei, string nick) { GameController.m_Imei = imei; GameController.m_NickName = nick; }

	static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }

	void Send(string handler) { s.control.gameObject.SendMessage(handler); }

	/// <summary>
	/// Reads text from row i of the rank list; path names a text mesh below that row.
	/// </summary>
	string RankRow(int i, string path) { return Text(s.control.layoutArrRank[i], path); }

	[Fact]
	public void UploadedScoresComeBackRankedAndAFailedUploadStaysQueued()
	{
		As("a", "Ann");
		GameController.SendPaiHangInfo("3,1,500," + Now());
		As("b", "Bob");
		GameController.SendPaiHangInfo("5,1,900," + Now());
		As("a", "Ann");
		Send("showRankWindow");
		Assert.Equal(new[] { "Bob", "900", "Ann", "500" }, new[] { RankRow(0, "RoleName"), RankRow(0, "scoreNum"), RankRow(1, "RoleName"), RankRow(1, "scoreNum") });
		// Only two players have uploaded, so the third row stays hidden.
		Assert.False(s.control.layoutArrRank[2].gameObject.activeSelf);
		// "Score" holds the current player's place: Ann is second, behind Bob's 900.
		Assert.Equal("2", Text(s.control.rankWindow, "Score"));

		Server(false);
		string queued = "3,1,1000," + Now();
		GameController.SendPaiHangInfo(queued);
		// While the server is down, the upload is kept in m_UploadScore and also written to
		// UserInfo.xml.
		Assert.Equal(queued, GameController.m_UploadScore);
		Assert.Contains(queued, File.ReadAllText(Path.Combine(Application.dataPath, "StreamingAssets", "UserInfo.xml")));

		Server();
		// The next successful upload also sends the queued score and empties the queue. Ann then
		// leads the challenge list with 1000, and the 0-flagged score appears only in the common
		// list.
		GameController.SendPaiHangInfo("3,0,10," + Now());
		Assert.Equal("", GameController.m_UploadScore);
		Send("rankChallengeRankOptionCard");
		Assert.Equal(new[] { "Ann", "1000", "1" }, new[] { RankRow(0, "RoleName"), RankRow(0, "scoreNum"), Text(s.control.rankWindow, "Score") });
		Send("rankCommonOnclick");
		Assert.Equal("10", RankRow(0, "scoreNum"));
		Assert.False(s.control.layoutArrRank[1].gameObject.activeSelf);
	}

	[Fact]
	public void TheFightRecordIsHeldByImei()
	{
		// The server keys the record by the Imei column, so the test looks it up under "a".
		GameController.m_UserRecord.Rows[0]["Imei"] = "a";
		GameController.m_UserRecord.Rows[0]["Name"] = "Ann";
		GameController.m_UserRecord.Rows[0]["Character3"] = "2";
		GameController.SendUserRecord();
		var record = server.Records["a"];
		// The post holds one more field than the table has columns; among the fields checked,
		// TerminalCode arrives as 10000.
		Assert.Equal(GameController.m_UserRecord.Columns.Count + 1, record.Count);
		Assert.Equal(new[] { "10000", "Ann", "2" }, new[] { record["TerminalCode"], record["Name"], record["Character3"] });
	}

	[Fact]
	public void TheChallengeWindowShowsTodaysLeaderOrTheRetryDialog()
	{
		As("b", "Bob");
		GameController.SendPaiHangInfo("5,1,900," + Now());
		As("a", "Ann");
		Send("challengeGame");
		// One frame lets the reply be handled before the window is checked.
		Host.RunFrame();
		Assert.True(s.control.challengeWindow.gameObject.activeSelf);
		// Row 20 is 5 × 4, which matches the 5 at the head of Bob's upload.
		Assert.Equal("本期队长：" + GameController.m_HeroInfo.Rows[20]["Name"], Text(s.control.challengeWindow, "heroName"));
		Assert.Equal("玩家:Bob", Text(s.control.challengeWindow, "infoBg1/roleName"));

		Server(false);
		Send("challengeGame");
		Host.RunFrame();
		Assert.True(s.control.SecondaryConfirmationWindow.gameObject.activeSelf);
		Assert.Equal("获取资料失败,请确认网络通畅后再试.", Text(s.control.SecondaryConfirmationWindow, "Info"));
		Host.RunFrame(16f); // the wait's timer leaves the retry dialog, and shows no old leader
		Assert.True(s.control.SecondaryConfirmationWindow.gameObject.activeSelf);
		Assert.False(s.control.challengeWindow.gameObject.activeSelf);
		Server();
		Send("secondConfirmBtnOnclick");
		Host.RunFrame();
		Assert.True(s.control.challengeWindow.gameObject.activeSelf);
		// After 16 more seconds the loaded window is still open.
		MainMenuScene.Run(16);
		Assert.True(s.control.challengeWindow.gameObject.activeSelf);
		Send("showNetWaiting"); // a short reply fails as a failed request does
		s.control.gameObject.SendMessage("parseChallengeInfo", "3#Bob,900#0,1,2,3");
		Assert.Equal("获取资料失败,请确认网络通畅后再试.", Text(s.control.SecondaryConfirmationWindow, "Info"));
	}

	[Fact]
	public void VersionCheckAndFeedbackPostToTheServer()
	{
		// isUpdate is set again before each check; with no newer version on the server, no dialog
		// opens.
		Loading.isUpdate = true;
		Send("verUpdate");
		Assert.False(s.control.SecondaryConfirmationWindow.gameObject.activeSelf);

		server.LatestVersion = "1.1";
		server.UpdateUrl = "http://example.invalid/game.apk";
		Loading.isUpdate = true;
		Send("verUpdate");
		Assert.Equal("检测到新版本,是否升级?", Text(s.control.SecondaryConfirmationWindow, "Info"));

		As("a", "Ann");
		// The text includes & and #, to show that the message reaches the server unchanged under
		// the player's imei.
		s.control.msgWindow.transform.Find("TextInput").GetComponent<tk2dUITextInput>().Text = "英雄太少了 & 再加点#";
		Send("sendMsgOnclickEvent");
		Assert.Equal("a", server.Advice[0].Key);
		Assert.Equal("英雄太少了 & 再加点#", server.Advice[0].Value);
	}
}
