/*
 * Runs a car selection screen. OnGUI draws a titled three-by-three grid of car buttons plus back
 * and random buttons. A click stores the chosen number in carSelect and loads the Skirmish scene.
 * Update checks the mouse against rectangles that mirror the same grid in bottom-up screen
 * coordinates, and the last cell hovered sets guiCarId and moves this object's transform. OnGUI
 * reads guiCarId to draw the matching name, weight class and weapon images, while Start derives
 * the button positions from the screen size and keeps the object alive across scene loads.
 */
using UnityEngine;
public class GuiScript : MonoBehaviour 
{
		
	// globals
	private int buttonSize = Screen.height/6;
	private float buttonPosX;
	private float buttonPosY;
	private float rectPosX;
	private float rectPosY;
	
	/// <summary>
	/// Last hovered cell: 0 before any hover, 1 to 9 for the cars in row order, 10 for random and
	/// 11 for back; nothing resets it, so the preview stays after the mouse leaves.
	/// </summary>
	private int guiCarId;
	
	private Rect bannaRect;
	private Rect blueRect;
	private Rect tomRect;
	
	private Rect spectreRect;
	private Rect crocRect;
	private Rect kuruRect;
	
	private Rect kovecRect;
	private Rect unionRect;
	private Rect bobRect;
	
	private Rect randRect;
	private Rect backRect;
	
	public GUIStyle myStyle;
	
	// Gui Image holders
	public Texture2D light1;
	public Texture2D light2;
	public Texture2D light3;
	
	public Texture2D medium1;
	public Texture2D medium2;
	public Texture2D medium3;
	
	public Texture2D heavy1;
	public Texture2D heavy2;
	public Texture2D heavy3;
	
	public Texture2D charSelectTitle;
	public Texture2D randomBtn;
	public Texture2D backBtn;
	
	public Texture2D banna;
	public Texture2D bison;
	public Texture2D tom;
	public Texture2D kovec;
	public Texture2D croc;
	public Texture2D hamzilla;
	public Texture2D spectre;
	public Texture2D union;
	public Texture2D bob;
	
	public Texture2D randomTitle;
	public Texture2D heavyLabel;
	public Texture2D mediumLabel;
	public Texture2D lightLabel;
	
	public Texture2D homing;
	public Texture2D ram;
	public Texture2D spread;
	
	public Texture2D exit;
	
	public int carSelect;
	
	private float buttonSeed;
	/// <summary>
	/// Car number the random button picks, rerolled every frame in Update.
	/// </summary>
	private int randCar;
	
