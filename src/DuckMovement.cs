using UnityEngine;
using System;

public class DuckMovement : MonoBehaviour {
	
	public float speed;
	
	public bool isAlive;
	private GameObject[] children;
	private int duck_count;
	private int no_ducks;
	
	public GameObject duck_child;
	public GameObject empty;
	
	
	private float zeitscore;
	
	// Use this for initialization
	void Start () {
		//Initalisierung von Variablen
		zeitscore=PlayerPrefs.GetFloat ("zeitscore");
		// This count, taken once at Start, decides when the level counts as finished.
		no_ducks=GameObject.FindGameObjectsWithTag ("children").Length;
		children = new GameObject[no_ducks];
		
		//Anzeige der Hoechstzeitanzeige
		GameObject[] texts= GameObject.FindGameObjectsWithTag("infoGUI");
		foreach (GameObject text in texts) {
			if (text.name.Equals("zeithighscore")){
				TimeSpan t = TimeSpan.FromSeconds( PlayerPrefs.GetFloat("zeithighscore") );
				string answer=string.Format("Best Time: {0:D2}:{1:D2}:{2:D2}",t.Hours,t.Minutes,t.Seconds);
				text.guiText.text=answer;}
		}
	}
	
	// Physik Funktion
	void FixedUpdate () {
		if (isAlive) {
			//Blickrichtung + Drehung anhand der Mausrichtung
			Vector3 lookpoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// The look direction runs from the mouse to the duck, with world forward as the up
			// axis, so only z rotation results.
			Quaternion rot = Quaternion.LookRotation (transform.position - lookpoint, Vector3.forward);
			transform.rotation = rot;
			//Enten nach rechts drehen
			transform.localScale = new Vector3(2,2);
			// On one half of the turn the sprite is mirrored vertically so it is not drawn upside
			// down; the +90 below then turns the sprite's right side toward the mouse.
			if (transform.eulerAngles.z < 180f) {
				transform.localScale = new Vector3(2,-2);}
			transform.eulerAngles = new Vector3(0,0,(transform.eulerAngles.z+90));
			
			//Entchenfolge berechnen
			for (int i = 0; i < duck_count; i++) {
				if (children[i]!=null){
					children[i].transform.localScale=transform.localScale/4;
					children[i].transform.rotation = rot;
					children[i].transform.eulerAngles = new Vector3(0,0,(children[i].transform.eulerAngles.z+90));
					// Children sit in rows of five, each row 0.5 lower and shifted 0.2 further
					// left: i=0 at (-0.5, 0), i=4 at (-2.5, 0), i=5 at (-0.7, -0.5).
					children[i].transform.position = new Vector3((-0.5f * ((i % 5)+1) + -0.2f*(i/5)), -0.5f * ((i /5)),0) + transform.position;
				}
			}
			
			//Drehung der Physik der Ente zurueck setzen
			rigidbody2D.angularVelocity = 0;
			float moveForeward = Input.GetAxis ("Vertical");
			
			//Ente bewegen, die Richtung ist anhand der Maus ausgerichtet
			if (Input.GetMouseButton (0))
				rigidbody2D.AddForce (transform.right * speed);
			else rigidbody2D.AddForce (transform.right * speed * moveForeward);
		}
	}
	void Update(){
		
		//aktualisiere Zeit
		zeitscore+=Time.deltaTime;
		
		GameObject[] texts= GameObject.FindGameObjectsWithTag("infoGUI");
		foreach (GameObject text in texts) {
			if (text.name.Equals("zeitscore")){
				TimeSpan t = TimeSpan.FromSeconds( zeitscore );
				string answer=string.Format("Time: {0:D2}:{1:D2}:{2:D2}",t.Hours,t.Minutes,t.Seconds);
				text.guiText.text=answer;}
		}
		
		
		//Prüfung auf Endbedingung, ob alle Entchen eingesammelt wurden
		if (duck_count >= no_ducks) Invoke("next_level", 0.5f);
	}
	
	//Fügt ein Küken zum Mutterentchen hinzu
	public void AddDuck() {
		//ladt ein kleines Entchen als Kind => transparent
		children[duck_count] = (GameObject)Instantiate (duck_child , transform.position + new Vector3(-0.5f, -0.5f), Quaternion.identity);
		children[duck_count].transform.parent = transform;
		
		//ändert die Transparent
		Color tempAlpha = children[duck_count].renderer.material.color;
		tempAlpha.a = 0.5f;
		children[duck_count].renderer.material.color= tempAlpha;
		
		//Entfernen der Box, als Kollisionsabfrage
		Destroy (children[duck_count].GetComponent<Collider2D>());
		
		
		
		//Entchenzahl um eins erhöhen
		duck_count++;
		
		//Audio Sound
		audio.Play ();
		// Notifies the hosting web page when running in a browser player.
		Application.ExternalCall("score");
		
		//Highscore erhöhen
		int tmpscore=PlayerPrefs.GetInt("score")+1;
		int tmphighscore=PlayerPrefs.GetInt("highscore");
		float tmpzeithighscore=PlayerPrefs.GetFloat("zeithighscore");
			
		//Speicherung im persistenten Speicher
		PlayerPrefs.SetInt("score",tmpscore);
			// A higher score always stores the current time; an equal score replaces the stored
			// time only if it is faster.
			if (tmpscore>tmphighscore){
				PlayerPrefs.SetInt("highscore",tmpscore);
				tmphighscore=tmpscore;
				PlayerPrefs.SetFloat("zeithighscore",zeitscore);
			}
			else if (tmpscore==tmphighscore && zeitscore<tmpzeithighscore){
				PlayerPrefs.SetFloat("zeithighscore",zeitscore);
			}
		
		//GUI das Highscore aktualisieren
		GameObject[] texts= GameObject.FindGameObjectsWithTag("infoGUI");
		foreach (GameObject text in texts) {
			//Anzeige des Punktestands
			if (text.name.Equals("score")){
				string answer=string.Format("Score: {0}",tmpscore);
				text.guiText.text=answer;}
			//Anzeige der Bestpunkte
			else if (text.name.Equals("highscore")){
				string answer=string.Format("Highscore: {0}",tmphighscore);
				text.guiText.text=answer;}
			else if (text.name.Equals("zeithighscore")){
				TimeSpan t = TimeSpan.FromSeconds( PlayerPrefs.GetFloat("zeithighscore") );
				string answer=string.Format("Best Time: {0:D2}:{1:D2}:{2:D2}",t.Hours,t.Minutes,t.Seconds);
				text.guiText.text=answer;}
		}
	}
	
	//Spawn des nächsten Levels
	void next_level() {
		//speichert Zeit
		PlayerPrefs.SetFloat ("zeitscore", zeitscore);
		//Prüft auf das geheime Level
		if (Application.loadedLevelName.Equals ("secret"))
			Application.LoadLevel("level_c");
		//zum nächsten Level weiterladen
		else
			//der Modulo sorgt dafür, dass das Spiel einen bereits geladenen Index ersetzt
			Application.LoadLevel((Application.loadedLevel + 1) % (Application.levelCount - 1));
	}
}
