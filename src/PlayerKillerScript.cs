using UnityEngine;

public class PlayerKillerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		//Updating Text objects
		guiText.text = GameObject.FindWithTag("MainCamera").GetComponent<MoveScript>().kills.ToString();
		
	}
}
