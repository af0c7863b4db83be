using UnityEngine;

public class temp : MonoBehaviour
{
		public static bool isCancelClick;
		// Use this for initialization
		void Start ()
		{
				// Asks the host activity to hide its ads when this object starts.
				using (AndroidJavaClass @class = new UnityEngine.AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
						using (AndroidJavaObject obj = @class.GetStatic<AndroidJavaObject> ("ctx"))
								obj.Call ("hideAds", true);
				}
		}

		// Update is called once per frame
		void Update ()
		{

		}
}
