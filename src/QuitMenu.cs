/*
 * Sets Quit.isContinue while Escape is held, which blocks the Player from jumping.
 */
using UnityEngine;

public class QuitMenu : MonoBehaviour {
	
	void Start () 
	{
	}
	
	void Update () 
	{
		if (Input.GetKey ("escape")) 
		{
			Quit.isContinue = true;
		}
	}
	

}
