/*
 * Scrolls the object along x by 0.1 per physics step while stop is false. Egg and enemy scripts
 * find it on the MainCamera-tagged object and set stop to pause it.
 */
using UnityEngine;

public class Movement : MonoBehaviour {
	public float gravity = -25f;
	public float runSpeed = 1f;
	public float groundDamping = 20f;
	public float inAirDamping = 5f;
	public float jumpHeight = 3f;
	public bool stop;
	[HideInInspector]
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;

	void Awake()
	{
		stop = false;
	}

	// Update is called once per frame
	void Update () {
		// From the default 1, runSpeed reaches 8 after seven frames and stays there.
		if (runSpeed < 8) {
		    runSpeed ++;
		}
	}

    void FixedUpdate()
	{
		if (!stop) {
			_velocity = transform.position;
			var pos = transform.position;
			if (pos.x > 0) {
			   transform.position = new Vector3(-transform.position.x,transform.position.y,transform.position.z);
			}
		    _velocity.x += 0.1f;
		    transform.position = _velocity;
		}
	}
}
