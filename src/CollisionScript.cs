/*
 * Holds a child collider at its starting local position each frame. Through isCollide, it tells
 * the parent's MoveScript whether that collider is touching something, so a parent with MoveScript
 * is required.
 */
using UnityEngine;

public class CollisionScript : MonoBehaviour {

	private Vector3 localPos;
	// Use this for initialization
	void Start () {
		localPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		// Moves back by the drift from the position recorded in Start.
		Vector3 moveTo = localPos - transform.localPosition;
		transform.localPosition += moveTo;
	}
	void OnCollisionEnter(Collision collision)  {
		transform.parent.gameObject.GetComponent<MoveScript> ().isCollide = true;

	}
	/// <summary>
	/// With several contacts at once, the first exit clears isCollide even if other contacts
	/// remain.
	/// </summary>
	void OnCollisionExit(Collision collisionInfo) {
		transform.parent.gameObject.GetComponent<MoveScript> ().isCollide = false;
	}
}
