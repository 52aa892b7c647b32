using UnityEngine;

public class FireButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
		// Keeps the button at one tenth of the screen width and half its height, 5 units in front
		// of the camera.
		Vector3 pos = Camera.main.ScreenToWorldPoint (new Vector3(Screen.width/10,Screen.height/2,5));		
		gameObject.transform.position = pos;		
	}
}
