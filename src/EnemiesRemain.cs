/*
 * Each frame looks for any object tagged Enemy and, when none is left, reloads scene index 0 to
 * restart the level.
 */
using UnityEngine;

public class EnemiesRemain : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		GameObject enemy = GameObject.FindWithTag ("Enemy");
		if(enemy == null)
		{
			Application.LoadLevel (0);
			Debug.Log("GameOver 2");
		}
	}
}
