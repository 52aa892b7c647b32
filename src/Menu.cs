using UnityEngine;

public class Menu : MonoBehaviour {

	public GameObject _quit;
	private Quit quit;

	// Use this for initialization
	void Start () {
		if(_quit) {
	        quit = (Quit)_quit.GetComponent (typeof(Quit));
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Input is read as touch on Android and as mouse clicks in the macOS editor; all buttons
		// react on press.
		if (Application.platform == RuntimePlatform.Android
	        && Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			
			// Note that depending on how you check touch you may want to not call this on TouchPhase.Began, but rather TouchPhase.Stationary/TouchPhase.Moved/TouchPhase.Ended
			if (touch.phase == TouchPhase.Began)
			{
				// touch.position is what we're interested in
				CheckTouch(Input.GetTouch(0).position, "began");
			}
			if (touch.phase == TouchPhase.Ended)
			{
				// touch.position is what we're interested in
				CheckTouch(Input.GetTouch(0).position, "ended");
			}
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			if(Input.GetMouseButtonDown(0)){
				CheckTouch(Input.mousePosition, "began");
			}
			if(Input.GetMouseButtonUp(0)){
				CheckTouch(Input.mousePosition, "ended");
			}
		}
	}

	void CheckTouch(Vector3 pos, string phase) {
	    Vector3 wp = Camera.main.ScreenToWorldPoint(pos);

	    Vector2 touchPos = new Vector2(wp.x, wp.y);
	    Collider2D col = Physics2D.OverlapPoint(touchPos);
		if (col && col.gameObject.name.Equals("Quit") && phase.Equals("began")) {
			Quit.isQuit = true;
		    Application.Quit();
		} else if (col && col.gameObject.name.Equals("Continue") && phase.Equals("began")) {
		    // Quit comes from the _quit object in Start and is only set when _quit is assigned.
		    quit.DeActive();
			// Continue closes the pause menu, resets the counter and restores a time scale of 1.
			quit.count = 0;
			Time.timeScale = 1;
			Quit.isActiveMenu = false;
			Quit.isContinue = false;
		} else if (col && col.gameObject.name.Equals("StartGame") && phase.Equals("began")) {
			Application.LoadLevel ("Adventure_Island_level_2");
		} else if (col && col.gameObject.name.Equals("Retry") && phase == "began") {
		    quit.count = 0;
		    // Time scale goes back to 1 before the reload, because a paused game would otherwise
		    // stay frozen.
		    Time.timeScale = 1;
			Application.LoadLevel ("Adventure_Island_level_2");
		} else if (col && col.gameObject.name.Equals("Back") && phase.Equals("began")) {
		    quit.count = 0;
		    Time.timeScale = 1;
			Application.LoadLevel ("Menu");
			// An interstitial is requested after going back to the menu; Admob shows it as soon as
			// it loads.
			Admob.admob.RequestInterstitial(); 
		}
	}
}
