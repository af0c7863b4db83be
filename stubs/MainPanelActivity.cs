// Stand-in for the game's Android host activity (ads, sign-in, +1 button, splash, exit): each
// method prints its name and arguments. Nobody is signed in unless a test sets isSignedIn.
using System;

namespace com.games.apps.main
{
	public class MainPanelActivity
	{
		public static MainPanelActivity ctx = new MainPanelActivity ();
		public static bool isSignedIn;
		// The ad interval that getInterval reports; 0 until something sets it.
		public static int interval;

		static void Log (string method, params object[] args)
		{
			Console.WriteLine (("activity: " + method + " " + string.Join (" ", args)).TrimEnd ());
		}

		public void hideAds (bool hide)
		{
			Log ("hideAds", hide);
		}

		public void IntializeIntertital ()
		{
			Log ("IntializeIntertital");
		}

		public void setBuildForGplay (string build)
		{
			Log ("setBuildForGplay", build);
		}

		public void intailizeGPlusButton (int size, int x, int y)
		{
			Log ("intailizeGPlusButton", size, x, y);
		}

		public void intailizeGPlusText (string color, string text, int size)
		{
			Log ("intailizeGPlusText", color, text, size);
		}

		public void hideplusOneButton (bool hide)
		{
			Log ("hideplusOneButton", hide);
		}

		public void set_AppId (string id)
		{
			Log ("set_AppId", id);
		}

		public bool isLogin ()
		{
			Log ("isLogin");
			return isSignedIn;
		}

		public void onSignInButtonClicked ()
		{
			Log ("onSignInButtonClicked");
		}

		public void hideSplashView ()
		{
			Log ("hideSplashView");
		}

		public void exit_Activity ()
		{
			Log ("exit_Activity");
		}

		public int getInterval ()
		{
			Log ("getInterval");
			return interval;
		}

		public void loadInterstital (bool alternate)
		{
			Log ("loadInterstital", alternate);
		}
	}
}
