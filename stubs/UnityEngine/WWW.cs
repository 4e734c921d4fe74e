// Stand-in for Unity's WWW and WWWForm: a real HTTP request (GET, or a form POST), finished when the
// constructor returns. The URL's host and port are replaced by the setting GAME_SERVER (default
// 127.0.0.1:3001), sent without a proxy, so the fixed addresses written in the game are never contacted.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW
	{
		static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

		public string text { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			string[] server = (Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1:3001").Split(':');
			var uri = new UriBuilder(url) { Host = server[0], Port = server.Length > 1 ? int.Parse(server[1]) : 80 }.Uri;
			bytes = new byte[0];
			try
			{
				HttpResponseMessage response = form == null ? s_Client.GetAsync(uri).Result
					: s_Client.PostAsync(uri, new FormUrlEncodedContent(form.fields)).Result;
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
			text = Encoding.UTF8.GetString(bytes);
			isDone = true;
		}
	}
}
