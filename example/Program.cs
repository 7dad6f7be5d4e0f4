using System;
using UnityEngine;

namespace Example {
	/// <summary>The console player: loads the first scene, then reads commands until input ends.</summary>
	public static class Program {
		public static void Main(string[] args) {
			Scenes.Register();
			EngineHost.LoadScene(0);
			Console.WriteLine(Commands.Help);
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
				string output = Commands.Run(line);
				if (output.Length > 0) Console.WriteLine(output);
			}
		}
	}
}
