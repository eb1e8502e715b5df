/*
 * Shows the end-of-match standings once GameTimer.restSeconds reaches zero. Update sets the static
 * isRanked flag, freezes time and copies each enemy's kill count from SkirmishLoad's EnemyArray
 * into finalKills, then puts the player's count in the last slot. Until sorting, OnGUI keeps
 * charPicArray filled with one portrait per slot, so index i of both arrays describes the same
 * car. SortList orders both arrays together, finds the player's place and formats the top three
 * scores. WindowFunction then draws the podium and two buttons that reset the shared state and
 * load another scene.
 */
using UnityEngine;

public class Rankings : MonoBehaviour {
	public Texture2D title;
	public Texture2D first, second, third;
	public Texture2D menuBtn;
	public Texture2D charSelectBtn;
	public Texture2D kills, banana, bananaPic, bisonPic, tomPic, spectrePic, crocPic, kuruPic, kovecPic, jackPic, bobPic, you;

	private float windowWidth = Screen.width;
	private float windowHeight = Screen.height;
	private Rect windowRect;
	private float buttonWidth;
	private float buttonHeight;
	
	/// <summary>
	/// Static, so these outlive a scene load; both buttons in WindowFunction clear them before
	/// leaving.
	/// </summary>
	public static bool isRanked;
	public static bool isSorted;
	public GUIStyle windowStyle, killStyle, textStyle;
	/// <summary>
	/// Kill counts per slot: the leading slots hold enemies in EnemyArray order and the last holds
	/// the player. SortList reorders this array in place into descending order.
	/// </summary>
	private int[] finalKills = new int[7];
	private int userKills;
	private int userPosition;
	private string firstPlaceScore;
	private string[] top3Kills = new string[3];
	/// <summary>
	/// Portrait per slot, parallel to finalKills. OnGUI fills it, and SortList moves each entry
	/// together with its kill count.
	/// </summary>
	private Texture2D[] charPicArray = new Texture2D[7];
	private Texture2D[] sortedPics;
	private GameObject[] eArray;
	
	
	// Use this for initialization
	void Start () {
		windowRect = new Rect(0, 0, windowWidth, windowHeight);
	}
	
	// Update is called once per frame
	void Update () {
		if(isRanked == false)
			print ("Test NOT Ranked");
		if(GameTimer.restSeconds <= 0){
			isRanked = true;
			print("Test IS Ranked");
		}
		// Integer division comes first. For a width of 1000: 1000/9 = 111, and 111/2.5 = 44.4,
		// giving a font size of 44.
		killStyle.fontSize = (int)(Screen.width/9/2.5f);
		killStyle.padding.top = 2;
		killStyle.padding.left = 45;
		killStyle.normal.textColor = Color.blue;
		killStyle.fontStyle = FontStyle.Bold;
		textStyle.fontSize = (int)(Screen.width/9/2.5f);
		textStyle.fontStyle = FontStyle.Bold;
		textStyle.normal.textColor = Color.yellow;
			
		
		if(isRanked){
			print("RANK DAMMIT");
			Screen.showCursor = true;	
			// Runs only until SortList sets isSorted at its end, so the counts are gathered and
			// sorted on a single frame. charPicArray has already been filled by OnGUI on earlier
			// frames.
			if(isSorted == false){
				print("Y WONT U WORK");
				eArray = GameObject.Find("Skirmish2").GetComponent<SkirmishLoad>().EnemyArray;
				// Freezes scaled game time while the standings are on screen.
				Time.timeScale = 0;
				for(int a = 0; a < eArray.Length; a++){
					finalKills[a] = eArray[a].GetComponent<EnemyScript>().kills;
				}
				userKills = gameObject.GetComponent<MoveScript>().kills;
				// The player must be in the last slot, because the tie rule in SortList relies on
				// it.
				finalKills[finalKills.Length - 1] = userKills;
				for(int totalKillz = 0; totalKillz < finalKills.Length; totalKillz++){
					print("totalkills " + totalKillz + ": " + finalKills[totalKillz]);
				}
				SortList();
				print("sorting");
			}			

		}
	}
	
