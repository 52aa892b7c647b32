/*
 * Scoring pickup: touching the hero sets a flag, and the next FixedUpdate plays its sound, adds a
 * point and hides it.
 */
using UnityEngine;

public class Banana : MonoBehaviour {

	private bool flag;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (flag) {
			 audio.Play();
		   	 hide ();
             Score.addPoint();
			 flag = false;
		}		
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.name.Equals ("Hero")) {
	           flag = true;
		}
	}

	/// <summary>
	/// Turning the collider off stops repeat scoring until BGLooper.UnHide restores it.
	/// </summary>
	void hide() {
		Vector3 pos = transform.position;
        pos.z = -10;
        transform.position = pos;
        collider2D.enabled = false;
	}
}
