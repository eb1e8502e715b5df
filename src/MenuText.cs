/*
 * Reports mouse hover on a 3D menu button: its id goes into Main.number and CubeScript.num while
 * hovered, and 0 on exit, so both scripts know what a click targets.
 */
using UnityEngine;

public class MenuText : MonoBehaviour {
	
	public int id = 0;
	
	void OnMouseOver(){
		GameObject CameraParent = GameObject.Find("/Main Camera");
		Main script = CameraParent.GetComponent<Main>();
		script.number = id;
		GameObject Cube = GameObject.Find ("/InstructionCube");
		CubeScript scriptb = Cube.GetComponent<CubeScript>();
		scriptb.num = id;
	}
	void OnMouseExit(){
		GameObject CameraParent = GameObject.Find("/Main Camera");
		Main script = CameraParent.GetComponent<Main>();
		script.number = 0;
		GameObject Cube = GameObject.Find ("/InstructionCube");
		CubeScript scriptb = Cube.GetComponent<CubeScript>();
		scriptb.num = 0;
	}
}
