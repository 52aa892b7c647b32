/*
 * Pressing Escape when no death menu is showing freezes time by setting Time.timeScale to 0. It
 * also moves the continue, retry, back and quit objects to the camera's x, shows them, and sets
 * isContinue, which Player checks before allowing a jump. Player sets isActiveMenu on death, which
 * stops this pause menu from opening over the death menu. DeActive hides the four objects but
 * restores neither the time scale nor the static flags.
 */
using UnityEngine;

public class Quit : MonoBehaviour {

	public static bool  isQuit;
	public GameObject retry = null;
	public GameObject back= null;
	public GameObject quit= null;
	public GameObject continues = null;
	public int count;
	public static bool isActiveMenu;
	public static bool isContinue;
	
	public Camera _camera;
	// Use this for initialization
	void Start () {
		isContinue = false;
		isQuit = false;
		isActiveMenu = false;		
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey stays true while the key is held, so the menu is placed and shown again on every
		// such frame.
		if(Input.GetKey("escape") && isActiveMenu == false)
		{
			Time.timeScale = 0F;
			count = 1;
			SetActive();
			isContinue = true;
		}
	}
	
	private void SetActive()
	{
		Vector3 pos = _camera.transform.position;
		
		Vector3 continuesPos = continues.transform.position;		
		Vector3 retryPos = retry.transform.position;
		Vector3 backPos = back.transform.position;
		Vector3 quitPos = quit.transform.position;
		
		retryPos.x = pos.x;
		backPos.x = pos.x + 1;
		quitPos.x = pos.x ;
		continuesPos.x = pos.x;
		retry.transform.position = retryPos;
		back.transform.position = backPos;
		quit.transform.position = quitPos;
		continues.transform.position = continuesPos;
		
		retry.SetActive(true);
		back.SetActive(true);
		continues.SetActive(true);
		quit.SetActive(true);
	}
	
	public void DeActive()
	{
		retry.SetActive(false);
		back.SetActive(false);
		continues.SetActive(false);
		quit.SetActive(false);
	}
	
	
}
