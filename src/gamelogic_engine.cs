/*
 * Sets up the Android ad and sign-in bridge, stores a privacy consent and only loads MainMenu once
 * it is given, then stays alive across scenes to show interstitials and draw an exit prompt. Awake
 * and Start make a fixed series of calls on the Java activity's static ctx object, and
 * wait_ads_counter polls that object for the interstitial interval. Each frame, Update shows an
 * interstitial when the static show_fulladscounter equals that interval, and steps the counter
 * that swaps the games button texture. OnGUI draws the prompt only while the static is_show_prompt
 * is true; its buttons close it, exit the activity or open store pages.
 */
using System.Collections;
using UnityEngine;

public class gamelogic_engine : MonoBehaviour
{
	/// <summary>
	/// Interval read from the Java getInterval call; it stays 0 until polling succeeds, and while
	/// it is 0 Update never shows an ad.
	/// </summary>
	public static int full_ads_counter;
	/// <summary>
	/// Checked each frame against full_ads_counter; nothing in this class raises it, and it is set
	/// back to 0 after each ad.
	/// </summary>
	public static int show_fulladscounter = 0;
	public static GUISkin ads_skin;
	public static string AppID;
	public static bool isShare;
	bool is_login;
	public static bool is_menu;
	public static bool is_menu_close;
	public static int _CheckSound;

	public static bool isStickyShow;

	public GameObject PrivacyPolicy_Prompt;


	public static int fullAds_counter;

