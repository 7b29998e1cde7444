using UnityEngine;

/* gameMusic persistiert durch alle Level (DontDestroyOnLoad) und wird
 * nur durch secretMusic beendet.
 */

public class gameMusic : MonoBehaviour {

	void Start () {
		GameObject oldMus = GameObject.Find("secretMusic");
		// Removes the secret level music so only one track plays.
		if(oldMus) Destroy(oldMus);
		DontDestroyOnLoad(gameObject);
	}
}
