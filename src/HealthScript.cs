using UnityEngine;

public class HealthScript : MonoBehaviour {
	
	// Public variables that determine player health, the rest are bools that are only used once when the player dies and respawns
	public int HP = 200;
	public GameObject lastEnemyHit;
	public bool audioOnce = false;
	public bool audioOnce2 = false;
	public bool audioOnce3 = false;
	public bool audioOnce4 = false;
	public float x_start;
	public float y_start;
	public float z_start;
	public int HP_start;
	bool spawn = false;
	int startTime;
	int restSeconds;
	public float healthBarRatio;
	
	// Use this for initialization
	void Start () {
		
		HP_start = HP;
		
		// The spawn point is wherever this object sits at Start; respawn moves it back here.
		x_start = transform.position.x;
		y_start = transform.position.y;
		z_start = transform.position.z;
		
		
	}
	
	void Update () 
	{
		
		if(lastEnemyHit == null)
			{
				
				
					GameObject.Find("EnemyHP").guiText.enabled = false;
				
				
			}
		
		if (lastEnemyHit != null) 
		{
			GameObject.Find("EnemyHP").guiText.enabled = true;
			
			Transform target = lastEnemyHit.transform;
			// Converted to 0-1 viewport units because GUIText positions use that space; 0.1 lifts
			// the label above the enemy.
			Vector3 worldToScreenPoint = camera.WorldToScreenPoint(target.position);
			worldToScreenPoint.x = worldToScreenPoint.x/camera.pixelWidth;
			worldToScreenPoint.y = worldToScreenPoint.y/camera.pixelHeight;
			
			Vector3 screenPoint = new Vector3(worldToScreenPoint.x, worldToScreenPoint.y+0.1f, 1);
			
			//HP to top
			if (lastEnemyHit.name == "HeavyPrefab") {
					
					GameObject.Find("EnemyHP").guiText.text = "Union Jack\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "Union Jack(Clone)") {
					
					GameObject.Find("EnemyHP").guiText.text = "Union Jack\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "HeavyPrefab2") {
					
					GameObject.Find("EnemyHP").guiText.text = "Kovek\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "Kovek(Clone)") {
					
					GameObject.Find("EnemyHP").guiText.text = "Kovek\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "HeavyPrefab3") {
					
					GameObject.Find("EnemyHP").guiText.text = "BOB\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "BOB(Clone)") {
					
					GameObject.Find("EnemyHP").guiText.text = "BOB\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "LightPrefab") {
					
					GameObject.Find("EnemyHP").guiText.text = "Homeless Tom\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "Homeless Tom(Clone)") {
					
					GameObject.Find("EnemyHP").guiText.text = "Homeless Tom\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "LightPrefab2") {
					
					GameObject.Find("EnemyHP").guiText.text = "Blue Bison\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "Blue Bison(Clone)") {
					
					GameObject.Find("EnemyHP").guiText.text = "Blue Bison\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "LightPrefab3") {
					
					GameObject.Find("EnemyHP").guiText.text = "Banana\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "Banana(Clone)") {
					
					GameObject.Find("EnemyHP").guiText.text = "Banana\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "MediumPrefab") {
					
					GameObject.Find("EnemyHP").guiText.text = "Mecha\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "Kuru Teru(Clone)") {
					
					GameObject.Find("EnemyHP").guiText.text = "Mecha\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "MediumPrefab2") {
					
					GameObject.Find("EnemyHP").guiText.text = "Spectre\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "Spectre(Clone)") {
					
					GameObject.Find("EnemyHP").guiText.text = "Spectre\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "MediumPrefab3") {
					
					GameObject.Find("EnemyHP").guiText.text = "Croc\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			if (lastEnemyHit.name == "Croc(Clone)") {
					
					GameObject.Find("EnemyHP").guiText.text = "Croc\nHP: " + lastEnemyHit.GetComponent<EnemyScript>().HP;
			}
			
			GameObject.Find("EnemyHP").transform.position = screenPoint;
			
			Vector3 lookDir = target.position - GameObject.FindWithTag("Player").transform.position;
			
			
			// find out if player is facing towards the enemy - dot product
			Vector3 forwardVec = GameObject.FindWithTag("Player").transform.TransformDirection(Vector3.forward);  // forward vector for player
			float dot = Vector3.Dot(forwardVec.normalized, lookDir.normalized);
			
			// This is about pi/2, whose cosine is near 0, so the label hides for enemies beside or
			// behind the player.
			float maxAngle = 1.570795f;  // field of view angle in radians
			if (dot <=  Mathf.Cos(maxAngle))     // if angle to enemy is greater than max
			{
				GameObject.Find("EnemyHP").guiText.enabled = false;
			}
	}
		
		//Scale the healthBar image depending on the players current HP
		float width = HP/(float)HP_start *256;
		float height = 32f;
		GameObject.Find("HealthBar").guiTexture.pixelInset = new Rect (0, -16f, width, height);
			
		print ("SW: "+Screen.width);
		
		healthBarRatio = (float)HP / HP_start;
		print ("HBAR: "+healthBarRatio);
		print ("HStart: "+HP_start);
		print ("HB: "+HP);
		
		//Health color changes depending on the percentage or HP available
		if (healthBarRatio > 0.5) {
		
			GameObject.Find("HealthBar").guiTexture.color = Color.green;
		}
		
		else if (healthBarRatio <= 0.5 && healthBarRatio >= 0.25) {
			
			GameObject.Find("HealthBar").guiTexture.color = Color.yellow;
		}
			
		else {
		
			GameObject.Find("HealthBar").guiTexture.color = Color.red;
		}
		
		
		//HP is <= 0 is called when the player dies
		if (HP <= 0 && spawn == false)
		{
			
		
			spawn = true;
			// Truncated to whole seconds, so the countdown shows 3, 2, 1 and can last just over or
			// under three real seconds.
			startTime = (int)Time.time; //Get the start time that the player dies
			
			//stop the player from moving
			GameObject.FindWithTag("MainCamera").GetComponent<MoveScript>().spawn = true;
			
			//Turn off all the texture renderers from the player, so it looks like its been deleted
			foreach (Transform child in GameObject.FindWithTag("Player").transform)
			{
				child.renderer.enabled = false;
				foreach (Transform grandchild in child)
				{
					grandchild.renderer.enabled = false;
			
				}
			}
			
			//Turn off specific renderers from some characters
			if(GameObject.FindWithTag("Player").name == "Mecha" || GameObject.FindWithTag("Player").name == "Spectre" || GameObject.FindWithTag("Player").name == "Croc")
			{
				// These characters have extra meshes named Box02 and Box01 that are hidden
				// separately; the lookups fail if they are missing.
				GameObject.FindWithTag("Player").transform.Find("Box02").renderer.enabled = false;
				GameObject.FindWithTag("Player").transform.Find("Box02").transform.Find("Box01").renderer.enabled = false;
				
			}
			
			//don't allow the player to fire at the start
			transform.GetComponent<FireScript>().spawn = true;
			
		}
		
		
		//If spawn is true, we start counting down, all of the player GUI and any other GUI objects are turned off
		
		else if(spawn == true)
		{
			//Time starting
			int time = (int)Time.time;
			int seconds = time - startTime;
			
			// Reaches 0 three whole seconds after death, at which point the player respawns.
			restSeconds = 3 - seconds;
			
			//Make the spawn timer texture visible
			GameObject.Find("SpawnTimer").guiText.text = "" +restSeconds.ToString();				
			
			if (restSeconds <= 0)
			{					
				
				foreach (Transform child in GameObject.FindWithTag("Player").transform)
				{
					child.renderer.enabled = true;
					foreach (Transform grandchild in child)
					{
						grandchild.renderer.enabled = true;			
					}
				}
				
				if(GameObject.FindWithTag("Player").name == "Mecha" || GameObject.FindWithTag("Player").name == "Spectre" || GameObject.FindWithTag("Player").name == "Croc")
				{
					GameObject.FindWithTag("Player").transform.Find("Box02").renderer.enabled = true;
					GameObject.FindWithTag("Player").transform.Find("Box02").transform.Find("Box01").renderer.enabled = true;
				}
				
				
				transform.GetComponent<FireScript>().spawn = false;
					
				GameObject.Find("SpawnTimer").guiText.text = "" ;
				
				//Reset HP, set spawn to false;
				HP = HP_start;
				spawn = false;
				//stop thegame from rolling in right after the game respawns
				GameObject.FindWithTag("MainCamera").GetComponent<MoveScript>().spawn = false;
				
				transform.position = new Vector3(x_start, y_start, z_start);
			}
		}
		
		
		
		
}
}
