/*
 * Draws the in-game HUD: a row of six portraits across the top with kill counts under them, plus
 * title images, a special-ability indicator and the player's kill count at the bottom. Start reads
 * each slot's portrait choice from the SkirmishLoad component on "Skirmish2". Update caches the
 * enemy list once, then each frame rebuilds three-digit kill strings and font sizes. OnGUI only
 * draws from that state and records the drawn portraits in the static picArray.
 */
using UnityEngine;

public class MainGameGUI : MonoBehaviour {

	//This script handles the ingame GUI, most of it is based off textures or inefficient ways of displaying different images
	//but its mostly textures
		
	float picSize = (Screen.width)/11f;	
	
	/// <summary>
	/// These are assigned in the Inspector. Every draw in OnGUI checks its texture for null, so an
	/// unassigned one is simply not drawn.
	/// </summary>
	public Texture2D camBorder;
	public Texture2D bananaPic;
	public Texture2D bisonPic;
	public Texture2D tomPic;
	public Texture2D spectrePic;
	public Texture2D crocPic;
	public Texture2D kuruPic;
	public Texture2D kovecPic;
	public Texture2D jackPic;
	public Texture2D bobPic;
	public Texture2D timerPic;
	public Texture2D UserGuiBox;
	public Texture2D specialOn;
	public Texture2D specialOff;
	public Texture2D healthTitle;
	public Texture2D killsTitle;
	public Texture2D specialTitle;
	public Texture2D rocketsTitle;
	
	/// <summary>
	/// Per-slot portrait choice, 1 to 3, copied from SkirmishLoad in Start; any other value draws
	/// no portrait for that slot.
	/// </summary>
	int Pic1;
	int Pic2;
	int Pic3;
	int Pic4;
	int Pic5;
	int Pic6;
	string playerKills;
	

	/// <summary>
	/// Static, so it is shared by every instance. OnGUI writes the chosen index for a slot only
	/// when that portrait is drawn, so a slot with no valid choice or a null texture keeps its old
	/// value, 0 at first.
	/// </summary>
	static public int[] picArray = new int[6];
		
	
	public GUIStyle myStyle;
	public GUIStyle timerStyle;
	
	/// <summary>
	/// One kill string per top slot. Update overwrites entries only up to eArray.Length, so later
	/// slots keep their initial text and the first is empty until filled.
	/// </summary>
	string[] eKill = new string[]{string.Empty, "0", "0", "0", "0", "0"};
	
	/// <summary>
	/// Enemies from SkirmishLoad; eArray[i] supplies the count shown in eKill[i].
	/// </summary>
	GameObject[] eArray;
	
	/// <summary>
	/// Guards the one-time copy of the enemy array in the first Update.
	/// </summary>
	bool once = false;
	
