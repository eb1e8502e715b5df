/*
 * Spins its object one degree around its local up axis every frame, so the spin rate follows the
 * frame rate.
 */
using UnityEngine;

public class CarRotateScript : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (Vector3.up);

	}
}
