/*
 * Player turns a tap or click into one of three things: a shot when it lands on the FireButton
 * collider, a jump when walking, or a fly impulse when flying. FixedUpdate applies the jump or fly
 * velocity. Collisions with ground-named objects end a jump, and a "SeaHidden" collision marks the
 * player dead. The next physics step then stops the camera's Movement, shows the retry/back/quit
 * menu and saves Score.BestScore. Quit.isContinue blocks jumps while the pause menu is up, and
 * Movement.stop freezes motion.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
	public static bool isFire;
	public bool canFire;

	public Vector3 gravity;
	public Animator _animator;
	public float jumpHeight = 3f;
	public float maxSpeed = 1f;
	public Vector3 _velocity= Vector3.zero;
	public Vector3 _jumpVelocity;
	public Vector3 _flyVelocity;
	public bool _up;
	/// <summary>
	/// Set on each jump request and cleared only by a Floor, Cloud or Land collision, so the player
	/// gets one jump per landing.
	/// </summary>
	private bool checkUp;
	public bool dead;
	/// <summary>
	/// Set to 0.5 on death, and Update only counts it down while dead is true.
	/// </summary>
	public float deathCooldown;
	public Camera _camera;
	public bool isKnight;
	public int knightType;
	private Rigidbody2D _rigidBody;
	public GameObject retry = null;
	public GameObject back = null;
	public GameObject quit = null;
	public GameObject continues;
	private Movement _movement;
	private AudioSource[] _audioSounds = null;
	public GameObject bulletRed;
	public GameObject bulletBlue;
	public GameObject bulletAxe;
	public GameObject fireButton;
	public bool isFly;
	public bool fly;

	void Awake()
	{			
		_animator = transform.GetComponentInChildren<Animator>();
		_movement = (Movement)_camera.GetComponent(typeof(Movement));		
		_audioSounds = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		_rigidBody = gameObject.GetComponent<Rigidbody2D>();
		retry.SetActive (false);
		back.SetActive (false);
		quit.SetActive (false);
		continues.SetActive (false);
		knightType = 0;
		isFire = false;
		canFire = false;
		fly = false;
		isFly = false;
	}
	
	void OnCollisionEnter2D(Collision2D col) 
	{
		// A walking player stops on ground contact. A flying player also stops on a ceiling, and
		// only a non-knight drops back to running.
		if(!isFly)
		{
			if(  col.gameObject.name.Contains("Floor") || 
			   col.gameObject.name.Contains("Cloud") ||
			   col.gameObject.name.Contains("Land"))
			{
				_up = false;
				checkUp = false;
				_velocity = Vector3.zero;
			}
		}
		else
		{
			if(  col.gameObject.name.Contains("Ceiling") || 
			   col.gameObject.name.Contains ("Floor")  ||
			   col.gameObject.name.Contains ("Cloud")||	
			   col.gameObject.name.Contains("Land"))
			{
				if(!isKnight)
				{				
					isFly = false;
					_animator.SetTrigger("Run");
				} 
				_velocity = Vector3.zero;
			}
		}	
		if(col.gameObject.name.Contains("SeaHidden"))
		{
			_animator.SetTrigger("DeathWate");
			canFire = false;
			dead = true;
			StopAllAudio();
			// Started after StopAllAudio so that the sea's own sound is not silenced by that call.
			col.gameObject.audio.Play();
			deathCooldown = 0.5f;
		}
	}
	
	void Update()
	{
		if(dead)
		{ 
			deathCooldown -= Time.deltaTime;
		}
		else {
			if(canFire)
			{
				fireButton.SetActive(true);
			}
			else
			{
				fireButton.SetActive(false);
			}
			// Input is read only on Android (first touch, Began phase) and in the macOS editor
			// (left click or Space).
			if (Application.platform == RuntimePlatform.Android) {
				if(Input.touchCount > 0)
				{
					Touch t = Input.GetTouch(0);
					if(t.phase == TouchPhase.Began)
						CheckTouch(Input.GetTouch(0).position, "began");
				}
			}
			if (Application.platform == RuntimePlatform.OSXEditor) 
			{
				if(Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
				{
					CheckTouch(Input.mousePosition, "began");
				}
			}
		}
	}
	
	void CheckTouch(Vector3 pos, string phase)
	{
		// The object under the world point decides the action: a hit on FireButton shoots, and
		// anything else jumps or flies.
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		Collider2D hit = Physics2D.OverlapPoint(touchPos);
		
		if (hit && hit.gameObject.name.Equals("FireButton") && phase.Equals("began"))
		{
			if(isKnight==true)
			{
				// A knightType of 2 fires bulletRed and 1 fires bulletBlue. Any other value, such
				// as the 0 set in Awake, fires nothing.
				if(knightType == 2)////knight red
				{
					Instantiate(bulletRed, transform.position, Quaternion.identity);
				}
				else if(knightType == 1) //knight blue
				{
					Instantiate(bulletBlue, transform.position, Quaternion.identity);
				}
			}
			else
			{	
				Instantiate(bulletAxe, transform.position, Quaternion.identity);
			}
		}
		else if(!isFly ){	
			if(checkUp==false && Quit.isContinue==false)
			{
				_up = true;
				checkUp = true;
			}
		}
		else
		{
			fly = true;
		}
	}
	
	
	void FixedUpdate()
	{
		if(dead)
		{
			// Runs once per death, because dead is cleared at the end. With _movement.stop now
			// true, the following steps take the kinematic branch.
			_movement.stop = true;
			ActiveMenu();
			PlayerPrefs.SetInt("Best Score" , Score.BestScore);
			Admob.admob.RequestInterstitial();
			dead = false;
		}
		else if(!_movement.stop)
		{
			_rigidBody.isKinematic = false;	
			if(!isFly)
			{
				// Only a downward velocity is zeroed here, so this code never moves the player
				// down. Any fall comes from the physics body, which is non-kinematic in this
				// branch.
				if(_velocity.y < 0)
				{
					_velocity.y = 0;
				}
				if(_up == true)
				{
					audio.Play();
					// For example, with _jumpVelocity of (0,8,0) from rest, the player rises
					// 8×deltaTime per step until a ground collision zeroes the velocity.
					_velocity += _jumpVelocity;
					_animator.SetTrigger("jump");
					_up = false;
				}
				transform.position += _velocity * Time.deltaTime;
			}
			else
			{
				if(fly)
				{
					//move player fly
					_velocity += _flyVelocity;
					fly = false;
				}
				transform.position += _velocity * Time.deltaTime;
			}
		}
		else
		{
			_rigidBody.isKinematic = true;
		}
	}
	
	private void ActiveMenu()
	{
		Quit.isActiveMenu = true;
		
		Vector3 pos = _camera.transform.position;
		
		Vector3 retryPos = retry.transform.position;
		Vector3 backPos = back.transform.position;
		Vector3 quitPos = quit.transform.position;
		
		retryPos.x = pos.x ;
		// The back button sits one unit right of the camera. The y and z positions of all three
		// buttons are kept.
		backPos.x = pos.x +1;
		quitPos.x = pos.x ;
		retry.transform.position = retryPos;
		back.transform.position = backPos;
		quit.transform.position = quitPos;
		
		retry.SetActive(true);
		back.SetActive(true);
		quit.SetActive(true);
	}
	
	private void StopAllAudio()
	{
		foreach(AudioSource audioS in _audioSounds)
		{
			if(_audioSounds != null)
			{
				audioS.Stop();				
			}
		}
	}
}
