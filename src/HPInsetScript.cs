/*
 * Defines a component whose Unity callbacks are both empty, so it adds no behaviour.
 */
using UnityEngine;

public class HPInsetScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
