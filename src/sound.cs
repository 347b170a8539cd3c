/*
 * Plays clickSound when another script sets the static playSound flag, at full volume or silent
 * depending on MainMenu.soundEnable.
 */
using UnityEngine;

public class sound : MonoBehaviour {

	public AudioClip clickSound;

	void Start () {
		time = 0;
	}
	
	
	private float time;

	public static bool playSound = false;

	void Update () {
		time += Time.deltaTime;
		if(playSound) {
			time = 0;
			playSound = false;
			audio.Stop ();
			audio.clip = clickSound;
			if(MainMenu.soundEnable == 1) {
				audio.volume = 1;
			} else {
				audio.volume = 0;
			}
			audio.Play ();
		}
	}
}
