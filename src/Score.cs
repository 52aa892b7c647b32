/*
 * Keeps the score in static fields so any script can call addPoint, which raises BestScore
 * alongside the score. Start loads the saved best and OnGUI displays both.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	
	////////Score Best 
	private static int score = 0;
	public static int BestScore = 0;
	
	public static void addPoint() {
		score++;
		if(score > BestScore){
			BestScore = score;
		}
	}
	
	void Start () {
		// Uses integer division: on a 1080×1920 screen the font size is 1080/22 = 49.
		guiText.fontSize = Mathf.Min(Screen.height, Screen.width)/22;
		BestScore = PlayerPrefs.GetInt("Best Score");
		guiText.color = Color.black;
		score = 0;
	}
	void OnGUI () {
		guiText.text = "Score: " + score + "\nBest score: " + BestScore;
	}
}
