using System;
using System.Collections.Generic;
using System.Data;
using UnityEngine;

// The fight scene (Demo) as the engine would load it after the menus: the data loaded, the camera with
// its HUD, the map, walls, enemy builder and "control", and the prefabs the fight instantiates. Scenes
// and prefabs are engine content: these are blank objects with only the children and scripts the code
// looks up.
public abstract class FightScene : SceneTest
{
	static GameObject s_Assets;

	// Children of root from "a/b:Script,Script" specs: a path of names (created as needed) and the
	// scripts it carries. Animators start playing, as tk2d's "play automatically" does.
	protected static GameObject Build(GameObject root, params string[] specs)
	{
		foreach (string spec in specs)
		{
			string[] part = spec.Split(':');
			GameObject go = FindOrAdd(root.transform, part[0]).gameObject;
			if (part.Length > 1)
				foreach (string script in part[1].Split(','))
					(go.AddComponent(script) as tk2dSpriteAnimator)?.Play(go.name);
		}
		return root;
	}

	// A prefab registered as "Prefab/<name>": kept under an inactive holder, out of the scene, so that
	// only its clones wake.
	protected static GameObject Prefab(string name, params string[] specs)
	{
		if (s_Assets == null) { s_Assets = new GameObject("(assets)"); s_Assets.SetActive(false); }
		var go = new GameObject(name);
		go.transform.parent = s_Assets.transform;
		Resources.Register("Prefab/" + name, Build(go, specs));
		return go;
	}

	// A hero, follower or enemy prefab: its tagged child carries the scripts and a health bar.
	static void Unit(string name, string child, string tag, string scripts)
	{
		string bar = child + "/Bar/Background";
		GameObject unit = Prefab(name, child + ":" + scripts + ",Collider", child + "/Bar:tk2dUIProgressBar", bar + ":tk2dSprite",
			bar + "/ProgressBarHighlight:tk2dClippedSprite").transform.Find(child).gameObject;
		unit.tag = tag;
		Component controller = unit.GetComponent(typeof(SenceController).Assembly.GetType(scripts.Split(',')[0]));
		controller.GetType().GetField("m_BloodBar").SetValue(controller, unit.transform.Find("Bar").GetComponent<tk2dUIProgressBar>());
	}

	// The attack script a table row's AttackType (0 ranged, 1 melee) names.
	static string Attack(string who, DataRow row) { return who + (row["AttackType"].ToString() == "0" ? "AttackFar" : "AttackMelee") + "Controller"; }