	// Use this for initialization
	void Start () 
	{
		Time.timeScale = 1;	
		Screen.showCursor = true;
		
		// Starts at the same position Update uses when the back cell is hovered.
		transform.position = new Vector3(-155.5f, 209, 0);
		
		print(buttonSize);
		buttonPosX = Screen.width/14;
		
		// GUI coordinates grow downward from the top, so the first button row starts about 29
		// percent of the way down the screen.
		buttonPosY = Screen.height/3.5f;
		
		rectPosX = buttonPosX;
		// Input.mousePosition has y growing upward from the bottom, so this is the bottom edge of
		// the top button row measured from below: on a 600 pixel screen the top row spans GUI y
		// 171.4 to 271.4, which is 328.6 to 428.6 from the bottom, and 600/1.827 is about 328.4.
		rectPosY = Screen.height/1.827f;
		
		// Keeps the object, and so carSelect, alive after LoadLevel switches to Skirmish; the back
		// button destroys it before returning to the menu so it is not carried along.
		DontDestroyOnLoad(transform.gameObject);
		
		// Clears ranking flags left by a previous match and sets the timer's rest seconds to 10.
		if(Rankings.isRanked)
		{
			Rankings.isRanked = false;
			print("ldl");
			GameTimer.restSeconds = 10;
		}
		if(Rankings.isSorted)
			Rankings.isSorted = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Each rectangle is rebuilt every frame; moving down one GUI row means subtracting
		// buttonSize here, and each hit moves the transform by column to x -5.5, 144.5 or 294.5
		// and by row to y 9, 109, 209 or 309.
		bannaRect = new Rect(rectPosX, rectPosY, buttonSize, buttonSize);
		if(bannaRect.Contains(Input.mousePosition))
		{
			transform.position = new Vector3(-5.5f, 9, 0);
			
			guiCarId = 1;
		}
		
		blueRect = new Rect(rectPosX + buttonSize, rectPosY, buttonSize, buttonSize);
		if(blueRect.Contains(Input.mousePosition))
		{
			transform.position = new Vector3(144.5f, 9, 0);
			
			guiCarId = 2;
		}
		
		tomRect = new Rect(rectPosX + buttonSize * 2, rectPosY, buttonSize, buttonSize);
		if(tomRect.Contains(Input.mousePosition))
		{
			transform.position = new Vector3(294.5f, 9, 0);
			
			guiCarId = 3;
		}
		
		spectreRect = new Rect(rectPosX, rectPosY - buttonSize, buttonSize, buttonSize);
		if(spectreRect.Contains(Input.mousePosition))
		{
			transform.position = new Vector3(-5.5f, 109, 0);
			
			guiCarId = 4;
		}
		
		crocRect = new Rect(rectPosX + buttonSize, rectPosY - buttonSize, buttonSize, buttonSize);
		if(crocRect.Contains(Input.mousePosition))
		{
			transform.position = new Vector3(144.5f, 109, 0);
			
			guiCarId = 5;
		}
		
		kuruRect =  new Rect(rectPosX + buttonSize * 2, rectPosY - buttonSize, buttonSize, buttonSize);
		if(kuruRect.Contains(Input.mousePosition))
		{
			transform.position = new Vector3(294.5f, 109, 0);
			
			guiCarId = 6;
		}
		
		kovecRect = new Rect(rectPosX, rectPosY - buttonSize*2, buttonSize, buttonSize);
		if(kovecRect.Contains(Input.mousePosition))
		{
			transform.position = new Vector3(-5.5f, 209, 0);
			
			guiCarId = 7;
		}
		
		unionRect =  new Rect(rectPosX + buttonSize, rectPosY - buttonSize*2, buttonSize, buttonSize);
		if(unionRect.Contains(Input.mousePosition))
		{
			transform.position = new Vector3(144.5f, 209, 0);
			
			guiCarId = 8;
		}
		
		bobRect =  new Rect(rectPosX + buttonSize * 2, rectPosY - buttonSize*2, buttonSize, buttonSize);
		if(bobRect.Contains(Input.mousePosition))
		{
			transform.position = new Vector3(294.5f, 209, 0);
			
			guiCarId = 9;
		}
		// Random sits in the right column and back in the left column of the fourth row, matching
		// the GUI buttons drawn in OnGUI.
		randRect =  new Rect(rectPosX + buttonSize * 2, rectPosY - buttonSize*3, buttonSize, buttonSize);
		if(randRect.Contains(Input.mousePosition))
		{
			transform.position = new Vector3(294.5f, 309, 0);
			
			guiCarId = 10;
		}
		backRect =  new Rect(rectPosX, rectPosY - buttonSize*3, buttonSize, buttonSize);	
		if(backRect.Contains(Input.mousePosition))
		{
			transform.position = new Vector3(-155.5f, 209, 0);
			
			guiCarId = 11;
		}
		
		
		// Seeding with the whole number of elapsed seconds means every frame within the same
		// second produces the same randCar.
		Random.seed = (int)Time.time;
		buttonSeed = Random.seed;
		// The integer overload excludes the upper bound, so randCar is 1 to 9, one of the nine
		// cars.
		randCar = Random.Range(1, 10);
	}
	
