/*
 * Power-up egg that turns the hero into the black knight. On contact it hides itself, and unless
 * the hero is already black it pauses the camera's Movement for one second, then fires KnightBlack
 * and marks the hero as a flying knight.
 */
using UnityEngine;

public class EggDragonBlack : MonoBehaviour {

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
		if (flagStop){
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
	/// Runs only while flagStop is set. When the one-second countdown ends it resumes scrolling,
	/// resets the timer and zeroes the hero's velocity.
	/// </summary>
	private void stopIntervals() {
	    if (m_timer <= 0) {
			flagStop = false;
		    _movement.stop = false;
		    m_timer = TIMER_DURATION;
		    _player._animator.SetTrigger("KnightBlack");
		    _player.isKnight = true;
		    _player.isFly = true;
		    _player._velocity = Vector3.zero;
	    }
	    m_timer -= Time.deltaTime;
    }

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.name.Equals ("Hero")) {
		    flag = true;	
			// knightType codes used by the eggs are 1 blue, 2 red and 3 black. A hero that is
			// already black skips the pause and only has its velocity zeroed.
			if (!_player.isKnight) {
			   _player._animator.SetTrigger("ChangeBlack");
			   _player.knightType = 3;
			   _movement.stop = true;
			   flagStop = true;
			} else if (_player.knightType != 3) {
				if (_player.knightType == 1) {
				   _player._animator.SetTrigger("KnightBlueToBlack");
				}
				if (_player.knightType == 2) {
				   _player._animator.SetTrigger("KnightRedToBlack");
				}
				_player.knightType = 3;
			    _movement.stop = true;
			   flagStop = true;
			}
			_player._velocity = Vector3.zero;
		}
	}
}
