/*
 * Moves an octopus upward once it touches an object whose name contains "SeaHidden", and every
 * frame carries the `instance` and `enemy` objects to its position.
 */
using UnityEngine;

public class Octopus : MonoBehaviour {
	public Vector3 _jumpVelocity;
	private Vector3 _velocity = Vector3.zero;
	private bool up;
	public GameObject instance;
	public GameObject enemy;
	// Use this for initialization
	void Awake () {
		up = false;
	}
	
	void OnCollisionEnter2D(Collision2D col) {
		if(col.gameObject.name.Contains("SeaHidden")) {
			up = true;
		}
	}

	// Update is called once per frame
	void Update() {
		if(instance && enemy) {
			instance.transform.position = transform.position;
			enemy.transform.position = transform.position;
		}
	}
	
	void FixedUpdate() {
		if(up) {
			_velocity += _jumpVelocity;
			// Each physics step adds _jumpVelocity and then caps the speed at 16 units per second.
			// Once the cap is reached it rises at a steady rate.
			_velocity = Vector3.ClampMagnitude(_velocity, 16.0f);		
			transform.position += _velocity * Time.deltaTime;
		}	
	}
}
