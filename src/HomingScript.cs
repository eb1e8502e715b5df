/*
 * Drives a missile that steers toward target on the horizontal plane and flies at a fixed speed.
 * On hitting an Enemy, or the object tagged MainCamera, it subtracts 60 HP. When that hit leaves
 * HP at or below zero, it credits a kill to carParent, the vehicle that fired it. It destroys
 * itself on any collision, or after timeOut seconds.
 */
using UnityEngine;

public class HomingScript : MonoBehaviour {

	public GameObject target;
	public GameObject explosion;
	public AudioClip _clip;
	public GameObject carParent;
	/// <summary>
	/// Seconds before the Invoke in Start destroys the missile if it hits nothing.
	/// </summary>
	float timeOut = 12;
	Vector3 Dir = Vector3.forward;
	
	void Start(){
      Invoke("Kill", timeOut);
   }

	void OnCollisionEnter(Collision collision)
	{ 
		if (collision.gameObject.tag == "Enemy") {
			// Only a missile fired by the player records the enemy on the player's HealthScript.
			if (carParent == GameObject.FindWithTag ("MainCamera")) {
				GameObject.FindWithTag("MainCamera").GetComponent<HealthScript>().lastEnemyHit = collision.gameObject;
			}
			Instantiate (explosion, transform.position, transform.rotation);
			AudioSource.PlayClipAtPoint(_clip, transform.position);
			Debug.Log ("hit enemy homing");
			collision.gameObject.GetComponent<EnemyScript> ().HP -= 60;
			Debug.Log(collision.gameObject.GetComponent<EnemyScript> ().HP);
			if (collision.gameObject.GetComponent<EnemyScript> ().HP <= 0) {
				// A kill goes to MoveScript.kills when the player fired the missile, otherwise to
				// the firing enemy's EnemyScript.
				if (carParent.tag == "MainCamera") {
					GameObject.FindWithTag("MainCamera").GetComponent<MoveScript>().kills++;
				}else {
					carParent.GetComponent<EnemyScript> ().kills += 1;
				}
			}
		}else if (collision.gameObject.tag == "MainCamera") {
			Instantiate (explosion, transform.position, transform.rotation);
			AudioSource.PlayClipAtPoint(_clip, transform.position);
			Debug.Log ("hit player homing");
			collision.gameObject.GetComponent<HealthScript> ().HP -= 60;
			Debug.Log(collision.gameObject.GetComponent<HealthScript> ().HP);
			if (collision.gameObject.GetComponent<HealthScript> ().HP <= 0) {
				carParent.GetComponent<EnemyScript> ().kills += 1;
			}
			
		}
		// Any collision ends the missile, including objects with neither tag.
		Kill ();
	}
	
	void Kill(){
      ParticleEmitter emitter = gameObject.GetComponentInChildren<ParticleEmitter>();
      if(emitter) emitter.emit = false;
      // Detaching children before Destroy leaves them in the scene, so particles already emitted
      // can play out after emission stops.
      transform.DetachChildren();
      Destroy(gameObject);
   }
	
   void Update()
	{
		// Aims 2 units above the target; zeroing y keeps steering horizontal.
		Vector3 targetEnemyDir = target.transform.position - transform.position + new Vector3(0,2,0);
		targetEnemyDir.y = 0;

		// The dot product gives the angle to the target in radians. The missile turns only when
		// the target lies within 70 degrees (about 1.22 rad) of forward, otherwise it holds its
		// heading.
		float targetAngle = Mathf.Acos( Vector3.Dot(transform.forward, targetEnemyDir) / (transform.forward.magnitude * targetEnemyDir.magnitude)); 

		if(targetAngle <= 70 * 3.14159 / 180)
			transform.rotation = Quaternion.FromToRotation(Dir, targetEnemyDir);
		
            rigidbody.velocity = 300 * transform.forward;
	}
}
