/*
 * Runs the player's shooting each unpaused frame. It draws the bullet meter as a GUI bar, refills
 * both meters on a 21-frame tick, fires a bullet on Space and the chosen special on Return, and
 * advances ram charges. Shots spawn from the Player-tagged object's position, while aim, ram
 * movement and ignored collisions use this object's own transform. Ram impacts with Enemy objects
 * are settled in OnCollisionEnter, which records the hit on the MainCamera's HealthScript and
 * credits kills to its MoveScript.
 */
using UnityEngine;

public class FireScript : MonoBehaviour {
	public enum UniqueWeapon
	{
		HOMING, // 0
		RAM,    //1
		RADIUS, // 2
		POWERFUL,  // 3
        FREEZE,    // 4
        SPREAD,    // 5
        FLAME,     // 6
        FIREBALL   // 7
	}
	public UniqueWeapon SpecialWpn;
	private int weaponCounter;
	private int specialCounter;
	public GameObject target;
	public Rigidbody projectile;
	public Rigidbody homing;
	public GameObject shockwave;
	public GameObject explosion;
	public GameObject ram;
	public GameObject ramGO;
	/// <summary>
	/// Static, so every FireScript shares it. It changes only on the 21-frame tick: false while the
	/// meter refills, true once it is full.
	/// </summary>
	public static bool isSpecialActive = true;
	/// <summary>
	/// Bullet meter, full at 20. It regains 1 every 21 frames while below 20, and each shot costs
	/// 2.
	/// </summary>
	public float weapon = 20.0f;