	void OnGUI() 
	{
		
		if(charSelectTitle != null)
		{
			GUI.DrawTexture(new Rect(Screen.width/5.9f,Screen.height/20,Screen.width/1.5f,Screen.height/6.25f), charSelectTitle);
		}
		
		// GUI.Button returns true on the frame it is clicked; the grid holds light cars on the
		// first row, medium on the second and heavy on the third, numbered left to right from 1.
		if(GUI.Button(new Rect(buttonPosX, buttonPosY, buttonSize, buttonSize), light1)) 
		{
			carSelect = 1;
			
			Application.LoadLevel("Skirmish");
			
		}
		if (GUI.Button(new Rect(buttonPosX + buttonSize, buttonPosY, buttonSize, buttonSize), light2)) 
		{
			carSelect = 2;
			
			Application.LoadLevel("Skirmish");
		}
		if(GUI.Button(new Rect(buttonPosX + buttonSize * 2, buttonPosY, buttonSize, buttonSize), light3)) 
		{
			carSelect = 3;
			
			Application.LoadLevel("Skirmish");
		}
		if(GUI.Button(new Rect(buttonPosX, buttonPosY + buttonSize, buttonSize, buttonSize), medium1)) 
		{
			carSelect = 4;
			
			Application.LoadLevel("Skirmish");
		}
		if (GUI.Button(new Rect(buttonPosX + buttonSize, buttonPosY + buttonSize, buttonSize, buttonSize), medium2)) 
		{
			carSelect = 5;
			
			Application.LoadLevel("Skirmish");
		}
		if(GUI.Button(new Rect(buttonPosX + buttonSize * 2, buttonPosY + buttonSize, buttonSize, buttonSize), medium3)) 
		{
			carSelect = 6;
				
			Application.LoadLevel("Skirmish");
		}
		if(GUI.Button(new Rect(buttonPosX, buttonPosY + buttonSize * 2, buttonSize, buttonSize), heavy1)) 
		{
			carSelect = 7;
				
			Application.LoadLevel("Skirmish");
		}
		if (GUI.Button(new Rect(buttonPosX + buttonSize, buttonPosY + buttonSize * 2, buttonSize, buttonSize), heavy2)) 
		{
			carSelect = 8;
				
			Application.LoadLevel("Skirmish");
		}
		if(GUI.Button(new Rect(buttonPosX + buttonSize * 2, buttonPosY + buttonSize * 2, buttonSize, buttonSize), heavy3)) 
		{
			carSelect = 9;
				
			Application.LoadLevel("Skirmish");
		}
		if(GUI.Button(new Rect(buttonPosX, buttonPosY + buttonSize * 3, buttonSize, buttonSize), backBtn)) 
		{
			Destroy(transform.gameObject);
			Application.LoadLevel("MainMenu");
		}
		// Uses whichever randCar the latest Update produced.
		if(GUI.Button(new Rect(buttonPosX + buttonSize * 2, buttonPosY + buttonSize * 3, buttonSize, buttonSize), randomBtn)) 
		{
			carSelect = randCar;
			
			Application.LoadLevel("Skirmish");
		}

		// Preview image drawn to the right of the grid; case 0 draws nothing, and the back preview
		// uses a taller rectangle than the others.
		switch(guiCarId)
		{
			case 0:
				break;
			case 1:
					GUI.DrawTexture(new Rect(Screen.width/1.9f, Screen.height/4, Screen.width/2.8f, Screen.height/8.75f), banna);
				break;
			case 2:
					GUI.DrawTexture(new Rect(Screen.width/1.9f, Screen.height/4, Screen.width/2.8f, Screen.height/8.75f), bison);
				break;
			case 3:
					GUI.DrawTexture(new Rect(Screen.width/1.9f, Screen.height/4, Screen.width/2.8f, Screen.height/8.75f), tom);
				break;
			case 4:
					GUI.DrawTexture(new Rect(Screen.width/1.9f, Screen.height/4, Screen.width/2.8f, Screen.height/8.75f), spectre);
				break;
			case 5:
					GUI.DrawTexture(new Rect(Screen.width/1.9f, Screen.height/4, Screen.width/2.8f, Screen.height/8.75f), croc);
				break;
			case 6:
					GUI.DrawTexture(new Rect(Screen.width/1.9f, Screen.height/4, Screen.width/2.8f, Screen.height/8.75f), hamzilla);
				break;
			case 7:
					GUI.DrawTexture(new Rect(Screen.width/1.9f, Screen.height/4, Screen.width/2.8f, Screen.height/8.75f), kovec);
				break;
			case 8:
					GUI.DrawTexture(new Rect(Screen.width/1.9f, Screen.height/4, Screen.width/2.8f, Screen.height/8.75f), union);
				break;
			case 9:
					GUI.DrawTexture(new Rect(Screen.width/1.9f, Screen.height/4, Screen.width/2.8f, Screen.height/8.75f), bob);
				break;
			case 10:
					GUI.DrawTexture(new Rect(Screen.width/1.9f, Screen.height/4, Screen.width/2.8f, Screen.height/8.75f), randomTitle);
				break;
			case 11:
				GUI.DrawTexture(new Rect(Screen.width/1.9f, Screen.height/4, Screen.width/2.8f, Screen.height/1.4f), exit);
				break;
		}
		
		
		// Weight class label follows the grid row, so the random and back cells get none.
		if(guiCarId == 1 || guiCarId == 2 || guiCarId == 3)
			GUI.DrawTexture(new Rect(Screen.width/1.75f, Screen.height/1.4f, Screen.width/4.5f, Screen.height/9.5f), lightLabel);
			
		if(guiCarId == 4 || guiCarId == 5 || guiCarId == 6)
			GUI.DrawTexture(new Rect(Screen.width/1.75f, Screen.height/1.4f, Screen.width/4.5f, Screen.height/9.5f), mediumLabel);
		
		if(guiCarId == 7 || guiCarId == 8 || guiCarId == 9)
			GUI.DrawTexture(new Rect(Screen.width/1.75f, Screen.height/1.4f, Screen.width/4.5f, Screen.height/9.5f), heavyLabel);

		// Weapon image: each row has one ram, one homing and one spread car, placed in a different
		// column on each row.
		if(guiCarId == 1 || guiCarId == 5 || guiCarId == 8)
			GUI.DrawTexture(new Rect(Screen.width/2f, Screen.height/1.2f, Screen.width/2.5f, Screen.height/8.5f), ram);
		
		if(guiCarId == 2 || guiCarId == 6 || guiCarId == 7)
			GUI.DrawTexture(new Rect(Screen.width/2f, Screen.height/1.2f, Screen.width/2.5f, Screen.height/8.5f), homing);
	
		if(guiCarId == 3 || guiCarId == 4 || guiCarId == 9)
			GUI.DrawTexture(new Rect(Screen.width/2f, Screen.height/1.2f, Screen.width/2.5f, Screen.height/9.5f), spread);
	}
}
