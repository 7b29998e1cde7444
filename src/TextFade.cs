using UnityEngine;
using System.Collections;

public class TextFade : MonoBehaviour {
 
 public float delay;
 public float offset;
	public float fadeInSpeed;
	public float fadeOutSpeed;
 public bool fadeIn = true;
 public bool fadeOut = true;
 public AudioSource intro; //schon ohne Audio verwendbar
 
 void Start () {
 }
 
 void Update() {
		//Prüfung ob Audio vorhanden ist
  if (intro != null) {
			//Debug Abfrage
			Debug.Log("Time: " + (intro.audio.time).ToString());
			Debug.Log("Samples: " + (intro.audio.timeSamples).ToString());
			//Aufblenden der Schrift
			if(fadeIn && intro.audio.time > offset ){
				StartCoroutine(FadeTo(1.0f,fadeInSpeed));
				fadeIn = false;
			}
			//Abblenden nach länger Zeit
		else if (fadeOut && intro.audio.time > delay){
			StartCoroutine(FadeTo(0.0f,fadeOutSpeed));
				fadeOut = false;
			}
  } 
		//sonst Zeitliche Unterteilung    
		else if (fadeIn && Time.time > offset){
			StartCoroutine(FadeTo(1.0f,fadeInSpeed));
			fadeIn = false;
		}
		else if (fadeOut && Time.time > (offset+delay)){
			StartCoroutine(FadeTo(0.0f,fadeOutSpeed));
			fadeOut = false;
		}
 }
	
 	/// Die Coroutine zum Veränden der Transparenz
 IEnumerator FadeTo(float aValue, float aTime) {
  float alpha = guiText.color.a;
  float t = 0.0f;
  while (t < 1.0f) {
   // The color is reset to white; only alpha is animated.
   Color newColor = new Color(1,1,1,Mathf.Lerp(alpha,aValue,t));
   guiText.color = newColor;
   yield return null;
   // aTime is the fade length in seconds: aTime 2 with 60 frames per second gives about 120 steps.
   t += Time.deltaTime / aTime;
  }
//Sicherstellen das die Schrift auch verschwindet    
  alpha = aValue;
  guiText.color = new Color(1,1,1,alpha);
 }
}
