/*
 * Turns the instructions cube between four faces while the main menu shows its instructions page.
 * MenuText writes the hovered button's id into num. A Fire1 click on id 2 or 3 steps the face
 * state forward or back, and Update then eases the rotation toward that face's angle.
 */
using UnityEngine;

public class CubeScript : MonoBehaviour {
	/// <summary>
	/// The declared order intro, controls, classes, scoring is the cycle order used by both click
	/// cases below.
	/// </summary>
	public enum cubeState{
		intro = 1,
		controls,
		classes,
		scoring
	}
	
	
	
	public cubeState curCubeState = cubeState.intro;
	/// <summary>
	/// Main also sets these static flags on arrow clicks. Either flag being true enables the
	/// rotation step, and this class only ever sets them, so once one is set the cube keeps easing
	/// toward the current face.
	/// </summary>
	public static bool isCubeRightMove = false;
	public static bool isCubeLeftMove = false;
	/// <summary>
	/// Id of the hovered menu button, written by MenuText; 0 means nothing is hovered.
	/// </summary>
	public int num = 0;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		if(Main.curMenuState == Main.menuState.instructions){
			if(Input.GetButtonDown("Fire1")){
				// Ids 0 (nothing) and 1 (back button) are ignored; only 2 and 3 match a case
				// below.
				if(num != 0 && num != 1){
				isCubeLeftMove = true;
				isCubeRightMove = true;
					
					switch(num){
						// Id 2 steps forward, for example intro to controls, and wraps from
						// scoring to intro.
						case 2:
							switch(curCubeState)
							{
							case cubeState.intro:
								ToControls();
								break;
							case cubeState.controls:
								ToClasses();
								break;
							case cubeState.classes:
								ToScoring();
								break;
							case cubeState.scoring:
								ToIntro();
								break;
							}
							break;
						// Id 3 steps backward, for example intro to scoring.
						case 3:
							switch(curCubeState)
							{
							case cubeState.intro:
								ToScoring();
								break;
							case cubeState.controls:
								ToIntro();
								break;
							case cubeState.classes:
								ToControls();
								break;
							case cubeState.scoring:
								ToClasses();
								break;
							}
							break;
					}
				}
			}
		}
		
		if(isCubeRightMove || isCubeLeftMove){
			switch(curCubeState)
			{
			case cubeState.intro:
				// With t = Time.deltaTime, each frame closes that fraction of the remaining angle
				// (about 1/60 at 60 fps), so the turn slows near the end. The four target yaws are
				// 90 degrees apart.
				transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(270, 62, 0), Time.deltaTime);
				break;
			case cubeState.controls:
				transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(270, 152, 0), Time.deltaTime);
				break;
			case cubeState.classes:
				transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(270, 242, 0), Time.deltaTime);
				break;
			case cubeState.scoring:
				transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(270, 332, 0), Time.deltaTime);
				break;
			}
			print(curCubeState);
			}
	}
	
	public void ToControls(){
		curCubeState = cubeState.controls;
	}
	
	public void ToClasses(){
		curCubeState = cubeState.classes;
	}
	
	public void ToScoring(){
		curCubeState = cubeState.scoring;
	}
	
	public void ToIntro(){
		curCubeState = cubeState.intro;
	}

}