	// Use this for initialization
	void Start () {
		
		GameObject HudBG = GameObject.Find("HudBG");
		// The HUD background spans the full screen width and one seventh of the height. It is set
		// only here, so a later resize is not followed.
		HudBG.guiTexture.pixelInset = new Rect(0, 0, Screen.width, (Screen.height)/7);
		
		
		// Needs a scene object named "Skirmish2" that carries SkirmishLoad, or this lookup fails.
		Pic1 = GameObject.Find("Skirmish2").GetComponent<SkirmishLoad>().pic1;
		Pic2 = GameObject.Find("Skirmish2").GetComponent<SkirmishLoad>().pic2;
		Pic3 = GameObject.Find("Skirmish2").GetComponent<SkirmishLoad>().pic3;
		Pic4 = GameObject.Find("Skirmish2").GetComponent<SkirmishLoad>().pic4;
		Pic5 = GameObject.Find("Skirmish2").GetComponent<SkirmishLoad>().pic5;
		Pic6 = GameObject.Find("Skirmish2").GetComponent<SkirmishLoad>().pic6;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		Screen.showCursor = true;
		// Recomputed every frame so portrait and font sizes follow a window resize.
		picSize = (Screen.width)/11f;
		
		// Scaled from picSize, one eleventh of the width: at 1100 px wide this is 100/2.5 = 40 pt,
		// top padding 14 and left padding 15.
		myStyle.fontSize = (int)(picSize/2.5f);
		myStyle.padding.top = (int)(picSize/7f);
		myStyle.padding.left = (int)(picSize/6.5f);
		timerStyle.fontSize = (int)(picSize/2.5f);
		
		if(once == false)
		{
			once = true;
			// Only the array reference is kept, so if SkirmishLoad later assigns a new array to
			// that field, this script still reads the old one.
			eArray = GameObject.Find("Skirmish2").GetComponent<SkirmishLoad>().EnemyArray;
			
		}
		
		// Padded to three digits: 7 becomes "007", 42 becomes "042", and 100 or more is left
		// unchanged.
		playerKills = gameObject.GetComponent<MoveScript>().kills.ToString();
		
		if(int.Parse(playerKills) < 100 && int.Parse(playerKills) >= 10)
		{
			playerKills = "0"+playerKills;
			
		}else if(int.Parse(playerKills) < 10)
		{
			
			playerKills = "00"+playerKills;
		}
		
		//Get kills of every enemy and setup the string so its in three digit form
		for(int i = 0; i < eArray.Length; i++)
		{
			
			// Each enemy's kill count gets the same three-digit padding as the player's.
			eKill[i] = eArray[i].GetComponent<EnemyScript>().kills.ToString();
			
			if(int.Parse(eKill[i]) < 100 && int.Parse(eKill[i]) >= 10)
			{
				eKill[i] = "0"+eKill[i];
			
			}
			else if(int.Parse(eKill[i]) < 10)
			{
			
				eKill[i] = "00"+eKill[i];
			}
		}
		
		//screen resolution adjustments
		if(Screen.width > 1700 && Screen.height > 700)
		{
			// These fixed sizes run after the scaled ones, so they replace them for this
			// resolution range. The loop body does not use i, so every pass sets the same values.
			for(int i = 0; i < eArray.Length; i++)
			{
				myStyle.padding.left = 23;
				myStyle.fontSize = 70;
				myStyle.padding.top = 7;
			}
		}else if(Screen.width == 1436 && Screen.height == 894)
		{
			// Exact-size matches: only these window sizes get fixed values, and any other size
			// keeps the scaled ones.
			for(int i = 0; i < eArray.Length; i++)
			{
				myStyle.padding.left = 23;
				myStyle.padding.top = 12;
				myStyle.fontSize = 50;
			}
		}else if(Screen.width == 600 && Screen.height == 460)
		{
			for(int i = 0; i < eArray.Length; i++)
			{
				myStyle.padding.left = 5;
				myStyle.padding.top = 7;
				myStyle.fontSize = 25;
			}
		}
		
	}
	
	void LateUpdate()
	{
		
	}
	