	// An object the physics engine reports in OnTriggerEnter.
	protected static Collider Thing(string name, string tag, Vector3 position)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = position;
		return go.AddComponent<Collider>();
	}

	// An enemy as the builder makes one, frozen so that it stays where it is put; with a member ID, a
	// squad leader named "<prefab>(Clone)<squad>" with one member that follows it.
	protected static EnemyController Enemy(string id, Vector3 at, string squad = "", string memberId = null)
	{
		var leader = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/EnemyObjMap" + GameController.m_MapID));
		leader.name += squad;
		EnemyController enemy = leader.transform.Find("Enemy").GetComponent<EnemyController>();
		enemy.m_EnemyID = id;
		enemy.m_BingTime = 60;
		enemy.transform.position = at;
		if (memberId == null) return enemy;
		var member = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Enemy1ObjMap" + GameController.m_MapID));
		member.name = leader.name + "_1";
		EnemySubController sub = member.transform.Find("Enemy").GetComponent<EnemySubController>();
		sub.m_TeamLeader = leader.name;
		sub.m_EnemyID = memberId;
		sub.m_BingTime = 60;
		sub.transform.position = at + new Vector3(0, 1.5f, 0);
		enemy.m_Team.Add(member.name);
		return enemy;
	}

	protected static void Frames(int count) { for (int i = 0; i < count; i++) Host.RunFrame(); }

	protected static HeroController Hero { get { return GameObject.Find("HeroObj").transform.Find("Hero").GetComponent<HeroController>(); } }

	protected static T Hud<T>(string path) where T : Component { return GameObject.Find("Main Camera/" + path).GetComponent<T>(); }

	// The game data (a fresh copy of the tables) and the "Music" object of the first scene.
	protected void Data()
	{
		UseDataCopy();
		GameController.m_Audio = Build(new GameObject("Music"), ":AudioSource");
		Make<GameController>("GameController");
	}

	// Loads the fight on the given map, as startGame / the quick start leave it, and runs its first frames.
	protected SenceController Fight(string map = "1")
	{
		Data();
		GameController.m_MapID = map;
		for (int m = 1; m <= 5; m++)
		{
			Prefab("Map" + m, ":tk2dSprite,Renderer").GetComponent<Renderer>().material = new Material { name = "Map" + m };
			Unit("EnemyObjMap" + m, "Enemy", "Enemy", "EnemyController,tk2dSpriteAnimator,tk2dSprite");
			Unit("EnemyObjMap" + m + "Boss", "Enemy", "Enemy", "EnemyController,tk2dSpriteAnimator,tk2dSprite");
			Unit("Enemy1ObjMap" + m, "Enemy", "EnemySub", "EnemySubController,tk2dSpriteAnimator,tk2dSprite");
			foreach (DataRow row in GameController.m_EnemyInfo.Rows)
				Prefab("EnemyAttack" + row["AttackPrefabID"] + "Map" + m, ":" + Attack("Enemy", row) + ",tk2dSpriteAnimator,Collider");
			Prefab("EnemyAttackEffectMap" + m, ":EnemyAttackEffectController,tk2dSpriteAnimator");
		}
		Prefab("Map2Hinder", "Hinder:tk2dSprite,MapHinderController,Collider").transform.Find("Hinder").tag = "MapHinder";
		Prefab("Map5Hinder", "Hinder:tk2dSprite,MapHinderController,Collider").transform.Find("Hinder").tag = "MapHinder";
		foreach (DataRow row in GameController.m_HeroInfo.Rows)
		{
			string id = row["HeroID"].ToString();
			Unit("HeroObj" + id, "Hero", "Hero", "HeroController,tk2dSpriteAnimator,SwipeRecognizer,tk2dSprite");
			Unit("HeroSub" + id, "Hero", "HeroSub", "HeroSubController,tk2dSpriteAnimator,tk2dSprite");
			Prefab("HeroAttack_" + row["AttackPrefabID"] + "_" + id, ":" + Attack("Hero", row) + ",tk2dSpriteAnimator,Collider").tag = "HeroAttack";
		}
		Prefab("HeroDead", ":HeroDeadController,tk2dSpriteAnimator");
		Prefab("EnemyDead", ":EnemyDeadController,tk2dSpriteAnimator");
		Prefab("ToolCoin", ":ToolController,tk2dSprite,Collider").tag = "Tool";
		Prefab("Tool1", ":ToolController,tk2dSprite,Collider").tag = "Tool";
		Prefab("Tool", ":ToolController,tk2dSprite,Collider", "Hero:ToolController,tk2dSprite").tag = "Tool_Hero";
		Prefab("Boom", ":BoomController,tk2dSpriteAnimator,Collider");
		Prefab("Bing", ":BingController,tk2dSprite");
		Prefab("Gtdp", ":tk2dSprite");
		Prefab("ResurgenceWindow", "ResurgenceBtn:tk2dSprite,tk2dUIItem", "ResurgenceBtn/num:tk2dTextMesh", "tip:tk2dTextMesh", "fenValue:tk2dTextMesh",
			"MoneyNum:tk2dTextMesh", "ThisKilledValue:tk2dTextMesh", "KilledNumBg/fenNum:tk2dTextMesh")
			.transform.Find("ResurgenceBtn").GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "resurgenceBtnOnclick";
		var pause = new List<string> { "continueBtn:tk2dUIItem", "LvBg/LvNumImg:tk2dSprite" };
		for (int i = 0; i < 3; i++)
			pause.AddRange(new[] { "TaskName" + i + ":tk2dTextMesh", "TaskValue" + i + ":tk2dTextMesh", "TaskWanchengImg" + i + ":tk2dSprite", "ProgressBar" + i + ":tk2dUIProgressBar" });
		Prefab("pauseWindow", pause.ToArray());
		Prefab("shopWindow", "toastWindow:tk2dSprite", "toastWindow/TextMesh0:tk2dTextMesh", "secondWindow:tk2dSprite", "secondWindow/info:tk2dTextMesh", "shopWindow:tk2dSprite", "Buy/1:fightingShopBuy");

		new GameObject("BackSound").AddComponent<AudioSource>();
		GameObject map1 = Build(new GameObject("Map1"), ":tk2dSprite,Renderer");
		Thing("WallDown", "Wall", new Vector3(0, -19, -1));
		Thing("WallUp", "Wall", new Vector3(0, 19, -1));
		Thing("WallLeft", "Wall", new Vector3(-19, 0, -1));
		Thing("WallRight", "Wall", new Vector3(19, 0, -1));
		var hud = new List<string> { "Anchor (LowerRight)/keybg:tk2dSprite", "Anchor (MiddleCenter)" };
		for (int i = 0; i < 7; i++)
		{
			hud.Add("Anchor (UpperCenter)/ScoreInfo/ScoreNum" + i + ":tk2dSprite");
			if (i < 5) hud.AddRange(new[] { "Anchor (UpperRight)/KilledInfo/KilledNum" + i + ":tk2dSprite", "Anchor (UpperLeft)/MoneyInfo/moneyNum" + i + ":tk2dSprite" });
			if (i < 2) hud.AddRange(new[] { "Anchor (UpperLeft)/TeamInfo/teamNum" + i + ":tk2dSprite", "Anchor (UpperLeft)/TeamInfo/lockNum" + i + ":tk2dSprite" });
		}
		foreach (string tip in new[] { "Dlw", "Sj", "Xcq", "Coins2", "Lbx" }) hud.Add("Anchor (UpperRight)/" + tip + ":tk2dSprite,ToolTipController");
		var camera = new GameObject("Main Camera");
		camera.SetActive(false);
		Build(camera, hud.ToArray()).AddComponent<SenceController>().m_MapSprite = map1.GetComponent<tk2dSprite>();
		camera.SetActive(true);
		Make<EnemyBuilderController>("EnemyBuilder");
		Make<FightingUIControll>("control", c =>
		{
			c.gamePauseBtn = Build(c.gameObject, "PauseBtn:tk2dSprite").transform.Find("PauseBtn").GetComponent<tk2dSprite>();
			c.gameStartBtn = Build(c.gameObject, "StartBtn:tk2dSprite").transform.Find("StartBtn").GetComponent<tk2dSprite>();
		});
		Frames(2);
		return camera.GetComponent<SenceController>();
	}
}
