/*
 * Counts down from countDownSeconds in whole seconds since Start, publishes the remainder in the
 * static restSeconds, and draws it zero-padded in a label sized from the screen width.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour {

	/// <summary>
	/// Static so other scripts can read it; the first unpaused Update overwrites this starting
	/// value.
	/// </summary>
	public static int restSeconds = 10;
	private int startTime;
	private int roundedRestSeconds;
	private int displaySeconds;
	private int displayMinutes;
	public int countDownSeconds = 0;
	private string timerCount;
	
public GUIStyle timerStyle;
	void Start(){
	  startTime = (int)Time.time;
	}
	
   void Update () {
	
	timerStyle.fontSize = (int)(Screen.width/11f /2.5f);
	timerStyle.fontStyle = FontStyle.Bold;
	timerStyle.padding.top = (int)(Screen.width/11f/15f);
	timerStyle.padding.left = (int)(Screen.width/11f /6.5f);
	// Text turns red at 30 seconds or fewer, otherwise yellow.
	if(restSeconds <= 30)
		timerStyle.normal.textColor = new Color32(255,0,0,255);
	else
		timerStyle.normal.textColor = new Color32(255,255,0,255);
	
	
	if(PauseMenu.paused == false){
		int seconds = (int)Time.time - startTime;
		restSeconds = countDownSeconds - seconds;
		if (restSeconds == 60) {
			print ("One Minute Left");
		}
		
		// Sets Rankings.isRanked on every frame that the remainder is at or below zero.
		if(restSeconds <= 0){
			print ("Time is Over");
			Rankings.isRanked = true;
		}
		
		timerCount = restSeconds.ToString();
		// Pads to three digits: 45 becomes "045" and 7 becomes "007"; 100 and above stay as they
		// are.
		if (restSeconds < 100 && restSeconds >= 10) {
			timerCount = "0" + timerCount;
		}else if (restSeconds < 10) {
			timerCount = "00" + timerCount;
		}
		
		roundedRestSeconds = Mathf.CeilToInt(restSeconds);
		displaySeconds = roundedRestSeconds % 60;
		displayMinutes = roundedRestSeconds / 60;
	}
   }
   
   void OnGUI(){
      GUI.Label(new Rect(Screen.width/2.2f,Screen.height/9.2f,Screen.width/11.1f,Screen.height/11.1f),timerCount, timerStyle);
   }
}
