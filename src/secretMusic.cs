using UnityEngine;

/* secretMusic hängt an dem Objekt des geheimen Levels und wird in Start()
 * aufgerufen. Dabei wird entweder gameMusic vorher gestoppt oder die
 * secretMusic verläßt das erste LoadLevel, muss sich also direkt nach dem
 * Spawn abfragen, ob bereits eine gameMusic-Instanz besteht und diese ggf
 * killen. Die secretMusic persistiert durch den Level-Wechsel, da sie
 * gleichsam für den game-over-Screen an sein muss.
 */

public class secretMusic : MonoBehaviour {

	// The copy kept across loads; one that a later visit to the secret level brings goes at once.
	static GameObject kept;

	void Start () {
		// Finds the shared game music by object name, so that object must be named exactly
		// gameMusic.
		GameObject oldMus = GameObject.Find("gameMusic");
		if(oldMus) Destroy(oldMus);
		if(kept) {
			Destroy(gameObject);
			return;}
		kept = gameObject;
		// Keeps this music alive across the load into the following level.
		DontDestroyOnLoad(this);
	}
}
