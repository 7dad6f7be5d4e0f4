using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>HttpClient reads http_proxy once per process, so it points at one free port for the whole test run;
/// the web service stand-in runs there from the first test that asks for it. Each test starts serving no settings.</summary>
public static class WebServiceFixture {
	const string NoSettings = "{\"settings\":[]}";
	static readonly string settingsFile = Path.Combine(Path.GetTempPath(), "cubicle-settings-" + Guid.NewGuid().ToString("N") + ".json");
	static int port;
	static WebService service;

	[ModuleInitializer]
	internal static void Init() {
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		File.WriteAllText(settingsFile, NoSettings);
		EngineHost.OnReset += () => File.WriteAllText(settingsFile, NoSettings);
	}

	/// <summary>The running web service, serving these settings (JSON as the service's file holds them).</summary>
	public static WebService Service(string settings = NoSettings) {
		File.WriteAllText(settingsFile, settings);
		if (service == null) {
			service = new WebService(port, settingsFile);
			service.Start();
		}
		return service;
	}

	/// <summary>Stops the service, so the game finds none.</summary>
	public static void Stop() {
		if (service != null) service.Stop();
		service = null;
	}
}
