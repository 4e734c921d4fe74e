using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, and may copy the shipped data tables to a temp folder first.
public abstract class SceneTest : IDisposable
{
	protected SceneTest() { Host.Reset(); }

	public void Dispose() { Host.Reset(); }

	// A new object; its script is added while inactive so that fields can be set before Awake, as the
	// inspector does, and the object is then activated.
	protected static T Make<T>(string name, Action<T> setup = null) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		if (setup != null) setup(c);
		go.SetActive(true);
		return c;
	}

	protected static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// Copies Assets (the data tables and the blank clips) to a temp folder and points
	// Application.dataPath at it: the game saves into these files.
	protected static string UseDataCopy()
	{
		string from = FindAssets();
		string assets = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"), "Assets");
		foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(assets, Path.GetRelativePath(from, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		Application.dataPath = assets;
		return assets;
	}

	// From the test binaries, else from this source file (builds with --artifacts-path sit outside the repo).
	static string FindAssets([System.Runtime.CompilerServices.CallerFilePath] string here = "")
	{
		foreach (string start in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(here) })
		for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets"))) return Path.Combine(d.FullName, "Assets");
		throw new DirectoryNotFoundException("Assets/StreamingAssets");
	}
}