	public float special = 20.0f;
	private bool isRam;
	/// <summary>
	/// While true, neither Space nor Return fires.
	/// </summary>
	public bool spawn;
	private int ramCounter;
	private float ramSpeed = 7.0f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!PauseMenu.paused)
		{
		//weapon shoot

			float weaponWidthBar = (weapon / 20) * 256;
			float weaponHeightBar = 32;

			//set weapon canon outset width, height
			GameObject.Find ("WeaponBar").guiTexture.pixelInset = new Rect(-230, -16, weaponWidthBar, weaponHeightBar);
			weaponCounter++;
			if(weaponCounter > 20)
			{
				weaponCounter = 0;

				if(weapon < 20.0f)
					weapon +=1.0f;
				
			}
			//player shooting fire
			if (Input.GetKeyDown(KeyCode.Space) && weapon > 5.0f && spawn == false) 
			{
				// Firing needs more than 5, so a full meter gives eight quick shots (20 down to 6)
				// and then stops at 4.
				weapon -= 2.0f;
				if(weapon < 0.0f)
					weapon = 0.0f;
				audio.Play();
				// The bullet spawns 6 units above the Player-tagged object.
				Vector3 bulletOffset = GameObject.FindGameObjectWithTag ("Player").transform.position + new Vector3(0.0f, 6.0f, 0.0f);
				Quaternion toRotate = transform.rotation * Quaternion.LookRotation(Vector3.up, Vector3.forward);
				Rigidbody bullet = Instantiate(projectile, bulletOffset , toRotate) as Rigidbody;
					// Local velocity of 200 forward, converted by this object's rotation.
					Vector3 initialVel = new Vector3(0.0f, 0.0f, 200.0f);
					bullet.velocity = transform.TransformDirection(initialVel);
	                bullet.GetComponent<BulletScript>().carParent = gameObject;
	 				Physics.IgnoreCollision(bullet.collider, transform.root.collider);

			}
			//special meter
			// Adds 2 every 21 frames, so an empty meter takes ten ticks (210 frames) to reach 20.
			specialCounter++;
			if(specialCounter > 20)
			{
				specialCounter = 0;
				
				if(special < 20.0f)
				{
					special +=2.0f;
					isSpecialActive = false;
				}

				else
					isSpecialActive = true;
			}

			if (Input.GetKeyDown(KeyCode.Return) && special >= 20.0f && spawn == false) 
			{
				special = 0.0f;
				if(SpecialWpn == UniqueWeapon.HOMING)
				{
					audio.Play();
					Rigidbody sprojectile = Instantiate(homing, transform.position + new Vector3(0.0f, -3.0f, 0.0f), transform.rotation) as Rigidbody;
					sprojectile.GetComponent<HomingScript>().carParent = gameObject;
					// The target is chosen at the moment of firing. If no Enemy is within 5000,
					// the previous target is kept.
					ClosestEnemyPos();
					sprojectile.GetComponent<HomingScript>().target = target;
					Physics.IgnoreCollision(sprojectile.collider, transform.root.collider);

				}
                else if (SpecialWpn == UniqueWeapon.RADIUS)
                {
					transform.Find("AudioHyper").audio.Play();
					// The shockwave spawns at the Player-tagged object and uses it as meshParent.
					Vector3 offset = GameObject.FindGameObjectWithTag ("Player").transform.position;
					 GameObject raGameObject = (GameObject)Instantiate(shockwave, offset, transform.rotation);
					 raGameObject.GetComponent<ShockwaveScript>().carParent = gameObject;
                     raGameObject.GetComponent<ShockwaveScript>().meshParent = GameObject.FindGameObjectWithTag("Player");
					Physics.IgnoreCollision(raGameObject.collider, transform.root.collider);

                }
                else if (SpecialWpn == UniqueWeapon.RAM)
                {
					transform.Find("AudioRam").audio.Play();
					isRam = true;
					// Moves this object: the first 7-unit step now, then 7 units per frame in the
					// isRam block until the count passes 30.
					transform.Translate(Vector3.forward * ramSpeed);
					Vector3 offset = GameObject.FindGameObjectWithTag ("Player").transform.position;
					offset += new Vector3(0.0f, 0.0f, 5.0f) ;
					ramGO = Instantiate(ram, offset, transform.rotation) as GameObject;
					// carParent is the Player-tagged object, not this one.
					ramGO.GetComponent<RamScript>().carParent = GameObject.FindGameObjectWithTag ("Player"); 
                }
			}
			if(isRam)
			{
				ramCounter++;
				transform.Translate(Vector3.forward * ramSpeed);
				if(ramCounter > 30)
				{
					Destroy(ramGO);
					ramCounter = 0;
					isRam = false;
				}
			}

		}
	}
	void OnCollisionEnter(Collision collision)
	{
		// Only a running ram deals damage here: it removes 140 HP, ends the charge and credits a
		// kill if HP reaches zero or below.
		if(collision.collider.tag == "Enemy" && isRam)
		{
			isRam = false;
			ramCounter = 0;
			Destroy(ramGO);
			GameObject.FindWithTag("MainCamera").GetComponent<HealthScript>().lastEnemyHit = collision.gameObject;
			Instantiate(explosion, transform.position, transform.rotation);
			collision.gameObject.GetComponent<EnemyScript>().HP -= 140 ;
			Debug.Log(collision.gameObject.GetComponent<EnemyScript>().HP);
			if(collision.gameObject.GetComponent<EnemyScript>().HP <= 0)            {
				GameObject.FindWithTag("MainCamera").GetComponent<MoveScript>().kills++;
            }
		
		}
	}

	/// <summary>
	/// Keeps the nearest Enemy within 5000 units of this object as target. The positions buffer is
	/// allocated for every enemy.
	/// </summary>
	void ClosestEnemyPos()
	{
		//find closest enemy
		float minDist = 5000.0f;
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Vector3[] enemyPosArray = new Vector3[enemies.Length];
		int i = 0;
		foreach (GameObject enemy in enemies) 
		{
			enemyPosArray [i] = enemy.transform.position;
			Vector3 moveTo = enemyPosArray [i] - transform.position;
			if (moveTo.magnitude < minDist) 
			{
				target = enemy;
				minDist = moveTo.magnitude;
			}
			i++;
		}
	}
}
