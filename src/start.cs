using UnityEngine;

public class start : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Start menu drawn in a group at the screen centre; the Statistic button has no action.
	/// </summary>
	void OnGUI() {
		GUI.BeginGroup(new Rect(Screen.width/4, Screen.height/4, Screen.width/2, Screen.height/2));
		
		if (GUI.Button (new Rect (20, 20, 200, 50), "Start")) {
			Application.LoadLevel("scene1");
		}
		
		if (GUI.Button (new Rect (20, 100, 200, 50), "Statistic")) {
		}
		
		GUI.EndGroup();
	}
}