	//This is for icon display at the top of the screen
	void OnGUI()
	{
		if(camBorder != null)
		{
			GUI.DrawTexture(new Rect((Screen.width/1.34f),Screen.height/1.68f,Screen.width/6.7f,Screen.height/3.9f), camBorder);	
		}
		if(timerPic != null)
		{
			GUI.DrawTexture(new Rect(Screen.width/2.3f,Screen.height/155.1f,Screen.width/7.9f,Screen.height/10f), timerPic);
		}
		// Each switch turns a slot's choice into a portrait and records it in picArray. Slots 1
		// and 5 choose among tom, bison and banana, slots 2 and 6 among kuru, spectre and croc,
		// and slots 3 and 4 among jack, kovec and bob. At 1100 px wide, slot 1 sits at x ≈ 34.9
		// and each portrait is picSize = 100 px square.
		switch(Pic1)
		{
		case 1:
			
			if(tomPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/31.5f, Screen.height/50.354f, picSize, picSize), tomPic);
				picArray[0] = 1;
			}
			break;
		case 2:
			if(bisonPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/31.5f, Screen.height/50.354f, picSize, picSize), bisonPic);
				picArray[0] = 2;
			}
			break;
		case 3:
			if(bananaPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/31.5f, Screen.height/50.354f, picSize, picSize), bananaPic);
				picArray[0] = 3;
			}
			break;
		}
		switch(Pic2)
		{
		case 1:
			if(kuruPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/6.2f, Screen.height/50.354f, picSize, picSize), kuruPic);
				picArray[1] = 1;
			}
			break;
		case 2:
			if(spectrePic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/6.2f, Screen.height/50.354f, picSize, picSize), spectrePic);
				picArray[1] = 2;
			}
			break;
		case 3:
			if(crocPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/6.2f, Screen.height/50.354f, picSize, picSize), crocPic);
				picArray[1] = 3;
			}
			break;
		}
		switch(Pic3)
		{
		case 1:
			if(jackPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/3.44f, Screen.height/50.354f, picSize, picSize), jackPic);
				picArray[2] = 1;
			}
			break;
		case 2:
			if(kovecPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/3.44f, Screen.height/50.354f, picSize, picSize), kovecPic);
				picArray[2] = 2;
			}
			break;
		case 3:
			if(bobPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/3.44f, Screen.height/50.354f, picSize, picSize), bobPic);
				picArray[2] = 3;
			}
			break;
		}
			
		switch(Pic4)
		{
		case 1:
			if(jackPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/1.66f, Screen.height/50.354f, picSize, picSize), jackPic);
				picArray[3] = 1;
			}
			break;
		case 2:
			if(kovecPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/1.66f, Screen.height/50.354f, picSize, picSize), kovecPic);
				picArray[3] = 2;
			}
			break;
		case 3:
			if(bobPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/1.66f, Screen.height/50.354f, picSize, picSize), bobPic);
				picArray[3] = 3;
			}	
			break;
		}
		
		switch(Pic5)
		{
		case 1:
			if(tomPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/1.365f, Screen.height/50.354f, picSize, picSize), tomPic);
				picArray[4] = 1;
			}
			break;
		case 2:
			if(bisonPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/1.365f, Screen.height/50.354f, picSize, picSize), bisonPic);
				picArray[4] = 2;
			}
			break;
		case 3:
			if(bananaPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/1.365f, Screen.height/50.354f, picSize, picSize), bananaPic);
				picArray[4] = 3;
			}
			break;
		}
		
		switch(Pic6)
		{
		case 1:
			if(kuruPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/1.155f, Screen.height/50.354f, picSize, picSize), kuruPic);
				picArray[5] = 1;
			}
			break;
		case 2:
			if(spectrePic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/1.155f, Screen.height/50.354f, picSize, picSize), spectrePic);
				picArray[5] = 2;
			}
			break;
		case 3:
			if(crocPic != null)
			{
				GUI.DrawTexture(new Rect(Screen.width/1.155f, Screen.height/50.354f, picSize, picSize), crocPic);
				picArray[5] = 3;
			}
			break;
		}
				
		if(healthTitle != null)
		{
			GUI.DrawTexture(new Rect(Screen.width/10,Screen.height/1.16f,Screen.width/8.5f,Screen.height/20f), healthTitle);
		}
		
		if(killsTitle != null)
		{
			GUI.DrawTexture(new Rect(Screen.width/2.55f, Screen.height/1.16f, Screen.width/11.5f, Screen.height/20f), killsTitle);
		}
		
		if(specialTitle != null)
		{
			GUI.DrawTexture(new Rect(Screen.width/1.62f, Screen.height/1.16f, Screen.width/8.5f, Screen.height/20f), specialTitle);
		}
		
		if(rocketsTitle != null)
		{
			GUI.DrawTexture(new Rect(Screen.width/1.2f,Screen.height/1.16f,Screen.width/8.5f,Screen.height/20f), rocketsTitle);
		}
		
		// FireScript's static flag picks which of the two images fills the same rectangle.
		if(FireScript.isSpecialActive)
		{
			if(specialOn != null)
			{
			GUI.DrawTexture(new Rect(Screen.width/1.6f,Screen.height/1.085f,Screen.width/10.5f,Screen.height/15f), specialOn);
			}
		}else
		{
			if(specialOff != null)
			{
			GUI.DrawTexture(new Rect(Screen.width/1.6f,Screen.height/1.085f,Screen.width/10.5f,Screen.height/15f), specialOff);
			}
		}
		
		// Kill counts sit at a sixth of the screen height, just below the portrait row. Their x
		// fractions nearly match the portrait ones, so each count lines up under its slot.
		GUI.Label(new Rect(Screen.width/32.9f,Screen.height/6.2f,Screen.width/11.1f,Screen.height/11.1f), eKill[0], myStyle);
		GUI.Label(new Rect(Screen.width/6.2f,Screen.height/6.2f,Screen.width/11.1f,Screen.height/11.1f), eKill[1], myStyle);
		GUI.Label(new Rect(Screen.width/3.45f,Screen.height/6.2f,Screen.width/11.1f,Screen.height/11.1f), eKill[2], myStyle);
		GUI.Label(new Rect(Screen.width/1.66f,Screen.height/6.2f,Screen.width/11.1f,Screen.height/11.1f), eKill[3], myStyle);
		GUI.Label(new Rect(Screen.width/1.362f,Screen.height/6.2f,Screen.width/11.1f,Screen.height/11.1f), eKill[4], myStyle);
		GUI.Label(new Rect(Screen.width/1.155f,Screen.height/6.2f,Screen.width/11.1f,Screen.height/11.1f), eKill[5], myStyle);
		// The player's count shares killsTitle's x of width/2.55 and sits below that title.
		GUI.Label(new Rect(Screen.width/2.55f,Screen.height/1.1f,Screen.width/11.1f,Screen.height/11.1f), playerKills, myStyle);
		
	}

}
