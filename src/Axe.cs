using UnityEngine;

public class Axe : MonoBehaviour {

	private bool flag = false;
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	   if (flag) {
		    hide();
		    flag = false;
		}
	}

	/// <summary>
	/// Only the object named "Hero" arms the axe; the hide happens on the next Update.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		   if (col.gameObject.name == "Hero") {
		       Player player = (Player)col.gameObject.GetComponent (typeof(Player));
               player.canFire = true;
		       flag = true;
		} 
	}
    /// <summary>
    /// Hiding pushes the pickup to z = -10 and turns its collider off rather than deactivating it,
    /// so the level looper can bring it back.
    /// </summary>
    void hide() {
		 Vector3 pos = transform.position;
		 pos.z = -10;
		 transform.position = pos;
		 collider2D.enabled = false;
	}
}
