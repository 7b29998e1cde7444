/*
 * Shows the stored best score and its time on this screen's child texts, then zeroes the running
 * score and time; pressing C clears both bests through the Game component on the same object.
 */
using UnityEngine;
using System;

	/* Passt die Score- und Highscoreanzeige im GameOverScreen entsprechend an.
	 */
	
public class gameOverScreen : MonoBehaviour {
	
	void Start () {
		Component[] scores = GetComponentsInChildren<GUIText>();
		foreach (Component score in scores) {
			if (score.name.Equals ("txt_highscore")) {
			int bestPoints = PlayerPrefs.GetInt("highscore",0);
			// The 000 format pads to three digits, so 7 shows as 007.
			score.guiText.text = string.Format("Current Highscore {0:000}",bestPoints);}
			else if(score.name.Equals ("txt_hightime")) {
				TimeSpan t = TimeSpan.FromSeconds( PlayerPrefs.GetFloat("zeithighscore",0) );
				score.guiText.text = string.Format("Achieved in {0:D2}:{1:D2}:{2:D2}",t.Hours,t.Minutes,t.Seconds);
				}
			}
		PlayerPrefs.SetInt("score", 0);
		PlayerPrefs.SetFloat("zeitscore", 0);
	}
	
	void Update () {
	if (Input.GetKeyDown(KeyCode.C)){
			// Needs a Game component on this same GameObject; clearHighscore also rewrites these
			// two texts.
			GetComponent<Game>().clearHighscore();
			}
	}
}
