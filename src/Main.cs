/*
 * Runs the three-page main menu. number holds the id of the 3D button under the mouse, written by
 * MenuText. Update highlights that button red and acts on a Fire1 click. The static curMenuState
 * lets CubeScript know when the instructions page is showing. Changing page sets isMovingCam, and
 * the camera then eases toward that page's yaw: 0 for the main menu, -120 for instructions and 120
 * for credits.
 */
using UnityEngine;

public class Main : MonoBehaviour {
	
	public enum menuState{
		mainM = 1,
		instructions = 2,
		credits = 3
	};
	/// <summary>
	/// Static so CubeScript can read the current page without a reference to this component.
	/// </summary>
	public static menuState curMenuState = menuState.mainM;
	public Texture2D LOGO;
	public Texture2D INS_TITLE;
	public Texture2D CRED_TITLE;
	public GUISkin mySkin;
	
	/// <summary>
	/// 0 means no button is hovered; what 1 to 4 mean depends on the page, as the cases in Update
	/// show.
	/// </summary>
	public int number = 0;
	
	GameObject playGame;
	GameObject instructions;
	GameObject credits;
	GameObject quit;
	
	GameObject backBtn;
	GameObject backCredBtn;
	
	
	GameObject insRight;
	GameObject insLeft;
	

	bool isMovingCam = false;
	
	void Start () {
		Application.targetFrameRate = 60;
		Screen.showCursor = true;
		// A timeScale of 1 keeps Time.deltaTime non-zero, which the Slerp steps here and in
		// CubeScript depend on.
		Time.timeScale = 1;
		// Buttons are found once by absolute hierarchy path; GameObject.Find returns null for a
		// path that doesn't exist, and Update would then fail on the first color change.
		playGame = GameObject.Find("/Buttons/Play Game");
		instructions = GameObject.Find("/Buttons/Instructions");
		credits = GameObject.Find("/Buttons/Credits");
		quit = GameObject.Find("/Buttons/Quit");
		
		backBtn = GameObject.Find("/Buttons/Back");
		backCredBtn = GameObject.Find("/Buttons/BackBtn");
		
		insRight = GameObject.Find("/Buttons/ArrowRight");
		insLeft = GameObject.Find("/Buttons/ArrowLeft");
	}
	
	void Update () {
		switch(curMenuState){
		case menuState.mainM:
			switch(number)
			{
			// Main page ids: 1 play, 2 instructions, 3 credits, 4 quit. The hovered one turns red
			// and the rest white.
			case 0:
				playGame.renderer.material.color = Color.white;
				instructions.renderer.material.color = Color.white;
				credits.renderer.material.color = Color.white;
				quit.renderer.material.color = Color.white;
				break;
			case 1:
				playGame.renderer.material.color = Color.red;
				instructions.renderer.material.color = Color.white;
				credits.renderer.material.color = Color.white;
				quit.renderer.material.color = Color.white;
				break;
			case 2:
				playGame.renderer.material.color = Color.white;
				instructions.renderer.material.color = Color.red;
				credits.renderer.material.color = Color.white;
				quit.renderer.material.color = Color.white;
				break;
				
			case 3:
				playGame.renderer.material.color = Color.white;
				instructions.renderer.material.color = Color.white;
				credits.renderer.material.color = Color.red;
				quit.renderer.material.color = Color.white;
				break;
				
				case 4:
				playGame.renderer.material.color = Color.white;
				instructions.renderer.material.color = Color.white;
				credits.renderer.material.color = Color.white;
				quit.renderer.material.color = Color.red;
				break;
			}
				// A click acts only on a hovered id. 1 loads the CharSelect scene, 2 and 3 switch
				// page and start the camera turn, and 4 quits.
				if(Input.GetButtonDown("Fire1")){
				if(number != 0){
					switch(number){
						case 1:
							Application.LoadLevel("CharSelect");
							break;
						case 2:
							ToInstructions();
							isMovingCam = true;
							break;
						case 3:
							ToCredits();
							isMovingCam = true;
							break;
						case 4:
							Application.Quit();
							break;
					}
				}
			}
				break;
		case menuState.instructions:
				// Instructions page ids: 1 back, 2 right arrow, 3 left arrow. The arrows rest
				// black.
				switch(number){
				case 0:
					backBtn.renderer.material.color = Color.white;
					insRight.renderer.material.color = Color.black;
					insLeft.renderer.material.color = Color.black;
					break;
				case 1:
					backBtn.renderer.material.color = Color.red;
					insRight.renderer.material.color = Color.black;
					insLeft.renderer.material.color = Color.black;
					break;
				case 2:
					backBtn.renderer.material.color = Color.white;
					insRight.renderer.material.color = Color.red;
					insLeft.renderer.material.color = Color.black;
					break;
				case 3:
					backBtn.renderer.material.color = Color.white;
					insRight.renderer.material.color = Color.black;
					insLeft.renderer.material.color = Color.red;
					break;
				}
				
				if(Input.GetButtonDown("Fire1")){
					if(number != 0){
						switch(number){
					case 1:
						ToMenu();
						isMovingCam = true;
						break;
					case 2:
						// Arrow clicks set CubeScript's static flags; CubeScript reads the same
						// click through its own num to choose the face.
						CubeScript.isCubeRightMove = true;
						break;
					case 3:
						CubeScript.isCubeLeftMove = true;
						break;
						}
					}
				}
				break;
		case menuState.credits:
				// The credits page has only the back button, id 1.
				switch(number){
				case 0:
					backCredBtn.renderer.material.color = Color.white;
					break;
				case 1:
					backCredBtn.renderer.material.color = Color.red;
					break;
				}
				if(Input.GetButtonDown("Fire1")){
					if(number != 0){
						switch(number){
					case 1:
						ToMenu();
						isMovingCam = true;
						break;
						}
					}
				}
				break;
		}
		
		// isMovingCam stays true after the first page change, so this runs every frame from then
		// on. With t = deltaTime * 1.5, about 2.5% of the remaining angle closes per frame at 60
		// fps.
		if(isMovingCam){
			switch(curMenuState){
			case menuState.mainM:
				transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0, 0, 0), Time.deltaTime*1.5f);
				break;
			case menuState.instructions:
				transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0, -120, 0), Time.deltaTime*1.5f);
				break;
			case menuState.credits:
				transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0, 120, 0), Time.deltaTime*1.5f);
				break;
			}
		}	
	}	

	public void OnGUI () {
		switch(curMenuState){
		case menuState.mainM:
			if (LOGO != null) {
				GUI.DrawTexture(new Rect(Screen.width/10, 40, Screen.width/1.2f, Screen.height/4.25f), LOGO); 
			}
			GUI.skin = mySkin;
			break;
		case menuState.instructions:
			if (INS_TITLE != null) {
				// Centers the title: x = width/3 with a width of width/3 leaves a third of the
				// screen on each side.
				GUI.DrawTexture(new Rect(Screen.width/3, Screen.height/20, Screen.width/3f, Screen.height/6.25f), INS_TITLE); 
			}
			GUI.skin = mySkin;
			break;
		case menuState.credits:
			if (CRED_TITLE != null) {
				GUI.DrawTexture(new Rect(Screen.width/3, Screen.height/20, Screen.width/3, Screen.height/6.25f), CRED_TITLE); 
			}
			GUI.skin = mySkin;
			break;
		}
	}
	
	void ToInstructions(){
		curMenuState = menuState.instructions;
	}
	
	void ToCredits(){
		curMenuState = menuState.credits;
	}
	
	void ToMenu(){
		curMenuState = menuState.mainM;
	}
}
