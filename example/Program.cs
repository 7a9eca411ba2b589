// Starts the game in the Garage (or --scene FreeFlight), then reads one command a line from standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		string scene = "Garage", data = Path.Combine(Directory.GetCurrentDirectory(), "data");
		bool android = false;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--scene") {
				scene = args[++i];
			} else if (args[i] == "--data") {
				data = args[++i];
			} else if (args[i] == "--android") {
				android = true;
			}
		}
		var game = new Game(scene, data, android);
		Console.WriteLine(Game.Help);
		Console.WriteLine(game.Show());
		string line;
		while ((line = Console.ReadLine()) != null) {
			string output = game.Run(line);
			if (output != "") {
				Console.WriteLine(output);
			}
		}
		PlayerPrefs.Save();
	}
}
