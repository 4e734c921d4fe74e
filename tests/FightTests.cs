/*
 * Plays the fight scene built by FightScene and checks its rules: HUD counters, steering, aiming
 * cones, kills, pick-ups, squads, the portal, game over, revives and pause. Each test starts from
 * Fight(), then acts for the engine by raising swipes, sending OnTriggerEnter or button messages,
 * and placing units with Enemy and Thing. Time moves only through Host.RunFrame and Frames, so
 * each check sees an exact frame count. Most tests set m_TeamSpeed to 0 so the hero stays put.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : FightScene
{
	[Fact]
	public void FightStartSpawnsTheHeroPostsTheRecordAndDrawsTheCounters()
	{
		// The server is set up before Fight() so it receives the record posted at fight start,
		// exactly one, with TerminalCode 10000.
		GameServer server = Server();
		SenceController sence = Fight();
		Assert.Equal("10000", Assert.Single(server.Records).Value["TerminalCode"]);
		Assert.Equal("Hero_0_0_Down", Hero.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.True(Hero.transform.position.y < 8.48f);
		sence.m_Kill = 42;
		sence.m_Score = 1234;
		sence.m_Coin = 7;
		Host.RunFrame();
		// Kills use five digits: 42 gives 0,0,0,4,2. The three leading zeros are dimmed to alpha
		// 0.2 and the significant digits stay at 1.
		Assert.Equal(new[] { "redNum0", "redNum0", "redNum0", "redNum4", "redNum2" }, Enumerable.Range(0, 5).Select(i => Hud<tk2dSprite>("Anchor (UpperRight)/KilledInfo/KilledNum" + i).spriteName));
		Assert.Equal(new[] { 0.2f, 0.2f, 0.2f, 1f, 1f }, Enumerable.Range(0, 5).Select(i => Hud<tk2dSprite>("Anchor (UpperRight)/KilledInfo/KilledNum" + i).color.a));
		// The score uses seven digits, so 1234 fills ScoreNum3 to ScoreNum6.
		Assert.Equal("whiteNum1whiteNum2whiteNum3whiteNum4", string.Concat(Enumerable.Range(3, 4).Select(i => Hud<tk2dSprite>("Anchor (UpperCenter)/ScoreInfo/ScoreNum" + i).spriteName)));
		Assert.Equal("yellowNum7", Hud<tk2dSprite>("Anchor (UpperLeft)/MoneyInfo/moneyNum4").spriteName);
		// The team count reads 1 with no followers, so it includes the hero. It reads 2 after one
		// pick-up.
		Assert.Equal("blue1", Hud<tk2dSprite>("Anchor (UpperLeft)/TeamInfo/teamNum1").spriteName);
		Assert.Equal("blue1", Hud<tk2dSprite>("Anchor (UpperLeft)/TeamInfo/lockNum1").spriteName);
	}

	[Fact]
	public void SwipesAndArrowButtonsTurnTheHeroAndCameraButNeverStraightBack()
	{
		Fight();
		HeroController hero = Hero;
		Transform camera = GameObject.Find("Main Camera").transform;
		SwipeRecognizer swipe = hero.GetComponent<SwipeRecognizer>();
		Vector3 from = hero.transform.position, cameraFrom = camera.position;
		// A Right swipe right after Left would reverse the hero, so it is ignored.
		swipe.RaiseSwipe(FingerGestures.SwipeDirection.Left);
		Host.RunFrame();
		swipe.RaiseSwipe(FingerGestures.SwipeDirection.Right);
		Host.RunFrame();
		Assert.Equal("Left", hero.m_CurrentDirection);
		// Each frame moves the hero 5/30 unit, so two frames give 1/3 unit left, and the camera
		// shifts by the same x.
		Assert.Equal(from.x - 2 * 5f / 30, hero.transform.position.x, 4);
		Assert.Equal(from.x - hero.transform.position.x, cameraFrom.x - camera.position.x, 4);
		// A swipe toward the upper right turns the hero Up.
		swipe.RaiseSwipe(FingerGestures.SwipeDirection.UpperRightDiagonal);
		Host.RunFrame();
		Assert.Equal("Hero_0_0_Up", hero.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		GameObject.Find("control").SendMessage("heroRightOnclick");
		Host.RunFrame();
		Assert.Equal("Right", hero.m_CurrentDirection);
	}

	[Fact]
	public void WithDlwTheHeroShootsTwiceItsDamageAndWithSjItsCooldownRestartsFromHalfTheRate()
	{
		Fight();
		HeroController hero = Hero;
		// Speed 0 keeps the enemy placed 3 units below dead ahead while the hero faces Down.
		hero.m_TeamSpeed = 0;
		hero.m_ToolTipController_Dlw.m_TipEnable = hero.m_ToolTipController_Sj.m_TipEnable = true;
		hero.m_ToolTipController_Dlw.m_Time = hero.m_ToolTipController_Sj.m_Time = 60;
		Enemy("1", hero.transform.position - new Vector3(0, 3, 0));
		Host.RunFrame();
		GameObject[] shots = GameObject.FindGameObjectsWithTag("HeroAttack");
		// With Dlw on, the only shot carries twice the base power of 10.
		Assert.Equal(2 * 10f, Assert.Single(shots).GetComponent<HeroAttackFarController>().m_AttackPower);
		// Nine frames later a second shot exists, the shorter cooldown under Sj.
		Frames(9);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("HeroAttack").Length);
	}

	[Fact]
	public void TheHeroShootsAtAnEnemyInsideItsConeAndNotOutsideIt()
	{
		Fight();
		HeroController hero = Hero;
		hero.m_TeamSpeed = 0;
		// At (2, -1) the enemy is about 63 degrees off the Down heading. At (1, -3) it is about 18
		// degrees off.
		EnemyController enemy = Enemy("1", hero.transform.position + new Vector3(2, -1, 0));
		Host.RunFrame();
		Assert.Empty(GameObject.FindGameObjectsWithTag("HeroAttack"));
		enemy.transform.position = hero.transform.position + new Vector3(1, -3, 0);
		Host.RunFrame();
		Assert.Single(GameObject.FindGameObjectsWithTag("HeroAttack"));

		// Facing Right, the cone wraps past 0 degrees: an enemy a little below the heading is in it.
		foreach (GameObject shot in GameObject.FindGameObjectsWithTag("HeroAttack")) UnityEngine.Object.Destroy(shot);
		hero.GetComponent<SwipeRecognizer>().RaiseSwipe(FingerGestures.SwipeDirection.Right);
		// At (3, -0.5) the enemy lies about 9.5 degrees below Right, which is 350.5 on a 0 to 360
		// scale. The 30 frames allow the turn and the shot.
		enemy.transform.position = hero.transform.position + new Vector3(3, -0.5f, 0);
		Frames(30);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("HeroAttack"));
		HeroSubController follower = PickUp(hero);
		follower.m_TeamSpeed = 0;
		// About 17 degrees below Right of the follower. The follower must have turned Right with
		// the hero and parented its own shot, the clone for attack prefab 1 of hero 3.
		enemy.transform.position = follower.transform.position + new Vector3(1, -0.3f, 0);
		Frames(2);
		Assert.Equal("Right", follower.m_CurrentDirection);
		Assert.NotNull(follower.transform.Find("HeroAttack_1_3(Clone)"));
	}

	[Fact]
	public void AShotThatOutdamagesASquadLeaderKillsTheSquadScoresAndLeavesLoot()
	{
		SenceController sence = Fight();
		HeroController hero = Hero;
		hero.m_TeamSpeed = 0;
		// The leader gets one member, enemy ID 2, placed 1.5 units above it.
		EnemyController leader = Enemy("1", hero.transform.position - new Vector3(0, 3, 0), "Squad", "2");
		Frames(2);
		// HP 5 is below the shot's power of 10, so one hit kills the leader, and the member dies
		// with it.
		leader.m_CurrentHp = 5;
		int killSum = GameController.m_KillSum, achieveKillSum = GameController.m_AchieveKillSum;
		GameObject.FindGameObjectsWithTag("HeroAttack")[0].SendMessage("OnTriggerEnter", leader.GetComponent<Collider>());
		Assert.Equal(2, sence.m_Kill);
		// Together the two kills score 10 + 20, and both running kill totals rise by 2.
		Assert.Equal(10 + 20, sence.m_Score);
		Assert.Equal(killSum + 2, GameController.m_KillSum);
		Assert.Equal(achieveKillSum + 2, GameController.m_AchieveKillSum);
		Assert.Equal("1", GameController.m_Kill["Kill1"].ToString());
		Assert.Equal("1", GameController.m_AchieveKill["AchieveKill1"].ToString());
		Host.RunFrame();
		Assert.Null(GameObject.Find("EnemyObjMap1(Clone)Squad_1"));
		// Stopping each death animation ends it. Once no EnemyDead clone is left, an object named
		// Coin, tagged Tool, remains.
		for (GameObject dead; (dead = GameObject.Find("EnemyDead(Clone)")) != null; Host.RunFrame())
			dead.GetComponent<tk2dSpriteAnimator>().Stop();
		Assert.Equal("Tool", GameObject.Find("Coin").tag);
	}

	[Fact]
	public void PickUpsPayScoreAndCountAndTheirPowerUpsWearOff()
	{
		SenceController sence = Fight();
		HeroController hero = Hero;
		int coins = GameController.m_CoinNum, coinSum = GameController.m_CoinSum, tools = GameController.m_ToolSum, scoreSum = GameController.m_ScoreSum;
		EnemyController bombed = Enemy("1", new Vector3(5, 5, -1)), frozen = Enemy("3", new Vector3(-5, 5, -1));
		// Enemy sets a 60-second freeze. Zeroing it lets the freeze from the pick-ups be read from
		// scratch.
		frozen.m_BingTime = 0;
		Host.RunFrame();
		foreach (string tool in new[] { "Coin", "Box", "Dlw", "Zd", "Dxq" })
			hero.gameObject.SendMessage("OnTriggerEnter", Thing(tool, "Tool", bombed.transform.position));
		Host.RunFrame();
		// The coin goes to m_Coin and both coin totals. The score rises by 4 × 10 and the tool
		// count by 4.
		Assert.Equal(1, sence.m_Coin);
		Assert.Equal(coins + 1, GameController.m_CoinNum);
		Assert.Equal(coinSum + 1, GameController.m_CoinSum);
		Assert.Equal(4 * 10, sence.m_Score);
		Assert.Equal(scoreSum + 4 * 10, GameController.m_ScoreSum);
		Assert.Equal(tools + 4, GameController.m_ToolSum);
		Assert.Equal(5 - 1, GameObject.FindGameObjectsWithTag("Tool").Count(t => t.name == "Coin"));
		Assert.True(hero.m_ToolTipController_Dlw.m_TipEnable);
		// A 5-second freeze has begun, with at most one frame taken off, and a Bing clone hangs on
		// the enemy.
		Assert.InRange(frozen.m_BingTime, 4.9f, 5f);
		Assert.NotNull(frozen.transform.Find("Bing(Clone)"));
		GameObject boom = GameObject.Find("Boom(Clone)");
		// The Boom is at scale 2, and its trigger on the bombed enemy counts one kill.
		Assert.Equal(2f, boom.transform.localScale.x);
		boom.SendMessage("OnTriggerEnter", bombed.GetComponent<Collider>());
		Assert.Equal(1, sence.m_Kill);
		// One 5-second frame destroys the enemy and runs out Dlw and the freeze. Comparing with ==
		// null reads a destroyed Unity object as null.
		Host.RunFrame(5f);
		Assert.True(bombed == null);
		Assert.False(hero.m_ToolTipController_Dlw.m_TipEnable);
		Assert.Null(GameObject.Find("Bing(Clone)"));

		hero.m_CurrentHp = 1;
		hero.gameObject.SendMessage("OnTriggerEnter", Thing("Xlb", "Tool", hero.transform.position));
		// The heal is m_Hp times the Recovery of tool 2 at its current level. For example, with
		// m_Hp 100 and Recovery 0.3, HP goes from 1 to 31.
		float recovery = float.Parse(GameController.m_ToolInfo.Select("ToolID=2 and Level=" + GameController.m_ToolLevel["ToolLevel2"])[0]["Recovery"].ToString());
		Assert.Equal(1 + hero.m_Hp * recovery, hero.m_CurrentHp, 3);
	}

	// Picks up a follower of hero 3; returns the newcomer.
	static HeroSubController PickUp(HeroController hero)
	{
		var tool = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Tool"));
		// The sprite name picks the hero that joins; Hero_3_0 gives hero 3.
		tool.transform.Find("Hero").GetComponent<ToolController>().m_SpriteName = "Hero_3_0";
		hero.gameObject.SendMessage("OnTriggerEnter", tool.GetComponent<Collider>());
		// The newcomer is the Hero child of the last name in m_Team.
		return GameObject.Find(hero.m_Team[hero.m_Team.Count - 1] + "/Hero").GetComponent<HeroSubController>();
	}

	// An enemy past its spawn flash runs into the follower.
	static void Lose(HeroSubController follower)
	{
		EnemyController enemy = Enemy("1", follower.transform.position);
		// The frame starts the enemy. Then m_LiveTime 3 puts it past its spawn flash.
		Host.RunFrame();
		enemy.m_LiveTime = 3;
		enemy.gameObject.SendMessage("OnTriggerEnter", follower.GetComponent<Collider>());
	}

	[Fact]
	public void APickedUpFollowerJoinsTheTeamTurnsWhereTheHeroTurnedAndIsLostToAnEnemy()
	{
		SenceController sence = Fight();
		HeroController hero = Hero;
		HeroSubController follower = PickUp(hero);
		// The team stores the clone's object name with its team index appended.
		Assert.Equal("HeroSub3(Clone)1", Assert.Single(hero.m_Team.Cast<string>()));
		// The newcomer starts 2 units above the hero, behind it while the hero walks Down.
		Assert.Equal(hero.transform.position.y + 2, follower.transform.position.y);
		Host.RunFrame();
		Assert.Equal("blue2", Hud<tk2dSprite>("Anchor (UpperLeft)/TeamInfo/teamNum1").spriteName);
		hero.GetComponent<SwipeRecognizer>().RaiseSwipe(FingerGestures.SwipeDirection.Left);
		Host.RunFrame();
		float turnedAt = hero.transform.position.y;
		// Two units at 5/30 a frame take 12 frames, within the 14 given, so the follower turns
		// Left at the hero's turn point.
		Frames(14);
		Assert.Equal("Left", follower.m_CurrentDirection);
		Assert.Equal(turnedAt, follower.transform.position.y, 3);
		Lose(follower);
		// Losing the only follower empties the team, m_Kill reads 1, and a HeroDead clone appears.
		Assert.Empty(hero.m_Team);
		Assert.Equal(1, sence.m_Kill);
		Assert.NotNull(GameObject.Find("HeroDead(Clone)"));

		// A team lost while a turn was pending: the next newcomer follows the hero, not those turns.
		HeroSubController first = PickUp(hero);
		hero.GetComponent<SwipeRecognizer>().RaiseSwipe(FingerGestures.SwipeDirection.Up);
		Host.RunFrame();
		HeroSubController second = PickUp(hero);
		Lose(first);
		Lose(second);
		Host.RunFrame();
		Assert.Empty(hero.m_Team);
		HeroSubController next = PickUp(hero);
		Assert.Empty(next.m_CommandList);
		// With the hero walking Up, the newcomer starts 2 units below it.
		Assert.Equal(hero.transform.position - new Vector3(0, 2, 0), next.transform.position);

		// A turn straight back keeps the follower going the old way.
		next.m_CurrentDirection = "Down";
		next.m_Direction = "Up";
		float y = next.transform.position.y;
		Host.RunFrame();
		// Down with Up requested would be straight back, so the follower keeps moving down.
		Assert.True(next.transform.position.y < y);

		// A boss that ran into one follower takes the next one a second later.
		HeroSubController last = PickUp(hero);
		EnemyController boss = Enemy("101", hero.transform.position + new Vector3(5, 0, 0));
		Host.RunFrame();
		boss.m_LiveTime = 3;
		boss.gameObject.SendMessage("OnTriggerEnter", next.GetComponent<Collider>());
		// Enemy 101 takes one follower, 31 frames pass, and then it takes the other. The team ends
		// empty.
		Frames(31);
		boss.gameObject.SendMessage("OnTriggerEnter", last.GetComponent<Collider>());
		Host.RunFrame();
		Assert.Empty(hero.m_Team);
	}

	[Fact]
	public void EnemiesSpawnInSquadsThatFollowTheirLeaderAndHurtTheHero()
	{
		Fight();
		GameObject[] leaders = GameObject.FindGameObjectsWithTag("Enemy");
		// The builder spawned three leaders during Fight's frames, each with its Hp_<id> value
		// from m_HtEnemyInfo. Each leader with a team has two members.
		Assert.Equal(3, leaders.Length);
		foreach (EnemyController spawned in leaders.Select(e => e.GetComponent<EnemyController>()))
			Assert.Equal(float.Parse(GameController.m_HtEnemyInfo["Hp_" + spawned.m_EnemyID].ToString()), spawned.m_Hp);
		Assert.Equal(2 * leaders.Count(e => e.GetComponent<EnemyController>().m_Team.Count > 0), GameObject.FindGameObjectsWithTag("EnemySub").Length);

		// The squad starts in the lower-left corner, just inside the walls at ±19, and is then
		// unfrozen.
		EnemyController leader = Enemy("1", new Vector3(-17.5f, -17.01f, -1), "Squad", "2");
		EnemySubController member = GameObject.Find("EnemyObjMap1(Clone)Squad_1/Enemy").GetComponent<EnemySubController>();
		leader.m_BingTime = member.m_BingTime = 0;
		// After 27 frames both walk Right, the member on the leader's row and more than 1.5 units
		// behind it.
		Frames(27);
		Assert.Equal("Right", leader.m_CurrentDirection);
		Assert.Equal("Right", member.m_CurrentDirection);
		Assert.Equal(-17.01f, member.transform.position.y);
		Assert.True(member.transform.position.x < leader.transform.position.x - 1.5f);

		HeroController hero = Hero;
		hero.m_TeamSpeed = 0;
		EnemyController shooter = Enemy("3", hero.transform.position + new Vector3(0, 2, 0));
		// One frame starts the shooter. Once unfrozen and past its flash it fires, and the shot
		// needs one more frame before its trigger.
		Host.RunFrame();
		shooter.m_BingTime = 0;
		shooter.m_LiveTime = 3;
		Host.RunFrame();
		GameObject shot = GameObject.Find("EnemyAttack1Map1(Clone)");
		Host.RunFrame();
		shot.SendMessage("OnTriggerEnter", hero.GetComponent<Collider>());
		// The shot costs 10 HP and freezes the hero for 3 seconds. The Map2Hinder obstacle then
		// costs another 10.
		Assert.Equal(hero.m_Hp - 10, hero.m_CurrentHp);
		Assert.Equal(3f, hero.m_BingTime);
		Assert.NotNull(hero.transform.Find("EnemyAttackEffect(Clone)"));
		var hinder = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Map2Hinder"));
		Host.RunFrame();
		hinder.transform.Find("Hinder").gameObject.SendMessage("OnTriggerEnter", hero.GetComponent<Collider>());
		Assert.Equal(hero.m_Hp - 20, hero.m_CurrentHp);

		// Facing Right, the cones wrap past 0 degrees: a hero a little below the heading is attacked.
		// Along the wall the leader may have turned at random, so it is put back in the corner, where
		// it keeps going Right.
		leader.m_LiveTime = member.m_LiveTime = 3;
		leader.m_TeamSpeed = member.m_TeamSpeed = 0;
		// At (0.8, -0.2) from the member, the hero is about 14 degrees below its Right heading. At
		// (3, -0.5) from the leader, it is about 9.5 degrees below.
		hero.transform.position = member.transform.position + new Vector3(0.8f, -0.2f, 0);
		Host.RunFrame();
		Assert.True(member.m_CurrentAttackTime > 0);
		leader.transform.position = new Vector3(-17.5f, -17.01f, -1);
		leader.m_CurrentDirection = "Right";
		hero.transform.position = leader.transform.position + new Vector3(3, -0.5f, 0);
		Host.RunFrame();
		Assert.True(leader.m_CurrentAttackTime > 0);

		// Where the locale writes decimals with a comma, a member walking down still sits just behind -1.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The culture is restored in finally, so a failing assertion does not leave the comma
		// culture for later tests.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Enemy("1", new Vector3(5, 5, -1), "Comma", "2");
			Host.RunFrame();
			Assert.Equal(-1 + 0.001f, GameObject.Find("EnemyObjMap1(Clone)Comma_1/Enemy").transform.position.z, 4);
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void APortalOpensAfterThreeMinutesAndTakesTheHeroToAnotherMap()
	{
		Fight();
		DoorController door = Build(new GameObject("ToolDoor") { tag = "Tool" }, ":DoorController,tk2dSprite,Collider").GetComponent<DoorController>();
		Host.RunFrame();
		// m_LiveTime 180 is three minutes in seconds. The next frame opens the door: its sprite
		// name DoorN names map N, here not 1, and it rises to z -0.99.
		door.m_LiveTime = 180;
		Host.RunFrame();
		string map = door.m_SpriteName.Replace("Door", "");
		Assert.NotEqual("1", map);
		Assert.Equal(-0.99f, door.transform.position.z);
		// Entering the door stops time. 170 frames later the map ID and the map's material have
		// changed, time runs again, and no enemy of map 1 remains.
		Hero.gameObject.SendMessage("OnTriggerEnter", door.GetComponent<Collider>());
		Host.RunFrame();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(2f, door.transform.position.z);
		Frames(170);
		Assert.Equal(map, GameController.m_MapID);
		Assert.Equal("Map" + map, GameObject.Find("Map1").GetComponent<Renderer>().material.name);
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Enemy"), e => e.transform.parent.name.StartsWith("EnemyObjMap1"));
		Frames(40); // the preloaded squad goes as one, leaving no leader without its member
	}

	[Fact]
	public void HittingAWallEndsTheGameSavesTheRecordsAndOffersARevive()
	{
		SenceController sence = Fight();
		sence.m_Score = 500;
		sence.m_Kill = GameController.m_KillSum = 3;
		sence.m_Coin = 7;
		int coins = GameController.m_CoinNum;
		// Touching WallDown ends the game, and 31 frames let the ending run until time stops.
		Hero.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("WallDown").GetComponent<Collider>());
		Frames(31);
		Assert.Equal(0f, Time.timeScale);
		// PlayerPrefs keep this run's kills, score and coins. The top records take them and are
		// written to UserInfo.xml.
		Assert.Equal(new[] { 3, 500, 7 }, new[] { "Kill", "Score", "Coin" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(new[] { 500, 3, 7 }, new[] { GameController.m_TopScore, GameController.m_TopKill, GameController.m_TopSingleCoin });
		Assert.Contains("<TopScore>500</TopScore>", File.ReadAllText(Application.dataPath + "/StreamingAssets/UserInfo.xml"));
		Assert.Equal("1", GameController.m_MissionSub.Select("ID=1")[0]["State"]);
		Assert.Equal(coins + 100, GameController.m_CoinNum);
		// The revive window hangs under the HUD's middle anchor and shows the score and price x1.
		// Its button sends to the control object.
		Transform window = GameObject.Find("Main Camera/Anchor (MiddleCenter)/ResurgenceWindow(Clone)").transform;
		Assert.Equal("500", Text(window, "fenValue"));
		Assert.Equal("x1", Text(window, "ResurgenceBtn/num"));
		Assert.Equal(GameObject.Find("control"), window.Find("ResurgenceBtn").GetComponent<tk2dUIItem>().sendMessageTarget);
	}

	[Fact]
	public void RevivingCostsGemsAndDoublesThePriceAndWithTooFewGemsOpensTheShop()
	{
		Fight();
		HeroController hero = Hero;
		System.Action die = () =>
		{
			var shot = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/EnemyAttack1Map1"));
			// Power 1000 kills the hero outright. The frame lets the shot start before its
			// trigger.
			shot.GetComponent<EnemyAttackFarController>().m_AttackPower = 1000;
			Host.RunFrame();
			shot.SendMessage("OnTriggerEnter", hero.GetComponent<Collider>());
			Frames(31);
		};
		die();
		Assert.Equal(0f, Time.timeScale);
		int gems = GameController.m_GemNum, revives = GameController.m_AchieveReLive;
		// SimulateClick raises OnClick, then sends resurgenceBtnOnclick to the control.
		FightingUIControll.ResurgenceWindow.transform.Find("ResurgenceBtn").GetComponent<tk2dUIItem>().SimulateClick();
		// A revive costs one gem and sets reLiveNum to 2 for the next one. It restores full HP and
		// speed 5 and restarts time.
		Assert.Equal(gems - 1, GameController.m_GemNum);
		Assert.Equal(2, SenceController.reLiveNum);
		Assert.Equal(revives + 1, GameController.m_AchieveReLive);
		Assert.Equal(hero.m_Hp, hero.m_CurrentHp);
		Assert.Equal(5f, hero.m_TeamSpeed);
		Assert.Equal(1f, Time.timeScale);
		Host.RunFrame();
		Assert.True(FightingUIControll.ResurgenceWindow == null);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));

		die();
		// The second death shows x2. With only 1 gem, the click opens the shop, scaled to 0.48,
		// instead.
		Assert.Equal("x2", Text(FightingUIControll.ResurgenceWindow.transform, "ResurgenceBtn/num"));
		GameController.m_GemNum = 1;
		FightingUIControll.ResurgenceWindow.transform.Find("ResurgenceBtn").GetComponent<tk2dUIItem>().SimulateClick();
		Host.RunFrame();
		Assert.True(FightingUIControll.ResurgenceWindow == null);
		Assert.Equal(0.48f, FightingUIControll.shopWindow.transform.localScale.x);
		FightingShopControl.shopPageIndex = 0;
		FightingUIControll.shopWindow.transform.Find("Buy/1").gameObject.SendMessage("buyOnclickEvent");
		Assert.StartsWith("购买中量黄豆需要花费2人民币", Text(FightingUIControll.shopWindow.transform, "secondWindow/info"));
		// The control's messgae call with the success string adds 22 gems and shows that string as
		// a toast.
		GameObject.Find("control").SendMessage("messgae", "支付成功");
		Assert.Equal(1 + 22, GameController.m_GemNum);
		Assert.Equal("支付成功", Text(FightingUIControll.shopWindow.transform, "toastWindow/TextMesh0"));
	}

	[Fact]
	public void PauseFreezesTimeAndShowsTheGoalsResumeRestoresItAndTheMenuButtonsLeave()
	{
		Fight();
		GameObject control = GameObject.Find("control");
		// Pausing sets time scale 0, so three frames leave the hero where it was.
		control.SendMessage("pauseGameBtnOnclick");
		Vector3 at = Hero.transform.position;
		Frames(3);
		Assert.Equal(at, Hero.transform.position);
		Transform window = GameObject.Find("Main Camera/Anchor (MiddleCenter)/pauseWindow(Clone)").transform;
		Assert.Equal("杀死1个敌人", Text(window, "TaskName0"));
		Assert.Equal("0/1", Text(window, "TaskValue0"));
		// Continue restores time at once, and the window is destroyed on the next frame.
		window.Find("continueBtn").GetComponent<tk2dUIItem>().SimulateClick();
		Assert.Equal(1f, Time.timeScale);
		Host.RunFrame();
		Assert.True(window == null);
		// Holding Escape for two frames pauses again.
		Input.keys.Add(KeyCode.Escape);
		Frames(2);
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find("pauseWindow(Clone)"));
		foreach (string[] exit in new[] { new[] { "againGameBtnOnclick", "ResultUI" }, new[] { "againStartBtnOnclick", "Demo" }, new[] { "selectRoleOnclick", "mainMenu" } })
		{
			// Time scale is zeroed before each exit, so its reset to 1 shows alongside the scene
			// loaded.
			Time.timeScale = 0;
			control.SendMessage(exit[0]);
			Assert.Equal(exit[1], Application.loadedLevelName);
			Assert.Equal(1f, Time.timeScale);
		}
		// After the exits, MainMenu.showUIIndex reads 1, and the main-menu button sets it to 0.
		Assert.Equal(1, MainMenu.showUIIndex);
		control.SendMessage("backMainMenuBtnOnclick");
		Assert.Equal(0, MainMenu.showUIIndex);
	}
}
