using UnityEngine;

/* gameMusic persistiert durch alle Level (DontDestroyOnLoad) und wird
 * nur durch secretMusic beendet.
 */

public class gameMusic : MonoBehaviour {

	// The copy kept across loads; one that a later load of its level brings goes at once.
	static GameObject kept;

	void Start () {
		GameObject oldMus = GameObject.Find("secretMusic");
		// Removes the secret level music so only one track plays.
		if(oldMus) Destroy(oldMus);
		if(kept) {
			Destroy(gameObject);
			return;}
		kept = gameObject;
		DontDestroyOnLoad(gameObject);
	}
}
