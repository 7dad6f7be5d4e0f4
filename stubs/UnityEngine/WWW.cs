// Stand-in for UnityEngine.WWW and WWWForm over HttpClient, which honours http_proxy. A coroutine that
// yields a WWW is resumed once the request is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public sealed class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public sealed class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; }

		public WWW(string url) : this(url, (WWWForm)null) {}
		public WWW(string url, WWWForm form) {
			this.url = url;
			text = "";
			responseHeaders = new Dictionary<string, string>();
			task = form == null ? Fetch(client.GetAsync(url)) : Fetch(client.PostAsync(url, new FormUrlEncodedContent(form.fields)));
		}

		async Task Fetch(Task<HttpResponseMessage> request) {
			try {
				HttpResponseMessage response = await request;
				bytes = await response.Content.ReadAsByteArrayAsync();
				text = Encoding.UTF8.GetString(bytes);
				// Only this STATUS entry is filled and the response's own headers are not copied,
				// unlike Unity, which adds them all.
				responseHeaders["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}

		/// <summary>Waits for the answer: the simulated frames do not run ahead of the network.</summary>
		public bool isDone {
			get {
				task.Wait();
				return true;
			}
		}

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
		public static string EscapeURL(string s, Encoding e) {
			var sb = new StringBuilder();
			foreach (byte b in e.GetBytes(s)) {
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "-_.".IndexOf(c) >= 0) sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(((int)b).ToString("x2"));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Does nothing, unlike Unity, where Dispose aborts a running request.
		/// </summary>
		public void Dispose() {}
	}
}
