using UnityEngine;

/// <summary>
/// The ram charge's object: keeps with carParent each frame at the offset it was spawned at. The
/// ram's damage is settled in FireScript and EnemyScript.
/// </summary>
public class RamScript : MonoBehaviour {

	public GameObject carParent;
	private Vector3 offset;

	// Use this for initialization
	void Start () {
		offset = transform.position - carParent.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = carParent.transform.position + offset;
	}
}
