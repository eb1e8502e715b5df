/*
 * Drives the player's vehicle. Update turns it with the horizontal axis, banks the Player-tagged
 * model during turns, and reads W, S, X and R to set engine state. LateUpdate then moves it a
 * fixed step along its own forward axis and clamps its position to a box. Both steps are skipped
 * while PauseMenu.paused is set.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour {

	/// <summary>
	/// HomingScript increments this on the MainCamera-tagged object's MoveScript when a missile
	/// fired from there kills an enemy.
	/// </summary>
	public int kills = 0;
	public float forwardSpeed = 25;

	/// <summary>
	/// World-space bounds for Boundary; y reaches further down (-1000) than up (700).
	/// </summary>
	float minX = -700f, maxX = 700f,
		  minY = -1000f, maxY = 700f,
	      minZ = -600f, maxZ = 700f;

	public float rotationSpeed = 35;
	public float moveSpeed = 1;
	public float warpSpeed = 80;

	bool leftTurn = false;
	int max_left = 0;
	bool rightTurn = false;
	int max_right = 0;
	bool upTurn = false;
	int max_up = 0;
	Vector3 vec_forward;
	
	bool downTurn = false;
	int max_down = 0;
	
	public bool isCollide = false;
	public bool shieldMode = false;
	public bool phaserMode = false;
	public bool warpMode = false;
	public bool isEngineStopped = true;
	public bool isEngineReversed = false;
	bool RkeyPressed = false;
	public bool spawn = false;

	void Start () {
		Screen.showCursor = false;
	}

	void Update () {
		if(!PauseMenu.paused){
			// Get the input from the keyboard
			float translation = Input.GetAxis ("Vertical") * forwardSpeed;
			float rotation = Input.GetAxis ("Horizontal") * rotationSpeed;
			// adjust the turn rate based on the time between the frames
			rotation *= Time.deltaTime;
			transform.Rotate (0, rotation, 0);
			
			
			// Each frame left is held, the model rolls 0.1 degrees, for up to 100 frames, so at
			// most 10 degrees. On release it snaps back to this object's forward and up.
			if (Input.GetAxis ("Horizontal") < 0) {
					leftTurn = true;
					max_left++;
					if (max_left <= 100) {
						GameObject.FindWithTag("Player").transform.Rotate (0, 0, 0.1f);
					}
			} else if (leftTurn) {
					max_left = 0;
					GameObject.FindWithTag("Player").transform.rotation = Quaternion.LookRotation (transform.forward, transform.up);
					leftTurn = false;
			}
			
			// Same banking for right turns, with the opposite roll.
			if (Input.GetAxis ("Horizontal") > 0) {
					rightTurn = true;
					max_right++;
					if (max_right <= 100) {
						GameObject.FindWithTag("Player").transform.Rotate (0, 0, -0.1f);
					}
			} else if (rightTurn) {
					max_right = 0;
					GameObject.FindWithTag("Player").transform.rotation = Quaternion.LookRotation (transform.forward, transform.up);
					rightTurn = false;
			}
			
			if(Input.GetKeyDown(KeyCode.W))
			{
				GameObject.FindWithTag("Player").transform.animation.Play();

				isEngineStopped = false;
				isEngineReversed = false;
			}
			
			// Restarts the model's animation whenever it ends, so it loops while the engine runs.
			if(!isEngineStopped && !GameObject.FindWithTag("Player").transform.animation.isPlaying)
			{
				GameObject.FindWithTag("Player").transform.animation.Play();
			}
			
			// X stops the engine and its animation; W runs it forward and S runs it in reverse.
			if(Input.GetKeyDown(KeyCode.X))
			{
				GameObject.FindWithTag("Player").transform.animation.Stop();
				isEngineStopped = true;
				isEngineReversed = false;
			}
			
			
			if(Input.GetKeyDown(KeyCode.S))
			{
				GameObject.FindWithTag("Player").transform.animation.Play();

				isEngineStopped = false;
				isEngineReversed = true;

			}
			
			if(Input.GetKeyDown(KeyCode.R))
				{
					RkeyPressed = true;
					// front is the point (0,0,-1) minus the current position, so R turns the
					// vehicle to face that world point.
					Vector3 front = -Vector3.forward- transform.position;
					transform.rotation = Quaternion.FromToRotation(Vector3.forward, front);
				}
		}
	}

	void LateUpdate(){
		if(!PauseMenu.paused){
		// The step is per frame, not per second: moveSpeed 1 moves 1 unit each frame. Setting
		// spawn holds the vehicle in place even with the engine running.
		if(!isEngineStopped && !spawn){
			if(isEngineReversed){
				transform.Translate ((-Vector3.forward) * moveSpeed);
			}else{
				transform.Translate (Vector3.forward * moveSpeed);
			}
		}
		// Clamping after the move keeps the end-of-frame position inside the box.
		Boundary ();
	}
	}
	
	/// <summary>
	/// Each axis is clamped separately by setting the world position, whichever way the vehicle
	/// faces.
	/// </summary>
	void Boundary(){
		// For example, x = 750 becomes 700 while y and z stay unchanged.
		if (transform.position.x < minX)
			transform.position = new Vector3(minX, transform.position.y, transform.position.z);
		if (transform.position.x > maxX)
			transform.position = new Vector3(maxX, transform.position.y, transform.position.z);
		if (transform.position.y < minY)
			transform.position = new Vector3(transform.position.x, minY, transform.position.z);
		if (transform.position.y > maxY)
			transform.position = new Vector3(transform.position.x, maxY, transform.position.z);
		if (transform.position.z < minZ)
			transform.position = new Vector3(transform.position.x, transform.position.y, minZ);
		if (transform.position.z > maxZ)
			transform.position = new Vector3(transform.position.x, transform.position.y, maxZ);
	}
}
