/*
 * Same flow as the other eggs, for the red knight, type 2. Contact hides the egg, and unless the
 * hero is already red, it pauses the camera's Movement for one second before firing KnightRed.
 */
using UnityEngine;

public class EggDragonRed : MonoBehaviour {

    private Player _player;
	private bool flag = false;
	private bool flagStop = false;
	private Movement _movement;
	private float TIMER_DURATION = 1f;
    private float m_timer = 1f;
	// Use this for initialization
	void Start () {
		_movement = (Movement)GameObject.FindGameObjectWithTag ("MainCamera").GetComponent(typeof(Movement));
		_player = (Player)GameObject.Find ("Hero").GetComponent(typeof(Player));
	}
	
	// Update is called once per frame
	void Update () {
		if (flagStop) {
		    stopIntervals();
		}
		if (flag) {
		    Vector3 pos = transform.position;    
		    pos.z = -100;
		    transform.position = pos;
		    collider2D.enabled = false;
		    flag = false;
		}
	}

	/// <summary>
	/// On expiry the hero becomes a grounded knight: isFly and fly are cleared, as for the blue
	/// egg, and velocity is left as it is.
	/// </summary>
	private void stopIntervals() {
	    if (m_timer <= 0) {
			flagStop = false;
		    _movement.stop = false;
		    m_timer = TIMER_DURATION;
		    _player._animator.SetTrigger("KnightRed");
		    _player.isKnight = true;
			_player.isFly = false;
			_player.fly = false;
	    }
	    m_timer -= Time.deltaTime;
    }

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.name == "Hero") {
		      flag = true;
			  if (!_player.isKnight) {
			     _player._animator.SetTrigger("ChangeRed");
			     _player.knightType = 2;
			     _movement.stop = true;
			     flagStop = true;
			  } else if (_player.knightType != 2) {
				  if (_player.knightType == 1) {
			          _player._animator.SetTrigger("KnightBlueToRed");
				  }
				  if (_player.knightType == 3) {
			          _player._animator.SetTrigger("KnightBlackToRed");
				  }
				  _player.knightType = 2;
				  _movement.stop = true;
			      flagStop = true;
			  }
			  _player._velocity = Vector3.zero;
		}
	}
}
