using UnityEngine;

public class test : MonoBehaviour {
	
	
	
	/// <summary>
	/// Static flag shared across scripts; this class sets nothing.
	/// </summary>
	public static bool isHideSticky;

	// Use this for initialization
	void Start () {
	
	}
}
