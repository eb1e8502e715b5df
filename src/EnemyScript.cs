/*
 * Drives one computer opponent as a per-frame state machine. Each unpaused Update picks the
 * nearest target among the other Enemy objects and the Player, and respawns the car at its start
 * point once HP has run out. It then runs the current state's steering and transitions, moves
 * forward at a speed set by the state, and checks height limits. Only Seek calls Attack, which
 * randomly fires bullets or, when the special meter is full and the target is close, a homing
 * missile, shockwave or ram. Other scripts lower HP and read kills, while this car's own ram hits
 * are settled in OnCollisionEnter.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

	/// <summary>
	/// Attack has branches only for HOMING, RADIUS and RAM.
	/// </summary>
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
	/// <summary>
	/// Update's switch handles Wander, Seek, Flyby, Avoid, Boundary and Evade. Any other value
	/// leaves the car moving at base speed without steering.
	/// </summary>
	public enum State{ 
		//declare states as enums
		Wander,
		Evade,
		Seek,
		SeekEvade,
		Avoid,
		AvoidEvade,
		Boundary,
		Flyby,
		Dead
	}
	public State state = State.Wander;
	/// <summary>
	/// Stays Vector3.forward. FromToRotation(Dir, v) therefore turns the car's forward axis toward
	/// the world direction v.
	/// </summary>
	private Vector3 Dir = Vector3.forward;
	public float max_speed = 5.0f;
	public float avoid = 50.0f;
	/// <summary>
	/// Filled by IsEvade's Linecast and read by the Evade state.
	/// </summary>
	RaycastHit hit;
	/// <summary>
	/// Position of the current target, refreshed by ClosestEnemyPos every unpaused frame.
	/// </summary>
	private Vector3 enemyPos = new Vector3(0.0f, 0.0f, 0.0f);
	// init enemyPos to dummy
	private Vector3[] enemyPosArray = new Vector3[10];
	private Vector3 closestEnemy = new Vector3(0.0f, 0.0f, 0.0f);
	public float lookahead = 100.0f;
	public int HP = 200;
	private int HP_start;
	/// <summary>
	/// Arena box tested by Boundary. The y range is also the one OutofBounds checks.
	/// </summary>
	private float minX = -700.0f;
	private float maxX = 700.0f;
	
	private float minY = -1000.0f;
	private float maxY = 700.0f;
	
	private float minZ = -600.0f;
	private float maxZ = 700.0f;
	/// <summary>
	/// Captured in Start and reused as the respawn point when HP drops to zero.
	/// </summary>
	private float x_start;
	private float y_start;
	private float z_start;
	/// <summary>
	/// Wander switches to Seek within twice this value (1000 by default). Flyby and Avoid end
	/// beyond 1.3 times it (650).
	/// </summary>
	public float radar_distance = 500.0f;
	/// <summary>
	/// Horizontal distance at which Seek breaks off into Avoid or Flyby.
	/// </summary>
	public float stop_distance = 300.0f;
	public Rigidbody projectile;
	public int kills;
	/// <summary>
	/// Grows by max_speed each frame in Flyby or Avoid, and is reset on entering and leaving them.
	/// </summary>
	public float dist_count;

	public GameObject target;
	public GameObject explosion;
	public GameObject ramGO;
	public Rigidbody homing;
	public GameObject shockwave;
	public GameObject ram;
	/// <summary>
	/// Special meter, full at 20. Attack adds 3 every 21 calls while the meter is below 20, so it
	/// can reach 22. From 0 it takes seven refills (147 calls) to reach 21.
	/// </summary>
	public float special = 20.0f;
	private string _name;
	private bool cloak;
	private int cloak_timer;
	private int cloak_check;
	/// <summary>
	/// Extra forward step per frame while ramming, added on top of normal movement.
	/// </summary>
	private float ramSpeed = 10.0f;
	private bool isRam;
	private int specialCounter;
	/// <summary>
	/// Counts ram frames. A charge ends once the count passes 30.
	/// </summary>
	private int ramCounter;

	// Use this for initialization
	void Start () 
	{
		state = State.Wander;

		for (int i = 0; i < enemyPosArray.Length; i++) 
		{
			enemyPosArray[i] = new Vector3(0.0f, 0.0f, 0.0f);
		}

		_name = transform.gameObject.name;
		HP_start = HP;
		x_start = transform.position.x;
		y_start = transform.position.y;
		z_start = transform.position.z;
		
	}
	/// <summary>
	/// Compares the full 3D distance to the current target against radar_distance, or twice it when
	/// largeRadar is true.
	/// </summary>
	bool Radar(bool largeRadar)
	{
		Vector3 distance = enemyPos - transform.position;
		
		if (largeRadar == false) 
		{
			if (distance.magnitude <= radar_distance)
				return true;
		} 
		else 
		{
			if (distance.magnitude <= 2*radar_distance)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Casts a line lookahead units ahead along the car's facing. Any collider on that line makes
	/// it return true.
	/// </summary>
	bool IsEvade() 
	{
		Vector3 rayDir = transform.TransformDirection(Dir);
		Vector3 starting_position = transform.position;
		Vector3 ending_position = transform.position + (lookahead * rayDir);

		if(Physics.Linecast(starting_position, ending_position, out hit))  
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Runs once per Seek frame. It ticks the special meter, then draws one random number: below
	/// 0.03 it tries the special, from 0.03 to 0.1 it fires a bullet, and otherwise it does
	/// nothing. A draw below 0.03 fires no bullet even when the special is not ready. Ram charges
	/// advance at the end, so they only progress while the car stays in Seek.
	/// </summary>
	void Attack()
	{
		specialCounter++;
		if(specialCounter > 20)
		{
			specialCounter = 0;
			if(special < 20.0f)
				special +=3.0f;
		}
		float shootOrNot = Random.value;
		
		if (shootOrNot < 0.03f) 
		{
			Vector3 distance = enemyPos - transform.position;
			// Uses 3D distance to the target. The special is launched only within 300 units.
			if(special >= 20.0f && distance.magnitude < 300.0f)
			{
				special = 0.0f;
				if(SpecialWpn == UniqueWeapon.HOMING)
				{
					audio.Play();
					// Spawned 4 units up and given this car as carParent along with the current
					// target.
					Rigidbody sprojectile = Instantiate(homing, transform.position + new Vector3(0.0f, 4.0f, 0.0f), transform.rotation) as Rigidbody;
					sprojectile.GetComponent<HomingScript>().carParent = gameObject;
					sprojectile.GetComponent<HomingScript>().target = target;
					// Keeps the missile from colliding with the car that launched it.
					Physics.IgnoreCollision(sprojectile.collider, transform.root.collider);
				}
				else if(SpecialWpn == UniqueWeapon.RADIUS)
				{
					transform.Find("AudioHyper").audio.Play();
					GameObject raGameObject = Instantiate(shockwave, transform.position, transform.rotation) as GameObject;
					raGameObject.GetComponent<ShockwaveScript>().carParent = gameObject;
					raGameObject.GetComponent<ShockwaveScript>().meshParent = gameObject;
					Physics.IgnoreCollision(raGameObject.collider, transform.root.collider);
                }
                else if (SpecialWpn == UniqueWeapon.RAM)
                {
					transform.Find("AudioRam").audio.Play();
					isRam = true;
					// Takes the first ram step now. The isRam block below adds another step in the
					// same frame.
					transform.Translate(Vector3.forward * ramSpeed);
					Vector3 offset = transform.position;
					// The ram object is placed 5 units along world z, not along the car's facing.
					offset += new Vector3(0.0f, 0.0f, 5.0f) ;
					ramGO = Instantiate(ram, offset, transform.rotation) as GameObject;
					ramGO.GetComponent<RamScript>().carParent = gameObject; 
					Physics.IgnoreCollision(ramGO.collider, transform.root.collider);
                }

			}

		}

		else if (shootOrNot < 0.1f) 
		{
			audio.Play();
			// Combines the car's rotation with a fixed tilt for the bullet's orientation. Its
			// velocity is set separately below.
			Quaternion toRotate = transform.rotation * Quaternion.LookRotation(Vector3.up, Vector3.forward);
			Rigidbody bullet;
			// Cars with exactly these names spawn the bullet 2 units up; all others spawn it 5
			// units up.
			if (gameObject.name == "Medium Prefab" || gameObject.name == "Light Prefab")
			{
				bullet = Instantiate(projectile, transform.position + new Vector3(0.0f, 2.0f, 0.0f), toRotate) as Rigidbody;
			}
			else 
			{
				bullet = Instantiate(projectile, transform.position + new Vector3(0.0f, 5.0f, 0.0f), toRotate) as Rigidbody;
			}
			// Local velocity of 300 forward and 10 up, converted to world space by the car's
			// rotation.
			Vector3 initialVel = new Vector3(0.0f, 10.0f, 300.0f);
			bullet.velocity = transform.TransformDirection(initialVel);

			bullet.GetComponent<BulletScript>().carParent = gameObject;
			// Ignores only this object's own collider, unlike the specials, which ignore the root
			// collider.
			Physics.IgnoreCollision(bullet.collider, transform.collider);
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

	/// <summary>
	/// Deals damage only while a ram is running: 150 HP to the MainCamera's HealthScript or to
	/// another Enemy other than itself. The charge ends on impact, and a kill is credited when the
	/// hit leaves HP at or below zero. Contact while not ramming has no effect.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{

		if(collision.collider.tag == "MainCamera")
		{
			if(isRam)
			{
	              isRam = false;
	              ramCounter = 0;
	              Destroy(ramGO);
	              Instantiate(explosion, transform.position, transform.rotation);
	              Debug.Log("hit player ram");
	              collision.gameObject.GetComponent<HealthScript>().HP -= 150;
	              Debug.Log(collision.gameObject.GetComponent<HealthScript>().HP);
	              if(collision.gameObject.GetComponent<HealthScript>().HP <= 0)
	             {
	             	kills++;
	             }
	        }
 		}

		else if(collision.collider.tag == "Enemy" && isRam && collision.collider.gameObject != this.gameObject)
		{
			isRam = false;
			ramCounter = 0;
			Destroy(ramGO);
			Instantiate(explosion, transform.position, transform.rotation);
			Debug.Log("hit enemy ram");
			collision.gameObject.GetComponent<EnemyScript>().HP -= 150;
			Debug.Log(collision.gameObject.GetComponent<EnemyScript>().HP);
            if(collision.gameObject.GetComponent<EnemyScript>().HP <= 0)
            {
            	kills ++;
            }
		}
	}
	/// <summary>
	/// Picks the nearest other Enemy, then takes the Player instead if the Player is closer. A
	/// Player-tagged object must exist. With no other enemies and the Player farther than 5000,
	/// enemyPos falls back to the last closestEnemy (initially the origin) and target is left
	/// unchanged.
	/// </summary>
	void ClosestEnemyPos()
	{
		float minDist = 5000.0f;
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		enemyPosArray = new Vector3[enemies.Length];
		int i = 0;

		foreach (GameObject enemy in enemies) 
		{
			if (enemy != this.gameObject) 
			{
				enemyPosArray [i] = enemy.transform.position;
				Vector3 moveTo = enemyPosArray [i] - transform.position;
				// The first other enemy is accepted without checking the 5000 cap, so a distant
				// lone enemy can still be targeted.
				if (i > 0) 
				{
					if (moveTo.magnitude < minDist) 
					{
						target = enemy;
						closestEnemy = enemyPosArray [i];
						minDist = moveTo.magnitude;
					}
				} 
				else 
				{
					target = enemy;
					closestEnemy = enemyPosArray [i];
					minDist = moveTo.magnitude;
				}
				i++;
			}
		}
		Vector3 playerPos = GameObject.FindWithTag ("Player").transform.position;
		Vector3 playerDistance = playerPos - transform.position;

		// Example: if the nearest enemy is 400 away and the Player 250, the Player becomes the
		// target and enemyPos.
		if (playerDistance.magnitude < minDist) 
		{
			enemyPos = playerPos;
			minDist = playerDistance.magnitude;
			target = GameObject.FindWithTag ("Player");
		} 
		else 
		{
			enemyPos = closestEnemy;
		}
		}
	// Update is called once per frame
	void Update () 
	{

		// Nothing moves or fires while PauseMenu.paused is set.
		if(!PauseMenu.paused)
		{
			ClosestEnemyPos();

			// destroyed, spawn into start again
			if(HP <= 0)
			{
				// Restores the starting HP and position. The current state is kept.
				HP = HP_start;

				transform.position = new Vector3(x_start, y_start, z_start);

			}



			switch(state)
			{
			case State.Wander:
				{
					float switchDir = Random.value;

					if(switchDir < 0.1f)
					{
						// On a 10% chance each frame, turns by a yaw between -5 and +5 degrees.
						float rDir = 2.0f*Random.value - 1.0f;
						
						float newdz = rDir*5.0f;


						transform.Rotate(0.0f, newdz, 0.0f);
					}
					// Every one in a while, Update Dir for wander
	
					float attackOrMove = Random.value;

					// Boundary is checked before Radar, so leaving the arena takes priority over
					// chasing.
					if(Boundary())
					{
						state = State.Boundary;

					}
					else if(Radar(true))
					{
						// Radar(true) uses twice radar_distance, 1000 units by default.
						state = State.Seek;
					}

				}
				break;
			case State.Seek:
				{


					// Zeroing y keeps the car level while it faces the target.
					Vector3 nextTarget = enemyPos - transform.position;
					nextTarget.y = 0;
					transform.rotation = Quaternion.FromToRotation(Dir, nextTarget);
					// Seek is the only state that shoots, which also means ram charges only
					// advance here.
					Attack ();

					if(Boundary())
					{
						state = State.Boundary;

					}

					else if(nextTarget.magnitude <= stop_distance)
					{
						// Even odds between Avoid and Flyby.
						float flybyOrAvoid = Random.value;
						// lower chance of flyby, less likely to crash into player
						if(flybyOrAvoid <= 0.5)
						{
							state = State.Avoid;
							dist_count = 0.0f;

						}

						else
						{

							// swing around enemy
							Vector3 nextTarget_fly = enemyPos - transform.position;
							nextTarget_fly.y = 0.0f;
							// Aims 10 units to the world left of the target, so the car passes
							// close beside it.
							nextTarget_fly = nextTarget_fly + 10.0f*Vector3.left;

							transform.rotation = Quaternion.FromToRotation(Dir, nextTarget_fly);
							state = State.Flyby;
							dist_count = 0.0f;
						}

					}

				}
				break;
			case State.Flyby:
				{
					// Flyby does not steer and keeps the heading set on entry.
					Vector3 enemy_dis = enemyPos - transform.position;

					dist_count += max_speed;

					// out of boundary
					if(Boundary())
					{
						state = State.Boundary;
					}

					// Wander
					else if(enemy_dis.magnitude >= radar_distance*1.3 || dist_count > radar_distance*1.3)
					{
						// At default speed 5, dist_count passes 650 after 131 frames if the target
						// never gets 650 away.
						state = State.Wander;
						dist_count = 0.0f;
					}
				}
				break;
			case State.Avoid:
				{
					// head away
					Vector3 moveTo = enemyPos - transform.position;
					moveTo.y = 0;

					dist_count += max_speed;

					// Turns to face directly away from the target.
					transform.rotation = Quaternion.FromToRotation(Dir, -moveTo);
					if(Boundary())
					{
						state = State.Boundary;

					}
					else if(moveTo.magnitude >= radar_distance*1.3 || dist_count > radar_distance*1.3)
					{
						state = State.Wander;
						dist_count = 0.0f;
					}
				}
				break;
			case State.Boundary:
				{
					// Steers toward the world origin until within 900 units horizontally. A car at
					// (650, y, 650) is about 919 away and keeps turning in; at (600, y, 600),
					// about 849 away, it goes back to Wander.
					Vector3 moveTo = new Vector3(0.0f, 0.0f, 0.0f);

					Vector3 disTo = moveTo - transform.position;
					disTo.y = 0;
					transform.rotation = Quaternion.FromToRotation(Dir, disTo);
					if(disTo.magnitude <= 900.0f)
					{
						state = State.Wander;
					}

				}
				break;
			case State.Evade:
				{
					Vector3 nextPoint = hit.point + avoid*hit.normal;
					nextPoint = nextPoint - transform.position;
					nextPoint.y = 0;
					Quaternion rotation = Quaternion.FromToRotation(Dir, nextPoint);

					// Returns to Wander once the line ahead is clear.
					if(!IsEvade())
					{
						state = State.Wander;
					}


				}
				break;

			}

			Dir.y = 0.0f;
			// Avoid, Boundary and Flyby move 2×max_speed per frame (10 by default), Evade moves
			// half of max_speed, and all other states move max_speed. None of this is scaled by
			// frame time.
			if(state == State.Avoid || state == State.Boundary || state == State.Flyby)
			{
				transform.Translate(2.0f*Dir*max_speed);
			}
			else if(state == State.Evade)
			{
				transform.Translate(0.5f*Dir*max_speed);
			}
			else
			{
				transform.Translate(Dir*max_speed);
			}


			// Only height is checked here; x and z are left to Boundary.
			OutofBounds ();
		}
		
	}

	
	void LateUpdate()
	{
	}





	/// <summary>
	/// Sets the layer on the object and on every descendant, depth first.
	/// </summary>
	private void SetLayerRecursively(GameObject obj, int newLayer)
	{
		obj.layer = newLayer;
		foreach (Transform child in obj.transform)
		{
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}


	void OutofBounds()
	{
		if(transform.position.y < minY || transform.position.y > maxY)
		{
			// Moves the car to a fixed point, not its start position, when y leaves -1000 to 700.
			transform.position = new Vector3(-616.0f, -23.0f, -23.0f);
		}

	}

	/// <summary>
	/// Predicts the position one max_speed step along Dir, in world axes since Dir is not
	/// transformed. It reports true if that position lies outside the box.
	/// </summary>
	bool Boundary()
	{
		// Because Dir is forward, only z includes the step. Example: z = 696 with max_speed 5
		// gives 701, which is above 700, so the method returns true.
		if(transform.position.x + Dir.x*max_speed < minX)
			return true;
		
		if(transform.position.x + Dir.x*max_speed > maxX)
			return true;
		
		if(transform.position.y + Dir.y*max_speed < minY)
			return true;
		
		if(transform.position.y + Dir.y*max_speed > maxY)
			return true;
		
		if(transform.position.z + Dir.z*max_speed < minZ)
			return true;
		
		if(transform.position.z + Dir.z*max_speed > maxZ)
			return true;
		
		
		
		return false;
	}



}
