using UnityEngine;

/// <summary>
/// Car picker; kept across the scene load so the next scene can read CarSelect. It draws only in
/// its own scene, and a new picker replaces the one kept from before.
/// </summary>
public class Menu1Script : MonoBehaviour {

	/// <summary>
	/// Toolbar labels; their count sets how many cars can be picked, and CarSelect is the chosen
	/// index.
	/// </summary>
	public string[] toolbarStrings = {"0", "1", "2"};
	public string[] toolbarStrings2 = {"0", "1"};
	public int CarSelect = 0;													// carSelect establishing toolbarStrings
	static Menu1Script kept;

	void Start () {				
		if (kept) Destroy (kept.gameObject);
		kept = this;
		DontDestroyOnLoad (transform.gameObject);
		Screen.showCursor = true;
	}
	
	void OnGUI () {																	// Creates toolbars
					
		int widths = (Screen.width/2);													// Menu of choices for Select Bars
		int heights = (Screen.height/2);
		int xPos = Screen.width/2 - widths/2;
		// yPos is the screen centre minus a full half-height, so it is 0 and the box starts at the
		// top.
		int yPos = Screen.height/2 - heights;
		GUI.contentColor = Color.yellow;
		 GUIStyle myStyle = new GUIStyle();
        myStyle.fontSize = 20;
		myStyle.normal.textColor = Color.yellow;
		 GUIStyle myStyle2 = new GUIStyle();
        myStyle2.fontSize = 18;
		myStyle2.normal.textColor = Color.yellow;
		
		GUI.Box (new Rect (xPos+30, yPos, widths,heights), "\"SSMB Demo\"\n",myStyle);
		GUI.Label (new Rect (xPos, yPos+50, 130, 30),"Select Car:",myStyle2);
		CarSelect = GUI.Toolbar (new Rect (xPos, yPos+75, 250, 30), CarSelect, toolbarStrings);
		if (GUI.Button (new Rect (xPos, yPos+425, widths,50),"Play")){					// custom GUI button within the GUI box.
			// Loads scene index 1 from the build settings.
			enabled = false;
			Application.LoadLevel(1);
		}
		GUI.Label (new Rect (xPos, yPos+500, 200, 20), "Created by Jamie Rivers");
	}
	
	void Update () {
	
	}
}
