using UnityEngine;

public class Wing : MonoBehaviour {
	public Player _player;
	private bool flag = false;
	void Start () {

	}
	void FixedUpdate()
	{
		if(flag)
		{
			// The wing is pushed to z -10 and its collider turned off, one physics step after pickup.
			hide();
			flag = false;
		}
	}
	/// <summary>
	/// Only an object named exactly Hero triggers this; knights keep the wing effect without
	/// flying.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {        
		if(col.gameObject.name == "Hero")
		{
			//collide with player
			flag = true;	
			if(!_player.isKnight)
			{
				_player._animator.SetTrigger("Fly");			
				_player.isFly = true;
			}
		}		
		
	}
	
	private void hide()
	{
		Vector3 vec = transform.position;
		vec.z = -10;
		transform.position = vec;
		collider2D.enabled = false;
	}
}
