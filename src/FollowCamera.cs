using UnityEngine;

public class FollowCamera : MonoBehaviour {

	private float offsetX; 
	// Use this for initialization
	void Start () {
		// Horizontal offset from the main camera, captured once so the object stays in the same
		// place on screen.
		offsetX = transform.position.x - Camera.main.transform.position.x;
	}
	// Update is called once per frame
	void Update () {
		    Vector3 pos = transform.position;
		    pos.x = Camera.main.transform.position.x + offsetX;
		    transform.position = pos;
	}
}
