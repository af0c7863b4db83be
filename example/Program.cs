// The start: plays the host's part for the first scene, then runs the commands typed on standard
// input, one a line, printing the state after each.
using System;
using com.games.apps.main;
using UnityEngine;

public static class Program
{
	// Builds the first scene as its scene file would: the engine's object, its privacy prompt,
	// a blank 100 x 50 placeholder for each texture, and temp's object, on an 800 x 480 screen.
	public static gamelogic_engine Build ()
	{
		Screen.width = 800;
		Screen.height = 480;
		gamelogic_engine game = new GameObject ("gamelogic_engine").AddComponent<gamelogic_engine> ();
		game.PrivacyPolicy_Prompt = new GameObject ("PrivacyPolicy_Prompt");
		foreach (var field in typeof (gamelogic_engine).GetFields ()) {
			if (field.FieldType == typeof (Texture)) {
				field.SetValue (game, new Texture { name = field.Name, width = 100, height = 50 });
			}
		}
		new GameObject ("temp").AddComponent<temp> ();
		return game;
	}

	public static void Run (gamelogic_engine game, string line)
	{
		string[] words = line.Split (' ');
		switch (words[0]) {
		case "frames":
			for (int i = int.Parse (words[1]); i > 0; i--) {
				Engine.Frame ();
			}
			break;
		case "tap":
			Engine.tap = (float.Parse (words[1]), float.Parse (words[2]));
			Engine.Frame ();
			break;
		case "send":
			game.gameObject.SendMessage (words[1]);
			break;
		case "prompt":
			gamelogic_engine.is_show_prompt = true;
			break;
		case "level":
			gamelogic_engine.show_fulladscounter++;
			break;
		case "interval":
			MainPanelActivity.interval = int.Parse (words[1]);
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
		Console.WriteLine ("privacy prompt: {0}, exit prompt: {1}, level: {2}", game.PrivacyPolicy_Prompt.activeSelf, gamelogic_engine.is_show_prompt, Application.loadedLevelName);
	}

	static void Main ()
	{
		gamelogic_engine game = Build ();
		for (string line; (line = Console.ReadLine ()) != null;) {
			Run (game, line);
		}
	}
}
