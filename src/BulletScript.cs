/*
 * Handles a fired bullet's hit. The bullet lives at most five seconds. On touching an Enemy or the
 * MainCamera-tagged car it spawns an explosion, plays its sound, lowers the hit object's HP and
 * may credit a kill to the car stored in carParent. The firing script must set carParent right
 * after instantiating, because both hit branches read it. Any collision, including with scenery,
 * ends the bullet through Kill.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

	private float timeOut = 5.0f;
	public GameObject explosion;
	public AudioClip _clip;
	public GameObject carParent;

	void Start() {
		// Schedules removal after the timeout. If a collision destroys the bullet first, the
		// pending Invoke never runs.
		Invoke("Kill", timeOut);
	}

	void OnCollisionEnter(Collision collision)  
	{
		if (collision.gameObject.tag == "Enemy") 
		{
			// Records the enemy as the last one hit only when the shooter is the MainCamera-tagged
			// object itself.
			if(carParent==GameObject.FindWithTag("MainCamera")){
				GameObject.FindWithTag("MainCamera").GetComponent<HealthScript>().lastEnemyHit = collision.gameObject;
			}
			Instantiate(explosion, transform.position, transform.rotation);
			AudioSource.PlayClipAtPoint(_clip, transform.position);
			if(carParent.tag == "MainCamera")
				collision.gameObject.GetComponent<EnemyScript>().HP -= 25 ;
			else
				collision.gameObject.GetComponent<EnemyScript>().HP -= 25 ;

			if(collision.gameObject.GetComponent<EnemyScript>().HP <= 0)
			{	
				if(carParent.tag == "MainCamera")
				{
					GameObject.FindWithTag("MainCamera").GetComponent<MoveScript>().kills++;
				}

				else
				{
					carParent.GetComponent<EnemyScript>().kills += 1;
				}
			
			}
		}

		else if (collision.gameObject.tag == "MainCamera") 
		{
			Instantiate(explosion, transform.position, transform.rotation);
			AudioSource.PlayClipAtPoint(_clip, transform.position);
			collision.gameObject.GetComponent<HealthScript>().HP -= 7 ;

			// A kill is credited to the shooting enemy only while spawn on the MainCamera's
			// MoveScript is false.
			if(collision.gameObject.GetComponent<HealthScript>().HP <= 0 && GameObject.FindWithTag("MainCamera").GetComponent<MoveScript>().spawn == false)
				carParent.GetComponent<EnemyScript>().kills += 1;

		}
		Kill();
	}

	void Kill() {
		ParticleEmitter emitter = gameObject.GetComponentInChildren<ParticleEmitter>();
		if (emitter) {
			emitter.emit = false;
		}
		// Detaching keeps child objects, such as the emitter just stopped, from being destroyed
		// along with the bullet.
		transform.DetachChildren();
		Destroy (gameObject);
	}
	// Update is called once per frame
	void Update () 
	{

	}
}
