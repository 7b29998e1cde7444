using UnityEngine;
using System;

public class Game : MonoBehaviour {
	void OnLevelWasLoaded() {
	}
	
	// Update is called once per frame
	void Update () {
		//Schließt das Spiel
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// In the intro Escape only leaves to the menu; everywhere else it quits.
			if (Application.loadedLevelName.Equals ("intro"))
			{
				Application.LoadLevel("Menu");	
			}
			else
				Application.Quit();
		}
		//Intro wird übersprungen
		if (Input.GetButton("Jump") || Input.touchCount > 1) {
			if (Application.loadedLevelName.Equals ("intro"))
			{
				Application.LoadLevel("Menu");	
			}
			
		}
		//Spiel startet von vorne, wenn der Spieler durch drücken des r Keys startet
		if (Input.GetKeyDown(KeyCode.R))
			startGame();
		//startet das Intro, wenn es im Menu ist
		if (Input.GetKeyDown(KeyCode.I) && Application.loadedLevelName.Equals("Menu") )
			runIntro();
	}
	
	void OnGUI(){
		//Level: Intro und Menu haben eigene GUIs mit eigenen Funktionen.
		//Im Intro befindet sich der Überspringen Button
		if (Application.loadedLevelName.Equals ("intro")){
			// Buttons are placed relative to the bottom right of the screen, so they follow
			// resolution changes.
			if (GUI.Button(new Rect(Screen.width-55,Screen.height-25,50,20), "Skip")) {
				Application.LoadLevel("Menu");	
			}
		}
		//im Menu gibt es mehrere Funktionen
		else if (Application.loadedLevelName.Equals ("Menu")){
			
			//Beenden
			if (GUI.Button(new Rect((Screen.width*2/3),Screen.height-42,50,20), "Quit")) {
				Application.Quit();	
			}
			//start das Intro von vorne
			if (GUI.Button(new Rect((Screen.width*2/3),Screen.height-67,50,20), "Intro")) {
				runIntro();}
			//löscht die persistenten Scores
			if (GUI.Button(new Rect((Screen.width*2/3),Screen.height-92,120,20), "Clear Highscores")) {
				clearHighscore();	
			}
			//Startet neues Spiel
			if (GUI.Button(new Rect((Screen.width*2/3),Screen.height-117,50,20), "Start")) {
				startGame();	
			}
		}
	}
	
	
	//Initalisierung des neuen Spiels, Highscore wird nicht verändert
	private void startGame() {
		// Only the running score and time are reset; highscore and best time are kept.
		PlayerPrefs.SetInt("score", 0);
		PlayerPrefs.SetFloat("zeitscore", 0);
		Application.LoadLevel ("level_a");
	}
	//löscht die persistenten Scores
	public void clearHighscore() {
		PlayerPrefs.SetFloat("zeithighscore", 0);
		PlayerPrefs.SetInt("highscore", 0);
	
		//Textanzeige aktualisieren
		Component[] scores = GetComponentsInChildren<GUIText>();
		foreach (Component score in scores) {
			if (score.name.Equals ("txt_highscore")) {
			int bestPoints = PlayerPrefs.GetInt("highscore",0);
			score.guiText.text = string.Format("Current Highscore {0:000}",bestPoints);}
			else if(score.name.Equals ("txt_hightime")) {
				TimeSpan t = TimeSpan.FromSeconds( PlayerPrefs.GetFloat("zeithighscore",0) );
				score.guiText.text = string.Format("Achieved in {0:D2}:{1:D2}:{2:D2}",t.Hours,t.Minutes,t.Seconds);
				}
			}
	}
		
	//startet das Intro im Menu neu
	private void runIntro () {
		// Resetting this flag keeps Intro from skipping straight to the menu.
		PlayerPrefs.SetInt("intro", 0);
		Application.LoadLevel ("intro");
	}
}
