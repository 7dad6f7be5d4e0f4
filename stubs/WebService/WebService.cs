// Stand-in for the game's web service, on a given port of this machine: GET /games/settings/cubicle answers the
// settings file it is given; POST /api/mail stores the posted mail_submission[email] and answers success, or
// an error status with a message for a blank or malformed address. The game reaches it through http_proxy, so
// it answers whatever host the request names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

public class WebService {
	readonly HttpListener listener = new HttpListener();
	readonly string settingsFile;
	/// <summary>The addresses signed up, in order.</summary>
	public readonly List<string> Emails = new List<string>();

	public WebService(int port, string settingsFile) {
		this.settingsFile = settingsFile;
		listener.Prefixes.Add("http://*:" + port + "/");
	}

	public void Start() {
		listener.Start();
		Task.Run(Serve);
	}

	public void Stop() { listener.Close(); }

	async Task Serve() {
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = await listener.GetContextAsync();
			} catch (Exception) {
				return;
			}
			Answer(context);
		}
	}

	void Answer(HttpListenerContext context) {
		HttpListenerRequest request = context.Request;
		string path = request.Url.AbsolutePath;
		int status = 200;
		string body;
		if (request.HttpMethod == "GET" && path == "/games/settings/cubicle") {
			body = File.ReadAllText(settingsFile);
		} else if (request.HttpMethod == "POST" && path == "/api/mail") {
			string form = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			string email = Field(form, "mail_submission[email]");
			if (string.IsNullOrWhiteSpace(email)) {
				status = 422;
				body = "Email can't be blank";
			} else if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) {
				status = 422;
				body = "Email is invalid";
			} else {
				lock (Emails) Emails.Add(email);
				body = "{\"success\":true}";
			}
		} else {
			status = 404;
			body = "Not found";
		}
		Console.WriteLine(request.HttpMethod + " " + path + " " + status);
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.StatusCode = status;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	/// <summary>The last value of a field in a url-encoded form.</summary>
	static string Field(string form, string name) {
		string value = null;
		foreach (string pair in form.Split('&')) {
			string[] kv = pair.Split(new[] { '=' }, 2);
			if (WebUtility.UrlDecode(kv[0]) == name) value = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
		}
		return value;
	}

	/// <summary>dotnet run --project stubs/WebService -- PORT SETTINGS.json</summary>
	public static void Main(string[] args) {
		var service = new WebService(int.Parse(args[0]), args[1]);
		service.Start();
		Console.WriteLine("web service on 127.0.0.1:" + args[0] + "; Ctrl+C stops it");
		Task.Delay(-1).Wait();
	}
}
