/*
 * Recycles a ring of twelve level segments so the course never ends. The object follows the hero
 * along x while the hero's _up flag holds. Each segment trigger it touches moves the next segment,
 * with its ceiling and its floor or sea pieces, to the right edge of the piece just passed. UnHide
 * then restores the moved pieces, undoing the z shift and disabled colliders left by pickups and
 * enemies.
 */
using UnityEngine;

public class BGLooper : MonoBehaviour {

	public GameObject BG,BG1,BG2,BG3,BG4,BG5,BG6,BG7,BG8,BG9,BG10,BG11;
	public GameObject Ceiling,Ceiling1,Ceiling2,Ceiling3,Ceiling4,Ceiling5,Ceiling6,Ceiling7,Ceiling8,Ceiling9,Ceiling10,Ceiling11;
	public GameObject Floor,Floor1,Floor2,Floor3;
	public GameObject Sea4,SeaHidden4,Sea5,SeaHidden5,Sea6,SeaHidden6,Sea7,SeaHidden7,Sea8,SeaHidden8,Sea9,SeaHidden9,Sea10,SeaHidden10,Sea11,SeaHidden11;

	/// <summary>
	/// Starting x distance to the hero, kept so that following does not snap the looper onto the
	/// hero.
	/// </summary>
	private float offsetX;
	public GameObject player;
	private Player _player;
	private bool isFirst;

	// Use this for initialization
	void Start () {
		_player = (Player)player.GetComponent (typeof(Player));
		offsetX = transform.position.x - player.transform.position.x;
		isFirst = false;
	}
	
	// Update is called once per frame
	void Update () {
	   if (_player._up) {
		    Vector3 pos = transform.position;
		    pos.x = player.transform.position.x + offsetX;
		    transform.position = pos;
	   }
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		// Contacts are ignored until BG11 has been touched once. That same call then falls through
		// to the BG11 case below, so recycling starts by moving BG.
		if (!isFirst && col.gameObject.name.Equals("BG11")) {
		   isFirst = true;	
		}
		if (isFirst && col.gameObject.name.Equals ("BG")) {
			ChangePosition(BG1,Floor);
			ChangePosition (Floor1, Floor);
			ChangePosition (Ceiling1, Floor);
		}
		if (isFirst && col.gameObject.name.Equals ("BG1")) {
			ChangePosition(BG2,Floor1);
			ChangePosition (Floor2, Floor1);
			ChangePosition (Ceiling2, Floor1);
		}
		if (isFirst && col.gameObject.name.Equals ("BG2")) {
			ChangePosition(BG3,Floor2);
			ChangePosition (Floor3, Floor2);
			ChangePosition (Ceiling3, Floor2);
		}
		// Segments 0 to 3 sit on floors and 4 to 11 on sea pieces, so from BG3 onward the anchor
		// passed in is a Sea piece instead of a Floor.
		if (isFirst && col.gameObject.name.Equals ("BG3")) {
			ChangePosition(BG4,Floor3);
			ChangePosition (Sea4, Floor3);
			ChangePosition (SeaHidden4, Floor3);
			ChangePosition (Ceiling4, Floor3);
		}
		if (isFirst && col.gameObject.name.Equals ("BG4")) {
			ChangePosition(BG5,Sea4);
			ChangePosition (Sea5, Sea4);
			ChangePosition (SeaHidden5, Sea4);
			ChangePosition (Ceiling5, Sea4);
		}
		if (isFirst && col.gameObject.name.Equals ("BG5")) {
			ChangePosition(BG6,Sea5);
			ChangePosition (Sea6, Sea5);
			ChangePosition (SeaHidden6, Sea5);
			ChangePosition (Ceiling6, Sea5);
		}
		if (isFirst && col.gameObject.name.Equals ("BG6")) {
			ChangePosition(BG7,Sea6);
			ChangePosition (Sea7, Sea6);
			ChangePosition (SeaHidden7, Sea6);
			ChangePosition (Ceiling7, Sea6);
		}
		if (isFirst && col.gameObject.name.Equals ("BG7")) {
			ChangePosition(BG8,Sea7);
			ChangePosition (Sea8, Sea7);
			ChangePosition (SeaHidden8, Sea7);
			ChangePosition (Ceiling8, Sea7);
		}
		if (isFirst && col.gameObject.name.Equals ("BG8")) {
			ChangePosition(BG9,Sea8);
			ChangePosition (Sea9, Sea8);
			ChangePosition (SeaHidden9, Sea8);
			ChangePosition (Ceiling9, Sea8);
		}
		if (isFirst && col.gameObject.name.Equals ("BG9")) {
			ChangePosition(BG10,Sea9);
			ChangePosition (Sea10, Sea9);
			ChangePosition (SeaHidden10, Sea9);
			ChangePosition (Ceiling10, Sea9);
		}
		if (isFirst && col.gameObject.name.Equals ("BG10")) {
			ChangePosition(BG11,Sea10);
			ChangePosition (Sea11, Sea10);
			ChangePosition (SeaHidden11, Sea10);
			ChangePosition (Ceiling11, Sea10);
		}
		if (isFirst && col.gameObject.name.Equals ("BG11")) {
			ChangePosition(BG,Sea11);
			ChangePosition (Floor, Sea11);
			ChangePosition (Ceiling, Sea11);
		}
	}

	void ChangePosition(GameObject GO, GameObject current) {
		Vector3 pos = current.transform.position;
		// Right edge of the anchor: with current at x = 20 and a collider 10 wide, GO lands at x =
		// 30. Only x changes here; GO keeps its own y and z until UnHide.
		pos.x = pos.x + current.collider2D.bounds.size.x;

		Vector3 newPos = GO.transform.position;
		newPos.x = pos.x;
		GO.transform.position = newPos;
		UnHide (GO);
	}

	void UnHide(GameObject GO) {
		Transform[] transforms = GO.GetComponentsInChildren<Transform>();
		// Direct children get their colliders back, and children whose name contains Octopus also
		// have their own children's colliders turned on, one level deeper.
		for(int i=0;i<GO.transform.childCount;i++) {
			GameObject child = GO.transform.GetChild(i).gameObject;
			if (child.collider2D) {
				if(!child.collider2D.enabled)
					child.collider2D.enabled  = true;
			}
			if(child.name.Contains("Octopus")) {
				for(int j=0;j<child.transform.childCount;j++) {
					GameObject ch = child.transform.GetChild(j).gameObject;
					if (ch.collider2D) {
						ch.collider2D.enabled  = true;
					}
				}
			}
		}
		foreach (Transform child in transforms)
		  if (child.name != GO.name) {
			var pos = child.gameObject.transform.position;
		    pos.z = -1;
		    child.gameObject.transform.position = pos;
		   }
	}
}
