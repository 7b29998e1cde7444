using UnityEngine;
using System;
using System.Collections;

public class Intro : MonoBehaviour {
	public float moveSpeed;
	public Vector3 direction;
	public int lastTimedIndex;
	public float[] Times;
	public AudioSource intro;
	private bool done = false;
	private ArrayList TimedEvents;
	
	void Awake() {
		// A seen intro (flag 1) hands straight on to the menu; Game.runIntro resets the flag.
		if  (PlayerPrefs.GetInt("intro", 0) > 0){
			changeLevel();}
		PlayerPrefs.SetInt("intro", 1);
		}
	
	void Start () {
		TimedEvents = new ArrayList();
		foreach(float time in Times){
			TimedEvents.Add(time);}
		// Sorting lets lastTimedIndex walk the event times in ascending order regardless of
		// inspector order.
		TimedEvents.Sort();
	}
	
	void Update () {
		//Prüfen, ob Nötige für Veränderung der Größe erreicht worden ist
		float time = intro.audio.time;
		if(!done && time > Convert.ToSingle(TimedEvents[lastTimedIndex])){
			//Högenveränderung anstoßen
			switch (lastTimedIndex)
			{
				// Only the first two times trigger scaling; later times just advance the index.
				case 0:
				  StartCoroutine("resetYScale");
	        break;
	    	case 1:
				  StartCoroutine("resetXScale");
	        break;	
	   	  default:   
	        break;
			}
			//Prüfung, ob bereits Ende des Arrays erreicht ist
			if(++lastTimedIndex == TimedEvents.Count)
				done = true;
		}
		//Prüfung, dass intro nicht mehr an ist.
		if (!intro.audio.isPlaying){
			StartCoroutine("changeLevel");}
		
		//Bewegung des Entchen
		//Rechnung für Wegberechnung
		Vector3 movement = new Vector3(0.0f,0,0);
		
		//wenn Y kleiner ist => bewege nach oben, sonst nicht weiter bewegen!
		if (transform.position.y < 2.7f)
			direction = new Vector3(0,1,0);
			else direction = new Vector3(0,0,0);
		
		// Speed is scaled down by 1000 and applied per frame, so movement depends on frame rate.
		movement += (moveSpeed/1000.0f) * direction;
		
		
		//Bewegung durchführen
		transform.Translate(movement);
		
		Vector3 angles = transform.eulerAngles;
        // Z rotation is forced back to zero each frame.
        angles.z = 0;
        transform.eulerAngles = angles;
	}
	
	IEnumerator resetYScale()
	{
	Vector3 scale = transform.localScale;
  float t = 0;
  while(t <= 1.0f)
  {
   Vector3 newScale = new Vector3(scale.x,  Mathf.Lerp(scale.y, 0.1f, t), scale.z);
   transform.localScale = newScale;
   yield return null;
   // Halving deltaTime makes the shrink take about two seconds.
   t += Time.deltaTime/2;
  }
  // The exact target is set after the loop, since t stops just past 1.
  scale.y = 0.1f;
  transform.localScale = scale;
	}
	
	IEnumerator resetXScale()
	{
	Vector3 scale = transform.localScale;
  float t = 0;
  while(t <= 1.0f)
  {
   Vector3 newScale = new Vector3( Mathf.Lerp(scale.x, 0.1f, t), scale.y ,scale.z);
   transform.localScale = newScale;
   yield return null;
   t += Time.deltaTime/2;
  }
  scale.x = 0.1f;
  transform.localScale = scale;
	}

void changeLevel() 
	{
	Application.LoadLevel("Menu"); 
	}

}
