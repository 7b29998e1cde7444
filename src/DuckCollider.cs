/*
 * Handles the duck's trigger contacts by tag: barriers kill it, child objects are removed and
 * added through DuckMovement.AddDuck, and secret objects load the secret level.
 */
using UnityEngine;

public class DuckCollider : MonoBehaviour {

	private Animator anim;

	// Use this for initialization
	void Start () {
	
		anim = GetComponent<Animator>();
	}

	void OnTriggerEnter2D(Collider2D other){

		if(other.tag.Equals("barrier"))
		{
			Die();
		}
		else if(other.tag.Equals("children"))
		{
			other.rigidbody2D.Sleep();
			Destroy(other.gameObject);
			transform.GetComponent<DuckMovement>().AddDuck();
		}
		else if(other.tag.Equals("secret"))
		{
			secret();
		} 
	}

	void Die(){
		rigidbody2D.velocity = Vector2.zero;
		GetComponent<DuckMovement>().isAlive = false;
		anim.SetTrigger("isDead");
		Destroy(gameObject, 1);
		// Scheduled at half a second, before the one-second Destroy removes this object, so
		// gameOver still runs.
		Invoke("gameOver", 0.5f);
	}

	void gameOver(){
		PlayerPrefs.SetInt("score", 0);
		PlayerPrefs.SetFloat("zeitscore", 0);
		Application.LoadLevel("Menu");
	}

	void secret(){
		Application.LoadLevel("secret");
		Application.ExternalCall("status", "You found the secret level, congratulations!");
	}
}
