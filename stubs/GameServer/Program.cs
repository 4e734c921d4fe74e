// Stand-in for the game's HTTP server: the six paths the game posts forms to,
// answered in plain text from what was posted, kept in memory only. Listens on 127.0.0.1:3001, or on the
// port given as the first argument; `port version url` also offers an update to that version on /tclmupdate.
// Tests start it in-process with GameServer.Start(prefix) and point the WWW stand-in at it (GAME_SERVER).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class GameServer
{
	public class Score { public string Imei, Nick, HeroId, Mode, Day; public int Value; }

	public readonly Dictionary<string, NameValueCollection> Records = new Dictionary<string, NameValueCollection>(); // /gamerecord, by Imei
	public readonly List<Score> Scores = new List<Score>(); // /gameuploadscore
	public readonly List<KeyValuePair<string, string>> Advice = new List<KeyValuePair<string, string>>(); // /advice: Imei, Msg
	public string LatestVersion, UpdateUrl; // /tclmupdate answers UpdateUrl to any other version
	HttpListener listener;

	static void Main(string[] args)
	{
		GameServer server = Start("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "3001") + "/");
		if (args.Length > 2) { server.LatestVersion = args[1]; server.UpdateUrl = args[2]; }
		Console.WriteLine("Game server stand-in on 127.0.0.1:" + (args.Length > 0 ? args[0] : "3001"));
		Thread.Sleep(Timeout.Infinite);
	}

	public static GameServer Start(string prefix)
	{
		var server = new GameServer { listener = new HttpListener() };
		server.listener.Prefixes.Add(prefix);
		server.listener.Start();
		new Thread(server.Serve) { IsBackground = true }.Start();
		return server;
	}

	public void Stop() { listener.Close(); }

	void Serve()
	{
		while (true)
		{
			HttpListenerContext c;
			try { c = listener.GetContext(); } catch (Exception) { return; } // stopped
			string answer = null;
			NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
			try
			{
				answer = Answer(c.Request.Url.AbsolutePath, form);
				if (answer == null) c.Response.StatusCode = 404;
			}
			catch (Exception e) { c.Response.StatusCode = 400; answer = e.Message; }
			Console.WriteLine(c.Request.Url.AbsolutePath + " " + string.Join("&", form.AllKeys.Select(k => k + "=" + form[k])) + " -> " + c.Response.StatusCode + " " + answer);
			byte[] body = Encoding.UTF8.GetBytes(answer ?? "");
			c.Response.ContentType = "text/plain; charset=utf-8";
			c.Response.OutputStream.Write(body, 0, body.Length);
			c.Response.Close();
		}
	}

	string Answer(string path, NameValueCollection form)
	{
		string imei = form["Imei"], today = DateTime.Now.ToString("yyyy-MM-dd");
		switch (path)
		{
		case "/gamerecord":
			Records[imei] = form;
			return "ok";
		case "/gameuploadscore": // Upload: heroId,challengeMode,score,yyyy-MM-dd HH:mm:ss joined by '#'
			foreach (string[] p in form["Upload"].Split('#', StringSplitOptions.RemoveEmptyEntries).Select(u => u.Split(',')))
				Scores.Add(new Score { Imei = form["IMEI"], Nick = form["Nick"], HeroId = p[0], Mode = p[1], Value = int.Parse(p[2]), Day = p[3].Substring(0, 10) });
			return "ok";
		case "/tclmpaihang": // myRank,heroId,name,score#rank,heroId,name,score@...
		{
			List<Score> list = Best(form["ChallengeMode"], form["Time"] == "0" ? today : null);
			Score mine = list.Find(s => s.Imei == imei);
			return (mine == null ? "" : Row(list, mine)) + "#" + string.Join("@", list.Take(15).Select(s => Row(list, s)));
		}
		case "/tclmfindleader": // leaderHeroId#topName,topScore#days,hours,minutes,seconds#myRank#myBestRank#isFree
		{
			List<Score> list = Best("1", today);
			Score top = list.Count > 0 ? list[0] : new Score { HeroId = "0", Nick = "" }; // nobody yet: hero 0 leads
			int rank = list.FindIndex(s => s.Imei == imei) + 1;
			int best = Scores.Where(s => s.Mode == "1").Select(s => s.Day).Distinct()
				.Select(d => Best("1", d).FindIndex(s => s.Imei == imei) + 1).Where(r => r > 0).DefaultIfEmpty(0).Min();
			TimeSpan left = DateTime.Today.AddDays(1) - DateTime.Now;
			return top.HeroId + "#" + top.Nick + "," + top.Value + "#0," + left.Hours + "," + left.Minutes + "," + left.Seconds
				+ "#" + rank + "#" + best + "#" + (rank == 0 ? "1" : "0");
		}
		case "/tclmupdate":
			return LatestVersion == null || form["Ver"] == LatestVersion ? "-1" : UpdateUrl;
		case "/advice":
			Advice.Add(new KeyValuePair<string, string>(imei, form["Msg"]));
			return "ok";
		}
		return null;
	}

	// Each player's best score in a mode (on one day, or ever), highest first.
	List<Score> Best(string mode, string day)
	{
		return Scores.Where(s => s.Mode == mode && (day == null || s.Day == day)).GroupBy(s => s.Imei)
			.Select(g => g.OrderByDescending(s => s.Value).First()).OrderByDescending(s => s.Value).ToList();
	}

	static string Row(List<Score> list, Score s)
	{
		return (list.IndexOf(s) + 1) + "," + s.HeroId + "," + s.Nick + "," + s.Value;
	}
}
