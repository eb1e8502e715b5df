/*
 * Refills the charge on a frame-count timer, fires a beam line and particles while Fire1 is held,
 * and sizes the PhaserBar GUI texture to the remaining charge.
 */
using UnityEngine;

/// <summary>
/// Beam weapon with a 20-charge pool; each unpaused frame Fire1 is held spends one charge.
/// </summary>
public class PhaserScript : MonoBehaviour {
	
	RaycastHit hit;
	public AudioClip phasers;
	public AudioClip phaser_alert;
	public GameObject line;
	int phaser_regen = 0;

	public float radar_distance = 1000;
	int phaser = 20;

	void Start () {
		

	}
	
	void Update () {
	float refillSeconds = 2;
	// The number of frames in two seconds at the current frame rate: 120 at 60 fps, and 40 with
	// phaserMode on.
	float refillFrames = 1/Time.deltaTime*refillSeconds;
	
		if (GameObject.Find("aPlayerCamera").GetComponent<MoveScript>().phaserMode) { 
			refillFrames = refillFrames/3;
		}
		
		phaser_regen++;
		
		if (phaser_regen >= refillFrames){
			phaser_regen = 0;
			// Each refill adds 5 charges, capped at 20.
			if (phaser <= 15) {
				phaser += 5;
			}else {
				phaser = 20;
			}
			
			if (phaser >= 20){
			phaser = 20;
			}
		}
		
		if (phaser > 0 && !PauseMenu.paused) {
			if (Input.GetButton ("Fire1")) {
				audio.PlayOneShot(phasers);
				particleEmitter.Emit(100); 
				if (phaser > 0) {
					phaser --;
				}
				Instantiate (line, transform.position, transform.rotation);
			} 
		}
		// Maps 0 to 20 charges onto 0 to 256 pixels, so 10 charges give 128. The -128 x inset
		// centers a full bar.
		float barWidth = (phaser/20.0f)*256;
		float barHeight = 32;
		GameObject.Find ("PhaserBar").guiTexture.pixelInset = new Rect(-128, -16, barWidth, barHeight);

	}
}