	void OnGUI () {
		if(isRanked)
			windowRect = GUI.Window(0, windowRect, WindowFunction, string.Empty, windowStyle);
		// Each button is just over half the window width, and the second starts at width/1.9, so
		// the two sit side by side.
		buttonWidth = windowRect.width/1.9f;
		buttonHeight = windowRect.height/8.5f;
		// Until sorting, portraits are rewritten every frame: slots 0–5 from the picks in
		// MainGameGUI.picArray, with each pair of slots choosing from the same three portraits,
		// and slot 6 from the player's SkirmishLoad.id. A value outside the listed cases leaves
		// that slot unchanged. Once isSorted is set these writes stop, so the sorted order is not
		// overwritten.
		if(isSorted == false){
			switch(MainGameGUI.picArray[0]){
				case (1):
					charPicArray[0] = tomPic;
					break;
				case (2):
					charPicArray[0] = bisonPic;
					break;
				case (3):
					charPicArray[0] = bananaPic;
					break;
			}
			switch(MainGameGUI.picArray[1]){
				case (1):
					charPicArray[1] = kuruPic;
					break;
				case (2):
					charPicArray[1] = spectrePic;
					break;
				case (3):
					charPicArray[1] = crocPic;
					break;
			}
			switch(MainGameGUI.picArray[2]){
				case (1):
					charPicArray[2] = jackPic;
					break;
				case (2):
					charPicArray[2] = kovecPic;
					break;
				case (3):
					charPicArray[2] = bobPic;
					break;
			}
			switch(MainGameGUI.picArray[3]){
				case (1):
					charPicArray[3] = jackPic;
					break;
				case (2):
					charPicArray[3] = kovecPic;
					break;
				case (3):
					charPicArray[3] = bobPic;
					break;
			}
			switch(MainGameGUI.picArray[4]){
				case (1):
					charPicArray[4] = tomPic;
					break;
				case (2):
					charPicArray[4] = bisonPic;
					break;
				case (3):
					charPicArray[4] = bananaPic;
					break;
			}
			switch(MainGameGUI.picArray[5]){
				case (1):
					charPicArray[5] = kuruPic;
					break;
				case (2):
					charPicArray[5] = spectrePic;
					break;
				case (3):
					charPicArray[5] = crocPic;
					break;
			}
			switch(SkirmishLoad.id){
				case (1):
					charPicArray[6] = bananaPic;
					break;
				case (2):
					charPicArray[6] = bisonPic;
					break;
				case (3):
					charPicArray[6] = tomPic;
					break;
				case (4):
					charPicArray[6] = spectrePic;
					break;
				case (5):
					charPicArray[6] = crocPic;
					break;
				case (6):
					charPicArray[6] = kuruPic;
					break;
				case (7):
					charPicArray[6] = kovecPic;
					break;
				case (8):
					charPicArray[6] = jackPic;
					break;
				case (9):
					charPicArray[6] = bobPic;
					break;
			} 
		}		
	}
	/// <summary>
	/// Insertion sort, in descending order of kills, that moves each portrait with its count.
	/// Example: kills {3,5,5,0,1,2,5} with the player last become {5,5,5,3,2,1,0}, with the player
	/// third. It then sets userPosition, builds top3Kills and marks the list sorted.
	/// </summary>
	void SortList(){
		for(int step = 1; step < finalKills.Length; step++){
			Texture2D tempPic = charPicArray[step];
			int key = finalKills[step];
			
			int i = step;
			
			// The strict < leaves equal counts in their original order, so a tied player stays
			// after the enemies ahead of it.
			while(i > 0 && finalKills[i - 1] < key){
			finalKills[i] = finalKills[i - 1];
			charPicArray[i] = charPicArray[i - 1];
			--i;
			}
			
			finalKills[i] = key;
			charPicArray[i] = tempPic;
		}
		// Copies the array reference, not its elements, so sortedPics and charPicArray are one
		// array.
		sortedPics = charPicArray;
		// The player's place is found by portrait and kill count: the sort keeps the player last
		// among equal kills, so the last match is the player even where an enemy shares the portrait.
		for (int i=0; i<charPicArray.Length; i++) {
			if(finalKills[i] != userKills)
				continue;
			// Each later match overwrites userPosition, so the last matching index wins. If no
			// slot matches, it keeps its earlier value.
			switch(SkirmishLoad.id){
				case (1):
					if(charPicArray[i] == bananaPic)
						userPosition = i+1;
					break;
				case (2):
					if(charPicArray[i] == bisonPic)
						userPosition = i+1;
					break;
				case (3):
					if(charPicArray[i] == tomPic)
						userPosition = i+1;
					break;
				case (4):
					if(charPicArray[i] == spectrePic)
						userPosition = i+1;
					break;
				case (5):
					if(charPicArray[i] == crocPic)
						userPosition = i+1;
					break;
				case (6):
					if(charPicArray[i] == kuruPic)
						userPosition = i+1;
					break;
				case (7):
					if(charPicArray[i] == kovecPic)
						userPosition = i+1;
					break;
				case (8):
					if(charPicArray[i] == jackPic)
						userPosition = i+1;
					break;
				case (9):
					if(charPicArray[i] == bobPic)
						userPosition = i+1;
					break;
			}
		}
		// Pads each of the top three counts to three digits: 7 becomes "007", 42 becomes "042",
		// and 100 or more is left as is.
		for(int i = 0; i < 3; i++){
			top3Kills[i] = finalKills[i].ToString();
			if(finalKills[i] < 100 && finalKills[i] >= 10)
				top3Kills[i] = "0" + top3Kills[i];
			else if(finalKills[i] < 10)
				top3Kills[i] = "00" + top3Kills[i];
		}
		print("RANKED: " + userPosition);
		isSorted = true;
	}
	/// <summary>
	/// Window callback that draws the podium. Every rectangle is a fixed fraction of the screen
	/// size, so the layout scales with resolution. It reads sortedPics, userPosition and top3Kills,
	/// which SortList must have set first.
	/// </summary>
	void WindowFunction (int id) {
		if(isRanked){
			string congratz = "Congratulations!!! You Came in First!!!";
			string sooClose = "Sooo Close, You Came in Second!!";
			string goodJob = "Good Job, You Came in Third.";
			string missedFourth = "Just Missed It, You Placed 4th.";
			string missedFifth = "Keep Trying, You Placed 5th.";
			string missedSixth = "You Need More Practice, You Placed 6th.";
			string lostLast = "OHHHH NOOO!!! You Came in Last!!";	
			GUI.DrawTexture(new Rect(Screen.width/5.5f, Screen.height/155.2f, Screen.width/1.5f, Screen.height/7.0f), title);


			GUI.DrawTexture(new Rect(Screen.width/49.5f, Screen.height/5.5f, Screen.width/3.0f, Screen.height/6.9f), first);
			GUI.DrawTexture(new Rect(Screen.width/2.7f, Screen.height/5.5f, Screen.width/3.0f, Screen.height/6.9f), second);
			GUI.DrawTexture(new Rect(Screen.width/1.42f, Screen.height/5.5f, Screen.width/3.0f, Screen.height/6.9f), third);
			GUI.DrawTexture(new Rect(Screen.width/79.5f, Screen.height/1.57f, Screen.width/6.0f, Screen.height/12.9f), kills);
			GUI.DrawTexture(new Rect(Screen.width/2.79f, Screen.height/1.57f, Screen.width/6.0f, Screen.height/12.9f), kills);
			GUI.DrawTexture(new Rect(Screen.width/1.428f, Screen.height/1.57f, Screen.width/6.0f, Screen.height/12.9f), kills);
			GUI.DrawTexture(new Rect(Screen.width/58.0f, Screen.height/2.6f, Screen.width/3.725f, Screen.height/4.75f), sortedPics[0]);
			GUI.DrawTexture(new Rect(Screen.width/2.74f, Screen.height/2.6f, Screen.width/3.725f, Screen.height/4.75f), sortedPics[1]);
			GUI.DrawTexture(new Rect(Screen.width/1.413f, Screen.height/2.61f, Screen.width/3.725f, Screen.height/4.75f), sortedPics[2]);
			// The "you" marker uses the same x and y as the matching podium portrait but a shorter
			// height (height/11.75 against /4.75), so it covers the portrait's top part. Places
			// 4–7 get only a message.
			switch(userPosition){
			case(1):	GUI.DrawTexture(new Rect(Screen.width/58.0f, Screen.height/2.6f, Screen.width/3.725f, Screen.height/11.75f), you);
				GUI.Label(new Rect(Screen.width/11.7f, Screen.height/1.3f, Screen.width/1.2f, Screen.height/6.1f), congratz, textStyle);
				break;
			case(2):	GUI.DrawTexture(new Rect(Screen.width/2.74f, Screen.height/2.6f, Screen.width/3.725f, Screen.height/11.75f), you);
				GUI.Label(new Rect(Screen.width/8.7f, Screen.height/1.3f, Screen.width/1.2f, Screen.height/6.1f), sooClose, textStyle);
				break;
			case(3):	GUI.DrawTexture(new Rect(Screen.width/1.413f, Screen.height/2.6f, Screen.width/3.725f, Screen.height/11.75f), you);
				GUI.Label(new Rect(Screen.width/5.2f, Screen.height/1.3f, Screen.width/1.2f, Screen.height/6.1f), goodJob, textStyle);
				break;
			case(4):	GUI.Label(new Rect(Screen.width/6.5f, Screen.height/1.3f, Screen.width/1.2f, Screen.height/6.1f), missedFourth, textStyle);
				break;
			case(5):	GUI.Label(new Rect(Screen.width/5.3f, Screen.height/1.3f, Screen.width/1.2f, Screen.height/6.1f), missedFifth, textStyle);
				break;
			case(6):	GUI.Label(new Rect(Screen.width/13.7f, Screen.height/1.3f, Screen.width/1.15f, Screen.height/6.1f), missedSixth, textStyle);
				break;
			case(7):	GUI.Label(new Rect(Screen.width/8.7f, Screen.height/1.3f, Screen.width/1.2f, Screen.height/6.1f), lostLast, textStyle);
						break;
			}
			GUI.Label(new Rect(Screen.width/5.5f, Screen.height/1.58f, Screen.width/8.1f, Screen.height/11.1f), top3Kills[0], killStyle);
			GUI.Label(new Rect(Screen.width/1.89f, Screen.height/1.58f, Screen.width/8.1f, Screen.height/11.1f), top3Kills[1], killStyle);
			GUI.Label(new Rect(Screen.width/1.147f, Screen.height/1.58f, Screen.width/8.1f, Screen.height/11.1f), top3Kills[2], killStyle);
			// Before the scene loads, the static flags are cleared and restSeconds is raised above
			// zero, because Update sets isRanked whenever restSeconds is zero or less.
			if(GUI.Button(new Rect(0, windowRect.height/1.136f, buttonWidth, buttonHeight), charSelectBtn)){
				isRanked = false;
				isSorted = false;
				GameTimer.restSeconds = 10;
				Application.LoadLevel(1);
			}
			if(GUI.Button(new Rect(windowRect.width/1.9f, windowRect.height/1.136f, buttonWidth, buttonHeight), menuBtn)){
				isRanked = false;
				isSorted = false;
				GameTimer.restSeconds = 10;
				print("restSec " + GameTimer.restSeconds);
				Application.LoadLevel(0);
			}
		}
	}
}
