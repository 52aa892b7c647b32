/*
 * Projectile that flies along x at speed and destroys itself after about half a second.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {
	
	public int speed = 6;
	private float TIMER_DURATION = 0.5f;
    private float m_timer = 0.5f;
	// Use this for initialization
	void Start () {
		 Vector3 v = rigidbody2D.velocity;
		 v.x = speed;
	     rigidbody2D.velocity = v;
	}
	// Update is called once per frame
	void Update () {
		stopIntervals();
	}

    private void stopIntervals() {
	    // The check runs before the decrement, so the bullet lives about 0.5 s plus one frame.
	    if (m_timer <= 0) {
		    m_timer = TIMER_DURATION;
		    Vector3 v = rigidbody2D.velocity;
		    v.x = 0;
		    rigidbody2D.velocity = v;
            Destroy(gameObject );
	    }
	    m_timer -= Time.deltaTime;
    }
}
