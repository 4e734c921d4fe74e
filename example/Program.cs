// The start: does the engine's part for the game's first scene and no more. It creates the scene's
// objects (GameController with the "Music" object, and Loading with the fields the inspector sets, as
// blank placeholders), runs frames until the code asks for the next level, and prints what the code did.
// The first scene saves nothing, so Application.dataPath is the setting as it stands.
using System;
using UnityEngine;

static class Program
{
	static int Main()
	{
		Console.WriteLine("Data: " + Application.dataPath);
		new GameObject("Music").AddComponent<AudioSource>();
		new GameObject("GameController").AddComponent<GameController>();
		foreach (var t in new[] { ("HeroInfo", GameController.m_HeroInfo), ("EnemyInfo", GameController.m_EnemyInfo),
			("Mission", GameController.m_Mission), ("MissionSub", GameController.m_MissionSub), ("UserInfo", GameController.m_UserInfo),
			("Achieve", GameController.m_Achieve), ("ToolInfo", GameController.m_ToolInfo), ("UserRecord", GameController.m_UserRecord) })
			Console.WriteLine("Table " + t.Item1 + ": " + t.Item2.Rows.Count + " rows");
		Console.WriteLine("Current mission: " + GameController.m_CurrentMission);

		// Loading's object; the activity answers the object named "control" in every scene.
		var loadingObject = new GameObject("control");
		loadingObject.SetActive(false);
		Loading loading = loadingObject.AddComponent<Loading>();
		loading.swipe = loadingObject.AddComponent<SwipeRecognizer>();
		loading.roleAnimArr = new tk2dSpriteAnimator[8];
		for (int i = 0; i < 8; i++) loading.roleAnimArr[i] = Child(loadingObject, "role" + i).AddComponent<tk2dSpriteAnimator>();
		loading.progress = Child(loadingObject, "ProgressBar").AddComponent<tk2dUIProgressBar>();
		loading.progressValueText = Child(loadingObject, "ProgressValue").AddComponent<tk2dTextMesh>();
		loading.leadingImg = new tk2dSprite[3];
		for (int i = 0; i < 3; i++) loading.leadingImg[i] = Child(loadingObject, "leading" + i).AddComponent<tk2dSprite>();
		loadingObject.SetActive(true);

		for (int frame = 1; Application.loadedLevelName == null; frame++)
		{
			Host.RunFrame();
			if (frame == 1)
				Console.WriteLine("Login: day " + GameController.m_TotalLoginDay + ", streak " + GameController.m_ContinuousDay
					+ " days, last login " + GameController.m_LastLoginTime + "; music volume " + Loading.source.volume);
			if (frame % 25 == 0 || Application.loadedLevelName != null) Console.WriteLine("Frame " + frame + ": progress " + loading.progressValueText.text);
			if (frame == 1000) { Console.WriteLine("No level asked for after 1000 frames"); return 1; }
		}
		Console.WriteLine("Level asked for: " + Application.loadedLevelName);
		return 0;
	}

	static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