	void Awake ()
	{

		// Keeps this object through Application.LoadLevel, so the ad check in Update and the OnGUI
		// exit prompt keep running in MainMenu and later scenes.
		DontDestroyOnLoad (this);
		PrivacyPolicy_Prompt.SetActive (false);

		// Sets the consent flag to 0 on first run; Start treats only the value 1 as accepted.
		if (!PlayerPrefs.HasKey ("PolicyAccepted")) {
			PlayerPrefs.SetInt ("PolicyAccepted", 0);
		}

		// Each Java call opens the activity class, reads its static ctx and disposes both through
		// using. Here the order is: hide ads, IntializeIntertital, setBuildForGplay, then the
		// plus-one button is set up and hidden.
		using (AndroidJavaClass @class = new UnityEngine.AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject obj = @class.GetStatic<AndroidJavaObject> ("ctx"))
				obj.Call ("hideAds", true);
		}
		using (AndroidJavaClass @class = new UnityEngine.AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject obj = @class.GetStatic<AndroidJavaObject> ("ctx"))
				obj.Call ("IntializeIntertital");
		}
		using (AndroidJavaClass @class = new UnityEngine.AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject obj = @class.GetStatic<AndroidJavaObject> ("ctx"))
				obj.Call ("setBuildForGplay", "1");
		}

		// Starts before Start runs and continues on its own; see wait_ads_counter.
		StartCoroutine ("wait_ads_counter");


		using (AndroidJavaClass @class = new UnityEngine.AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject obj = @class.GetStatic<AndroidJavaObject> ("ctx"))
				obj.Call ("intailizeGPlusButton", 0, 10, 10);
		}
		using (AndroidJavaClass @class = new UnityEngine.AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject obj = @class.GetStatic<AndroidJavaObject> ("ctx"))
				obj.Call ("intailizeGPlusText", "#FFFAF0", "Recommend us", 9);
		}
		using (AndroidJavaClass @class = new UnityEngine.AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject obj = @class.GetStatic<AndroidJavaObject> ("ctx"))
				obj.Call ("hideplusOneButton", true);
		}



	}


	void Start ()
	{

		ads_skin = Resources.Load ("New GUISkin") as GUISkin;
		AppID = "YOUR_APP_ID";
		using (AndroidJavaClass @class = new UnityEngine.AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject obj = @class.GetStatic<AndroidJavaObject> ("ctx"))
				obj.Call ("set_AppId", AppID);
		}

		using (AndroidJavaClass @class = new UnityEngine.AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject obj = @class.GetStatic<AndroidJavaObject> ("ctx")) {				
				// Login state is read from the Java side at once; when it is false, the sign-in
				// flow below is started.
				is_login = obj.Call<bool> ("isLogin");
			}
		}

		if (!is_login) {
			using (AndroidJavaClass @class = new UnityEngine.AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
				using (AndroidJavaObject obj = @class.GetStatic<AndroidJavaObject> ("ctx"))
					obj.Call ("onSignInButtonClicked");
			}
		}

		// The splash is hidden 0.5 s later on both consent branches.
		StartCoroutine ("hide_splash");	

		if (PlayerPrefs.GetInt ("PolicyAccepted") == 1) {
			Application.LoadLevel ("MainMenu");
		} else {
			PrivacyPolicy_Prompt.SetActive (true);
		}
	}
	/// <summary>
	/// Storing 1 makes the next Start skip the prompt and load MainMenu straight away.
	/// </summary>
	void Privacy_Accept_Btn ()
	{
		PlayerPrefs.SetInt ("PolicyAccepted", 1);
		PrivacyPolicy_Prompt.SetActive (false);
		Application.LoadLevel ("MainMenu");
	}
	IEnumerator hide_splash ()
	{
		yield return new WaitForSeconds (0.5f);
		using (AndroidJavaClass @class = new UnityEngine.AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject obj = @class.GetStatic<AndroidJavaObject> ("ctx"))
				obj.Call ("hideSplashView");
		}
		StopCoroutine ("hide_splash");
	}

	void Update ()
	{		 
		SwipeTexture ();

		// The != 0 test matters because both counters start at 0 and would match on every frame
		// before getInterval returns. With an interval of 5, the ad loads when show_fulladscounter
		// reaches 5, and that counter goes back to 0.
		if (show_fulladscounter == full_ads_counter && full_ads_counter != 0) {
			show_fulladscounter = 0;
			showfullAds ();
		}

	}



	void OnGUI ()
	{
		if (is_show_prompt) {			
			prompt_cp ();			
		}
	}
	void prompt_cp ()
	{		
		GUI.skin = ads_skin;
		// game_bg fills the screen, and txt_bg is drawn over it at alpha 50/255 (about 20%) as a
		// dim layer. Alpha then goes back to 1 so the buttons draw opaque.
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), game_bg);
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, 50 / 255f);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), txt_bg);
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, 1);


		// The layout uses an 800x480 reference: x is scaled by Screen.width/800 and y by
		// Screen.height/480.
		GUI.DrawTexture (new Rect (Screen.width * 180f / 800f, Screen.height * 20f / 480f, Screen.width * txt_exit_text.width / 800f, Screen.height * txt_exit_text.height / 480f), txt_exit_text);
		
		// Each button is a texture with an invisible, empty-label GUI.Button on the same rect. Its
		// size is the texture size grown by _size percent and scaled by Screen.width/800 on both
		// axes: a 100 px txt_exit on a 1600 px screen gives (100 + 15) * 1600 / 800 = 230 px.
		GUI.DrawTexture (new Rect (Screen.width * 5f / 800f, Screen.height * 255f / 480f, Screen.width * (txt_exit.width + _size * txt_exit.width / 100) / 800, Screen.width * (txt_exit.height + _size * txt_exit.height / 100) / 800), txt_exit);		
		if (GUI.Button (new Rect (Screen.width * 5f / 800f, Screen.height * 255f / 480f, Screen.width * (txt_exit.width + _size * txt_exit.width / 100) / 800, Screen.width * (txt_exit.height + _size * txt_exit.height / 100) / 800), string.Empty)) {
			is_show_prompt = false;
			is_active_menu = true;
			using (AndroidJavaClass @class = new UnityEngine.AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
				using (AndroidJavaObject obj = @class.GetStatic<AndroidJavaObject> ("ctx"))
					obj.Call ("exit_Activity");
			}
		}

		GUI.DrawTexture (new Rect (Screen.width * 300f / 800f, Screen.height * 260f / 480f, Screen.width * (_txt_rateus.width + _size * _txt_rateus.width / 100) / 800, Screen.width * (_txt_rateus.height + _size * _txt_rateus.height / 100) / 800), _txt_rateus);
		if (GUI.Button (new Rect (Screen.width * 300f / 800f, Screen.height * 260f / 480f, Screen.width * (_txt_rateus.width + _size * _txt_rateus.width / 100) / 800, Screen.width * (_txt_rateus.height + _size * _txt_rateus.height / 100) / 800), string.Empty)) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.sampleapp");
		}


		GUI.DrawTexture (new Rect (Screen.width * 640f / 800f, Screen.height * 260f / 480f, Screen.width * (txt_back.width + _size * txt_back.width / 100) / 800, Screen.width * (txt_back.height + _size * txt_back.height / 100) / 800), txt_back);		
		// Back only closes the prompt and flags the menu as active; it makes no Java call.
		if (GUI.Button (new Rect (Screen.width * 640f / 800f, Screen.height * 260f / 480f, Screen.width * (txt_back.width + _size * txt_back.width / 100) / 800, Screen.width * (txt_back.height + _size * txt_back.height / 100) / 800), string.Empty)) {
			is_show_prompt = false;
			is_active_menu = true;
		}


		GUI.DrawTexture (new Rect (Screen.width * 290f / 800f, Screen.height * 360f / 480f, Screen.width * (games.width + _size * games.width / 100) / 800, Screen.width * (games.height + _size * games.height / 100) / 800), games);		
		if (GUI.Button (new Rect (Screen.width * 290f / 800f, Screen.height * 360f / 480f, Screen.width * (games.width + _size * games.width / 100) / 800, Screen.width * (games.height + _size * games.height / 100) / 800), string.Empty)) {
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");
		}

		// Resets the skin so other OnGUI code draws with the default skin.
		GUI.skin = null;
	}

	IEnumerator wait_ads_counter ()
	{
		yield return new WaitForSeconds (1f);

		using (AndroidJavaClass @class = new UnityEngine.AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject obj = @class.GetStatic<AndroidJavaObject> ("ctx")) {
				
				full_ads_counter = obj.Call<int> ("getInterval");
			}
		}

		// Zero means there is no interval yet, so the coroutine restarts itself and retries once a
		// second until getInterval returns a value other than zero.
		if (full_ads_counter == 0) {
			StopCoroutine ("wait_ads_counter");
			StartCoroutine ("wait_ads_counter");
		}

	}

	bool is_alternate_ads;
	void showfullAds ()
	{
		using (AndroidJavaClass @class = new UnityEngine.AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject obj = @class.GetStatic<AndroidJavaObject> ("ctx")) {				
				// Sends the current flag, then flips it, so successive ads send false, true,
				// false, and so on.
				obj.Call ("loadInterstital", is_alternate_ads);
				is_alternate_ads = !is_alternate_ads;
			}
		}
	}

	// ---------------------------swipe more games-------------

	int swipe_counter;
	void SwipeTexture ()
	{
		if (is_show_prompt) {
			// Counter values 0 to 29 show download_games and 30 or more show more_games. At 51 it
			// resets to 0 and is then raised to 1, so after the first pass each cycle gives 29
			// frames of one and 22 of the other. It only advances while the prompt shows, so the
			// swap speed depends on frame rate.
			if (swipe_counter >= 30) {
				games = more_games;
			} else if (swipe_counter < 30) {
				games = download_games;
			}
			if (swipe_counter > 50) {
				swipe_counter = 0;
			}
			swipe_counter++;
		}
	}


	public static bool is_active_menu;

	/// <summary>
	/// Shared by OnGUI and SwipeTexture; the exit and back buttons set it to false, and nothing in
	/// this class sets it to true.
	/// </summary>
	public static bool is_show_prompt;

	public Texture txt_bg;	

	public Texture txt_back;
	public Texture txt_exit;	
	public Texture _txt_rateus;
	public Texture txt_exit_text;
	public Texture more_games;
	public Texture download_games;
	public Texture games;

	public Texture game_bg;

	/// <summary>
	/// Percent by which every prompt button is drawn larger than its texture.
	/// </summary>
	float _size = 15f;
}
