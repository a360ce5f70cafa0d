// Stand-in for UnityEngine.WWW and WWWForm: a real HTTP client for http and https (with form posts) that
// also reads local paths and file:// URLs. The setting UNITY_WWW_HOSTS ("host=address:port,...") sends the
// requests for those hosts to that address over plain http, path and query kept, with the original host name in X-Forwarded-Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		internal readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream"); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			files.Add(Tuple.Create(fieldName, contents, fileName, mimeType ?? "application/octet-stream"));
		}

		internal HttpContent Content()
		{
			if (files.Count == 0) return new FormUrlEncodedContent(fields);
			MultipartFormDataContent content = new MultipartFormDataContent();
			foreach (KeyValuePair<string, string> f in fields) content.Add(new StringContent(f.Value), f.Key);
			foreach (Tuple<string, byte[], string, string> f in files)
			{
				ByteArrayContent b = new ByteArrayContent(f.Item2);
				b.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.Item4);
				content.Add(b, f.Item1, f.Item3);
			}
			return content;
		}
	}

	public class WWW : IDisposable
	{
		/// <summary>
		/// Requests here give up after 30 seconds and report the timeout through error; Unity's WWW
		/// sets no timeout of its own.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task task;
		byte[] result = new byte[0];
		string failure;

		public string url { get; private set; }

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			if (IsLocal(url)) { ReadLocal(url); task = Task.CompletedTask; return; }
			task = Send(form == null ? HttpMethod.Get : HttpMethod.Post, url, form == null ? null : form.Content());
		}

		public WWW(string url, byte[] postData)
		{
			this.url = url;
			task = Send(HttpMethod.Post, url, new ByteArrayContent(postData ?? new byte[0]));
		}

		static bool IsLocal(string url)
		{
			return url.StartsWith("file://") || !(url.StartsWith("http://") || url.StartsWith("https://"));
		}

		void ReadLocal(string path)
		{
			if (path.StartsWith("file://")) path = path.Substring(7);
			try { result = File.ReadAllBytes(path); }
			catch (Exception e) { failure = "Couldn't open file " + path + ": " + e.Message; }
		}

		/// <summary>The request for a host named in UNITY_WWW_HOSTS goes to its address over plain http.</summary>
		static HttpRequestMessage Route(string url)
		{
			Uri uri = new Uri(url);
			string hosts = Environment.GetEnvironmentVariable("UNITY_WWW_HOSTS") ?? "";
			foreach (string entry in hosts.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] pair = entry.Trim().Split('=');
				if (pair.Length != 2 || !string.Equals(pair[0], uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
				HttpRequestMessage routed = new HttpRequestMessage(HttpMethod.Get, "http://" + pair[1] + uri.PathAndQuery);
				routed.Headers.Add("X-Forwarded-Host", uri.Host);
				return routed;
			}
			return new HttpRequestMessage(HttpMethod.Get, uri);
		}

		Task Send(HttpMethod method, string url, HttpContent content)
		{
			HttpRequestMessage routed = Route(url);
			routed.Method = method;
			routed.Content = content;
			return Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage response = await client.SendAsync(routed);
					result = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e) { failure = e.Message; }
			});
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { Wait(); return failure; } }
		public byte[] bytes { get { Wait(); return result; } }
		public string text { get { Wait(); return Encoding.UTF8.GetString(result); } }

		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.LoadImage(bytes);
				return tex;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }

		void Wait() { task.Wait(); }

		public void Dispose() { }
	}
}
