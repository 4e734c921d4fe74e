using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, and may copy the shipped data tables to a temp folder first.
public abstract class SceneTest : IDisposable
{
	protected SceneTest() { Host.Reset(); }

	GameServer m_Server;
	string m_ServerHost, m_DataCopy;

	public void Dispose()
	{
		Host.Reset();
		if (m_DataCopy != null) Directory.Delete(m_DataCopy, true);
		if (m_Server == null) return;
		m_Server.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
	}

	// The game server stand-in (stubs/GameServer), started on a free loopback port on first use and stopped
	// when the test ends. GAME_SERVER points the WWW stand-in at it, or (up = false) at a closed port.
	protected GameServer Server(bool up = true)
	{
		if (m_Server == null) m_Server = GameServer.Start("http://" + (m_ServerHost = FreeHost()) + "/");
		Environment.SetEnvironmentVariable("GAME_SERVER", up ? m_ServerHost : FreeHost());
		return m_Server;
	}

	static string FreeHost()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string host = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return host;
	}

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

	// The text of the tk2dTextMesh at a path below root.
	internal static string Text(Component root, string path) { return root.transform.Find(path).GetComponent<tk2dTextMesh>().text; }

	// The object at a path of names such as "a/b" below parent, creating the ones missing.
	internal static Transform FindOrAdd(Transform parent, string path)
	{
		foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
			parent = parent.Find(name) ?? Child(parent.gameObject, name).transform;
		return parent;
	}

	// Copies Assets (the data tables and the blank clips) to a temp folder and points
	// Application.dataPath at it: the game saves into these files.
	protected string UseDataCopy()
	{
		string from = FindAssets();
		m_DataCopy = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		string assets = Path.Combine(m_DataCopy, "Assets");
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
