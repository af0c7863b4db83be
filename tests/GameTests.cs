// Each job of the first scene, run on the example's scene through its commands and the stand-ins'
// frame loop, with what the stand-ins print read back.
using System;
using System.IO;
using com.games.apps.main;
using UnityEngine;
using Xunit;

public class GameTests
{
	StringWriter output = new StringWriter ();
	gamelogic_engine game;

	/// <summary>
	/// xUnit makes a new instance for each test, so the statics and the PlayerPrefs file that an
	/// earlier test changed are reset here; a stored PolicyAccepted or a dimmed GUI.color would
	/// otherwise carry over.
	/// </summary>
	public GameTests ()
	{
		File.Delete (PlayerPrefs.file);
		GUI.color = new Color (1, 1, 1, 1);
		gamelogic_engine.show_fulladscounter = gamelogic_engine.full_ads_counter = 0;
		gamelogic_engine.is_show_prompt = gamelogic_engine.is_active_menu = false;
		MainPanelActivity.isSignedIn = false;
		MainPanelActivity.interval = 0;
		Console.SetOut (output);
		Launch ();
	}

	// A new launch of the process: the scene is built afresh and only PlayerPrefs remain.
	void Launch ()
	{
		// This drops every behaviour and coroutine and restarts Engine.time at 0, but leaves the
		// PlayerPrefs file for the new launch to find.
		Engine.behaviours.Clear ();
		Engine.coroutines.Clear ();
		Engine.kept.Clear ();
		Engine.frame = 0;
		Application.loadedLevelName = "";
		game = Program.Build ();
	}

	string Run (params string[] lines)
	{
		foreach (string line in lines) {
			Program.Run (game, line);
		}
		// Only what this call's lines printed is returned, because the buffer is emptied after
		// each read; with no lines, it returns what was printed since the last call.
		string text = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return text;
	}

	static int Count (string text, string part)
	{
		// Pieces minus one counts the matches that don't overlap: "a1a1" split on "a1" gives three
		// pieces, so 2.
		return text.Split (part).Length - 1;
	}

	[Fact]
	public void LaunchSetsUpTheHostInOrderAndHidesTheSplashAfterHalfASecond ()
	{
		Assert.Equal (@"activity: hideAds True
activity: IntializeIntertital
activity: setBuildForGplay 1
activity: intailizeGPlusButton 0 10 10
activity: intailizeGPlusText #FFFAF0 Recommend us 9
activity: hideplusOneButton True
activity: set_AppId YOUR_APP_ID
activity: isLogin
activity: onSignInButtonClicked
activity: hideAds True
privacy prompt: True, exit prompt: False, level: 
", Run ("frames 1"));
		// Engine.time is frame / 60, so 0.5 is first reached on frame 30, the thirty-first Frame
		// call.
		Assert.DoesNotContain ("hideSplashView", Run ("frames 29"));
		Assert.Contains ("hideSplashView", Run ("frames 1"));
	}

	[Fact]
	public void SignInIsNotAskedWhenTheHostIsSignedIn ()
	{
		MainPanelActivity.isSignedIn = true;
		Assert.DoesNotContain ("onSignInButtonClicked", Run ("frames 1"));
	}

	[Fact]
	public void PrivacyPolicyGatesTheMainMenuUntilAccepted ()
	{
		Run ("frames 60");
		Assert.True (game.PrivacyPolicy_Prompt.activeSelf);
		Assert.Equal ("", Application.loadedLevelName);
		Run ("send Privacy_Accept_Btn");
		Assert.False (game.PrivacyPolicy_Prompt.activeSelf);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, PlayerPrefs.GetInt ("PolicyAccepted"));
		// The relaunch keeps only PlayerPrefs, so the stored acceptance alone must hide the prompt
		// and load MainMenu on the first frame.
		Launch ();
		Assert.Contains ("privacy prompt: False, exit prompt: False, level: MainMenu", Run ("frames 1"));
	}

	[Fact]
	public void InterstitialsWaitForTheIntervalThenFireEachIntervalAlternatingTheFlag ()
	{
		string waiting = Run ("frames 121", "level", "frames 1");
		Assert.Equal (2, Count (waiting, "getInterval"));
		Assert.DoesNotContain ("loadInterstital", waiting);
		// show_fulladscounter is 2 after this line and 3 after the next level; with interval 3
		// that fires an ad and resets it to 0, two more levels give 2 with no ad, and the third
		// fires again with the flag flipped.
		Assert.DoesNotContain ("loadInterstital", Run ("interval 3", "level", "frames 60"));
		Assert.Contains ("activity: loadInterstital False", Run ("level", "frames 1"));
		Assert.Equal (0, gamelogic_engine.show_fulladscounter);
		Assert.DoesNotContain ("loadInterstital", Run ("level", "level", "frames 1"));
		Assert.Contains ("activity: loadInterstital True", Run ("level", "frames 1"));
	}

	[Fact]
	public void ExitPromptButtonsDoTheirPartAfterTheMainMenuLoads ()
	{
		Run ("frames 1", "send Privacy_Accept_Btn", "prompt");
		// Taps are points on the 800 x 480 screen from Build, and GUI.Button matches a tap against
		// a rect only during the one frame the tap command runs.
		Assert.Contains ("open https://play.google.com/store/apps/details?id=com.example.sampleapp", Run ("tap 350 280"));
		Assert.Contains ("open https://play.google.com/store/apps/developer?id=Sample+Studio", Run ("tap 350 380"));
		Assert.DoesNotContain ("exit_Activity", Run ("tap 700 280"));
		Assert.False (gamelogic_engine.is_show_prompt);
		Assert.True (gamelogic_engine.is_active_menu);
		// Cleared so that the assertion after the exit tap shows this tap set it again.
		gamelogic_engine.is_active_menu = false;
		Assert.Contains ("activity: exit_Activity", Run ("prompt", "tap 50 280"));
		Assert.False (gamelogic_engine.is_show_prompt);
		Assert.True (gamelogic_engine.is_active_menu);
	}

	[Fact]
	public void ExitPromptDrawsScaledButtonsOverADimmedBackground ()
	{
		// Set after Build, which puts 800 back at the next launch.
		Screen.width = 1600;
		string frames = Run ("prompt", "frames 31");
		Assert.Equal (31, Count (frames, "draw txt_bg 0 0 1600 480 alpha 0.19607843\n"));
		Assert.Equal (31 * 6, Count (frames, " alpha 1\n"));
		Assert.Equal (31, Count (frames, "draw txt_exit 10 255 230 115 "));
		Assert.Equal (30, Count (frames, "draw download_games "));
		Assert.Equal (1, Count (frames, "draw more_games "));
	}

	[Fact]
	public void TempHidesTheHostsAdsWhenItStarts ()
	{
		// Removes the engine built by the constructor, so only what temp prints is left to read.
		Engine.behaviours.Clear ();
		new GameObject ("temp").AddComponent<temp> ();
		Engine.Frame ();
		Assert.Equal ("activity: hideAds True\n", Run ());
	}
}
