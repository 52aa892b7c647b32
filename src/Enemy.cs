/*
 * Hazard that reacts to the hero and to bullets. Hero contact halts the camera's Movement, and the
 * next FixedUpdate either strips a knight of its form or kills a plain hero. Red and blue bullets
 * hide any enemy; the axe bullet hides only a few named ones.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

    private Player _player;
	private bool flag = false;
	private bool flagStop = false;
	private AudioSource[] _audioSounds;
	private Movement _movement;
	private float TIMER_DURATION = 0.5f;
    private float m_timer = 0.5f;
	// Use this for initialization
	void Start () {
		_movement = (Movement)GameObject.FindGameObjectWithTag ("MainCamera").GetComponent(typeof(Movement));
		_player = (Player)GameObject.Find ("Hero").GetComponent(typeof(Player));
		// Audio sources are gathered once here, so sources created later are not stopped by
		// StopAllAudio.
		_audioSounds = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
	}
	// Update is called once per frame
	void FixedUpdate () {
		if (flagStop) {
		   stopIntervals();
		}
		if (flag) {
			if (_player.isKnight) {
					hide();
					collider2D.enabled = false;
					flag = false;
					_player.isKnight = false;
					_player.knightType = 0;
					_player.canFire = false;
					_player._animator.SetTrigger("KnightDead");
				    _player.isFly = false;
				    _player.fly = false;
					_player._velocity = Vector3.zero;
				    collider2D.enabled = false;
			} else  {
				if (name.Equals("Fire")) {
				   _player._animator.SetTrigger("DeathFire");
				} else {
				   _player._animator.SetTrigger("Death");
				}
			    _player.canFire = false;
			    Dead();
		   }
		}
	}

    void Dead() {
			_player.dead = true;
			// Stopping everything before playing this object's own sound keeps that sound from
			// being cut off by the stop.
			StopAllAudio();
			audio.Play();
		    hide();
		    _player.deathCooldown = 0.5f;
			// Clearing flagStop means stopIntervals never runs again, so _movement.stop stays true
			// and scrolling remains halted after death.
			flagStop = false;
			flag = false;
	}

	void StopAllAudio() {
	    foreach (AudioSource audio in _audioSounds){
	        if (_audioSounds != null) {
	            audio.Stop();
	        }
	    }
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.name.Equals ("Hero")) {
			_movement.stop = true;
			flagStop = true;
			flag = true;
	   }
		if (col.gameObject.name.Equals ("BulletRed(Clone)") || col.gameObject.name.Equals ("BulletBlue(Clone)")) {
			Destroy (col.gameObject);
			hide();
			collider2D.enabled = false;
		} 
		if (col.gameObject.name.Equals ("BulletAxe(Clone)")) {
		    // Axe bullets pass through any enemy not named Bee, Frog, Snack, Snail or SnailRed.
		    if (name.Equals ("Bee") || name.Equals ("Frog") || name.Equals ("Snack") || name.Equals ("Snail") || name.Equals ("SnailRed")) {
		        Destroy (col.gameObject);
		        hide ();
				collider2D.enabled = false;
			} 
		}
	}

    void stopIntervals() {
	    if (m_timer <= 0) {
		    flagStop = false;
			_movement.stop = false;
		    m_timer = TIMER_DURATION;
		    _player._animator.SetTrigger("Run");
	    }
	    m_timer -= Time.deltaTime;
    }

	/// <summary>
	/// Subtracts from z rather than setting it, so repeated hides push further; BGLooper.UnHide
	/// puts z back to -1.
	/// </summary>
	void hide() {
		Vector3 pos = transform.position;    
		pos.z = pos.z - 10;
		transform.position = pos;
	}
}
