using UnityEngine;
using System;

/* initScores initalisiert die Score- und Highscoreanzeige auf dem Levelscreen.
 * 
 */

public class initScores : MonoBehaviour {

	void Start () {
		// Missing keys read as 0, so the first run shows zero for both values.
		int score = PlayerPrefs.GetInt ("score");
		int highscore = PlayerPrefs.GetInt ("highscore");
		//Text in Objekte reinladen.
		GameObject[] texts=GameObject.FindGameObjectsWithTag("infoGUI");
		foreach (GameObject text in texts) {
			if (text.name.Equals("score")){
				string answer=string.Format("Score: {0}",score);
				text.guiText.text=answer;}
			else if (text.name.Equals("highscore")){
				string answer=string.Format("Highscore: {0}",highscore);
				text.guiText.text=answer;}
			}
	}
	
	// Update is called once per frame
	void Update () {
	}

}
