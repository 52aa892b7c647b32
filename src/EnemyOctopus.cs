/*
 * Multi-part enemy whose parts share a parent. It behaves like Enemy toward the hero, but hiding
 * moves the parent. Any knight hit or bullet kill switches off the parent's collider and the
 * colliders of its sibling parts, so one hit clears the whole octopus. Every bullet kind, axe
 * included, kills it, and a hero death plays no sound of its own.
 */
using UnityEngine;

public class EnemyOctopus : MonoBehaviour {

    private Player _player;
	private bool flag = false;
	private bool flagStop = false;
	private AudioSource[] _audioSounds;
	private Movement _movement;
	/// <summary>
	/// Shared root of the octopus: hide moves it, and kills disable its collider.
	/// </summary>
	public GameObject parent;
	private float TIMER_DURATION = 0.5f;
    private float m_timer = 0.5f;
	// Use this for initialization
	void Start () {
		_movement = (Movement)GameObject.FindGameObjectWithTag ("MainCamera").GetComponent(typeof(Movement));
		_player = (Player)GameObject.Find ("Hero").GetComponent(typeof(Player));
		_audioSounds = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
	}
	// Update is called once per frame
	void FixedUpdate () {
		if (flagStop) {
		   stopIntervals();
		}
		if (flag) {
			if (_player.isKnight) {
				hide ();
				flag = false;
				_player.isKnight = false;
				_player.knightType = 0;
				_player.canFire = false;
				_player._animator.SetTrigger("KnightDead");
				_player._velocity = Vector3.zero;
				// Siblings are matched by name, so a sibling named like this part keeps its
				// collider. This part's own collider is turned off separately below.
				for(int i=0;i<parent.transform.childCount;i++) {
					GameObject child = parent.transform.GetChild(i).gameObject;
					if (child.collider2D) {
						if(!child.name.Equals(name))
						child.collider2D.enabled  = false;
					}
				}
				parent.collider2D.enabled = false;
			    collider2D.enabled  = false;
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

    /// <summary>
    /// Unlike Enemy.Dead, no sound is played after stopping all audio. Because flagStop is cleared,
    /// scrolling stays halted.
    /// </summary>
    void Dead() {
			_player.dead = true;
			StopAllAudio();
		    hide();
		    _player.deathCooldown = 0.5f;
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
		// Hide runs before Destroy, and the collider shutdown matches the knight case above.
		// BGLooper.UnHide turns colliders back on for segment children whose name contains Octopus
		// and for their children.
		if (col.gameObject.name.Equals ("BulletRed(Clone)") || col.gameObject.name.Equals ("BulletBlue(Clone)")) {
		    hide();
		    Destroy (col.gameObject);
			parent.collider2D.enabled = false;
			for(int i=0;i<parent.transform.childCount;i++) {
				GameObject child = parent.transform.GetChild(i).gameObject;
				if (child.collider2D) {
					if(!child.name.Equals(name))
					child.collider2D.enabled  = false;
				}
			}
		    collider2D.enabled  = false;
		} 
		// The axe branch repeats the bullet branch with no name filter, unlike Enemy.
		if (col.gameObject.name.Equals ("BulletAxe(Clone)")) {
		    hide ();
		    Destroy (col.gameObject);
			parent.collider2D.enabled = false;
			for(int i=0;i<parent.transform.childCount;i++) {
				GameObject child = parent.transform.GetChild(i).gameObject;
				if (child.collider2D) {
					if(!child.name.Equals(name))
						child.collider2D.enabled  = false;
				}
			}
		    collider2D.enabled  = false;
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

	void hide() {
		Vector3 pos = parent.transform.position;    
		// Hiding moves the octopus 10 further along negative z, toward the camera, as Enemy.hide does.
		pos.z = pos.z - 10;
		parent.transform.position = pos;
	}
}
