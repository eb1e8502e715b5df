using UnityEngine;

public class TimerBG : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	guiTexture.pixelInset = new Rect(0, 0, Screen.width/14, 100);
	}
	
	// Update is called once per frame
	void Update () {
		
		//Scale up image size and duplicate x and y axis positions based on resolution
		guiTexture.pixelInset = new Rect(0, 0, Screen.width/14, Screen.height/15);
}
}
