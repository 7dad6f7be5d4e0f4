// Stand-in for the game's web service, on 127.0.0.1 and a given port: GET /games/settings/cubicle answers the
// settings file it is given; POST /api/mail stores the posted mail_submission[email] and answers success, or
// an error status with a message for a blank or malformed address. The game reaches it through http_proxy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public class WebService {
	readonly WebApplication app;
	/// <summary>The addresses signed up, in order.</summary>
	public readonly List<string> Emails = new List<string>();

	public WebService(int port, string settingsFile) {
		WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
		builder.WebHost.UseUrls("http://127.0.0.1:" + port);
		builder.Logging.ClearProviders();
		app = builder.Build();
		app.MapGet("/games/settings/cubicle", () => Results.Text(File.ReadAllText(settingsFile), "application/json"));
		app.MapPost("/api/mail", (HttpRequest request) => {
			// A repeated field counts by its last value, as form-posting services take it.
			string email = request.Form["mail_submission[email]"].LastOrDefault();
			if (string.IsNullOrWhiteSpace(email)) {
				return Results.Text("Email can't be blank", statusCode: 422);
			}
			if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) {
				return Results.Text("Email is invalid", statusCode: 422);
			}
			lock (Emails) Emails.Add(email);
			return Results.Text("{\"success\":true}", "application/json");
		});
	}

	public void Start() { app.StartAsync().Wait(); }

	public void Stop() { app.StopAsync().Wait(); }

	/// <summary>dotnet run --project stubs/WebService -- PORT SETTINGS.json</summary>
	public static void Main(string[] args) {
		var service = new WebService(int.Parse(args[0]), args[1]);
		Console.WriteLine("web service on 127.0.0.1:" + args[0] + "; Ctrl+C stops it");
		service.app.Run();
	}
}
