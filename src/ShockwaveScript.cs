using UnityEngine;

/// <summary>
/// Expanding shockwave that follows its car, damages the other cars it touches and credits kills
/// to carParent.
/// </summary>
public class ShockwaveScript : MonoBehaviour {

	public GameObject explosion;
	public AudioClip _clip;
	public GameObject carParent;
	public GameObject meshParent;
	float timeOut = 1.0f;
	float scale = 1.0f;	
	// Use this for initialization
	void Start () 
	{
		// Removed after timeOut seconds or once scale passes 120, whichever comes first.
		Invoke("Kill", timeOut);
	}
	
	void OnTriggerEnter (Collider collision) 
	{
		if(collision.gameObject.tag == "Enemy" && collision.gameObject != carParent)
		{
			// Lifts the hit car 3 units before damage is applied.
			collision.gameObject.transform.position += new Vector3(0,3,0);
			Instantiate(explosion, transform.position, transform.rotation);
			audio.Play ();
			Debug.Log("hit enemy shockwave");
			//deal damage 
			if(carParent.tag == "MainCamera")
			{
				// Both branches deal the same 40 damage whether the shockwave is the player's or
				// an enemy's.
				collision.gameObject.GetComponent<EnemyScript>().HP -= 40;
			}
			else
			{
				collision.gameObject.GetComponent<EnemyScript>().HP -= 40;
			}
			Debug.Log (collision.gameObject.GetComponent<EnemyScript>().HP);
			//if you killed him give me a kill
			if(collision.gameObject.GetComponent<EnemyScript>().HP <= 0)
			{
				if(carParent.tag == "MainCamera")
				{										
					GameObject.FindWithTag("MainCamera").GetComponent<MoveScript>().kills += 1;
				}
				else
				{					
					carParent.GetComponent<EnemyScript>().kills +=1;
				}
			}
		}
		//if hit player
		else if(collision.gameObject.tag == "MainCamera" && collision.gameObject != carParent) 
		{		
			collision.gameObject.transform.position += new Vector3(0,3,0);
			Instantiate(explosion, transform.position, transform.rotation);
			audio.Play ();
			Debug.Log("hit player shockwave");
			//damage
			collision.gameObject.GetComponent<HealthScript>().HP -= 40;
			Debug.Log (collision.gameObject.GetComponent<HealthScript>().HP);
			//if player dies give enemy kill
			if(collision.gameObject.GetComponent<HealthScript>().HP <= 0)
			{	
				// Assumes an enemy fired this, since a player-owned carParent has no EnemyScript.
				carParent.GetComponent<EnemyScript>().kills +=1;
			}
		}
	}	
	void Kill()
	{
		Destroy(gameObject);
	}	
	void Update()
	{
		// Grows one unit per frame, so its lifetime in frames depends on frame rate: 120 frames at
		// most.
		scale += 1;
		transform.localScale = new Vector3(scale, scale, scale);

		transform.position = meshParent.transform.position;
		if(scale > 120) Kill();

	}
}
