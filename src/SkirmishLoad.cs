/*
 * Sets up a skirmish: it reads the car chosen in the menu, spawns that car for the player at a
 * fixed point, then fills six enemy spawn points with randomly chosen cars so that no car appears
 * twice. The menu camera object is read and then destroyed, so Start has to take its selection
 * first. The player spawn and the enemy loop share a set of per-car used flags, and each enemy
 * slot keeps redrawing a random value until it lands on an unused car of its weight class.
 * Afterwards the objects tagged Enemy are collected, and Update keeps clearing the ranking flag.
 */
using UnityEngine;

public class SkirmishLoad : MonoBehaviour {

	/// <summary>
	/// Player car number from 1 to 9, set in Start and static so other scripts can read it; it
	/// keeps its previous value if the menu choice falls outside that range.
	/// </summary>
	public static int id;

	public int CarSelect;
	public GameObject light1;
	public GameObject light2;
	public GameObject light3;
	public GameObject medium1;
	public GameObject medium2;
	public GameObject medium3;
	public GameObject heavy1;
	public GameObject heavy2;
	public GameObject heavy3;
	/// <summary>
	/// Records which of the three variants (1 to 3) was spawned at each of the six enemy slots; a
	/// slot that was never filled stays 0.
	/// </summary>
	public int pic1;
	public int pic2;
	public int pic3;
	public int pic4;
	public int pic5;
	public int pic6;
	public GameObject enemylight1;
	public GameObject enemylight2;
	public GameObject enemylight3;
	public GameObject enemymedium1;
	public GameObject enemymedium2;
	public GameObject enemymedium3;
	public GameObject enemyheavy1;
	public GameObject enemyheavy2;
	public GameObject enemyheavy3;

	/// <summary>
	/// Set when a car is spawned, by the player branch or by an enemy slot, so that later slots
	/// skip it.
	/// </summary>
	private bool isBananaUsed;
	private bool isBisonUsed;
	private bool isTomUsed;
	private bool isSpectreUsed;
	private bool isCrocUsed;
	private bool isKuruUsed;
	private bool isKovecUsed;
	private bool isJackUsed;
	private bool isBobUsed;

	/// <summary>
	/// One flag per enemy slot; each ends that slot's retry loop once a car is spawned.
	/// </summary>
	private bool hasChosen1;
	private bool hasChosen2;
	private bool hasChosen3;
	private bool hasChosen4;
	private bool hasChosen5;
	private bool hasChosen6;

	/// <summary>
	/// Random value in [0,1] that picks a variant. It carries over from one slot to the next and is
	/// only redrawn when the current value hits a used car or a boundary.
	/// </summary>
	private float rand_index;

	public GameObject[] EnemyArray;

	public int num_enemies;

	public float minX = -1000;
	public float maxX = 1000;

	public float minY = -1000;
	public float maxY = 1000;

	public float minZ = -1000;
	public float maxZ = 1000;


	// Use this for initialization
	void Start () {
				
		// The selection must be read here, before the menu camera object is destroyed below.
		CarSelect = GameObject.Find ("MainCameraMenu").GetComponent<GuiScript> ().carSelect;

		num_enemies = 3;

		Destroy(GameObject.Find("MainCameraMenu"));

		print ("randSeed: " + rand_index);


		print ("skimish load");
		print (CarSelect);
		// The mapping does not follow prefab order: for example, 1 spawns light3 as Banana, while
		// 3 spawns light1 as Homeless Tom.
		if (CarSelect == 1) {
			Instantiate (light3, new Vector3 (-8.8f, -12.3f, -468.0f), transform.rotation).name = "Banana";
			isBananaUsed = true;
				id = 1;
			}else if(CarSelect == 2){		
				id = 2;
				Instantiate (light2, new Vector3 (-8.8f, -12.3f, -468.0f), transform.rotation).name = "Blue Bison";
				isBisonUsed = true;
			}else if (CarSelect == 3) {
				id = 3;
				Instantiate (light1, new Vector3 (-8.8f, -12.3f, -468.0f), transform.rotation).name = "Homeless Tom";
				isTomUsed = true;
			} else if (CarSelect == 4) {
				id = 4;
				Instantiate (medium2, new Vector3 (-8.8f, -12.3f, -468.0f), transform.rotation).name = "Spectre";
				isSpectreUsed = true;
			} else if (CarSelect == 5) {
				id = 5;
				Instantiate (medium3, new Vector3 (-8.8f, -12.3f, -468.0f), transform.rotation).name = "Croc";
				isCrocUsed = true;
			} else if (CarSelect == 6) {
				id = 6;
				Instantiate (medium1, new Vector3 (-8.8f, -12.3f, -468.0f), transform.rotation).name = "Kuru Teru";
				isKuruUsed = true;
			} else if (CarSelect == 7) {
				id = 7;
				Instantiate (heavy2, new Vector3 (-8.8f, -12.3f, -468.0f), transform.rotation).name = "Kovek";
				isKovecUsed = true;
			} else if (CarSelect == 8) {
				id = 8;
				Instantiate (heavy1, new Vector3 (-8.8f, -12.3f, -468.0f), transform.rotation).name = "Union Jack";
				isJackUsed = true;
			} else if (CarSelect == 9) {
				id = 9;
				Instantiate (heavy3, new Vector3 (-8.8f, -12.3f, -468.0f), transform.rotation).name = "BOB";
				isBobUsed = true;
			}


		// Gives each enemy prefab the same name that the player branch uses for that car.
		enemylight1.name = "Homeless Tom";
		enemylight2.name = "Blue Bison";
		enemylight3.name = "Banana";

		enemymedium1.name = "Kuru Teru";
		enemymedium2.name = "Spectre";
		enemymedium3.name = "Croc";

		enemyheavy1.name = "Union Jack";
		enemyheavy2.name = "Kovek";
		enemyheavy3.name = "BOB";

		rand_index = Random.value;
		// Slots 0 and 4 draw light cars, 1 and 5 medium cars, and 2 and 3 heavy cars, each at its
		// own position. A value below 0.33 picks variant 1, above 0.66 variant 2, and between them
		// variant 3; a value of exactly 0.33 or 0.66 matches nothing and is redrawn. Example: with
		// rand_index 0.5 and Banana already the player's car, slot 0 redraws; a new value of 0.8
		// picks Blue Bison and sets pic1 = 2.
		for (int i = 0; i < 6; i++) {
			print ("random num: " + rand_index);
			if (i == 0) { //enemylight1
				// Each class has three cars, and at most the player plus two slots can take from
				// one class, so a free car always remains when a slot runs and the loop ends once
				// a draw lands on it.
				do {
					if (rand_index < 0.33f && !isTomUsed) {
						Instantiate (enemylight1, new Vector3 (554.0f, -28.0f, -197.0f), transform.rotation);
						pic1 = 1;
						isTomUsed = true;
						hasChosen1 = true;
					} else if (rand_index > 0.66f && !isBisonUsed) {
						Instantiate (enemylight2, new Vector3 (554.0f, -28.0f, -197.0f), transform.rotation);
						pic1 = 2;
						isBisonUsed = true;
						hasChosen1 = true;
					} else if (rand_index > 0.33f && rand_index < 0.66f && !isBananaUsed) {
						Instantiate (enemylight3, new Vector3 (554.0f, -28.0f, -197.0f), transform.rotation);
						pic1 = 3;
						isBananaUsed = true;
						hasChosen1 = true;
					} else {
						rand_index = Random.value;
					}
				} while (!hasChosen1);
			} else if (i == 1) { //enemymedium1
				do {
					if (rand_index < 0.33f && !isKuruUsed) {
						Instantiate (enemymedium1, new Vector3 (-616f, -23f, -23f), transform.rotation);
						pic2 = 1;
						isKuruUsed = true;
						hasChosen2 = true;
					} else if (rand_index > 0.66f && !isSpectreUsed) {
						Instantiate (enemymedium2, new Vector3 (-616f, -23f, -23f), transform.rotation);
						pic2 = 2;
						isSpectreUsed = true;
						hasChosen2 = true;
					} else if (rand_index > 0.33f && rand_index < 0.66f && !isCrocUsed) {
						Instantiate (enemymedium3, new Vector3 (-616f, -23f, -23f), transform.rotation);
						pic2 = 3;
						isCrocUsed = true;
						hasChosen2 = true;
					} else {
						rand_index = Random.value;
					}
				} while (!hasChosen2);
			} else if (i == 2) {//enemyheavy1
				do {
					if (rand_index < 0.33f && !isJackUsed) {
						Instantiate (enemyheavy1, new Vector3 (595f, -29f, -456f), transform.rotation);
						pic3 = 1;
						isJackUsed = true;
						hasChosen3 = true;
					} else if (rand_index > 0.66f && !isKovecUsed) {
						Instantiate (enemyheavy2, new Vector3 (595f, -29f, -456f), transform.rotation);
						pic3 = 2;
						isKovecUsed = true;
						hasChosen3 = true;
					} else if (rand_index > 0.33f && rand_index < 0.66f && !isBobUsed) {
						Instantiate (enemyheavy3, new Vector3 (595f, -29f, -456f), transform.rotation);
						pic3 = 3;
						isBobUsed = true;
						hasChosen3 = true;
					} else {
						rand_index = Random.value;
					}
				} while (!hasChosen3);
			} else if (i == 3) {//enemyheavy1
				do {
					if (rand_index < 0.33f && !isJackUsed) {
						Instantiate (enemyheavy1, new Vector3 (393f, -32f, 199f), transform.rotation);
						pic4 = 1;
						isJackUsed = true;
						hasChosen4 = true;
					} else if (rand_index > 0.66f && !isKovecUsed) {
						Instantiate (enemyheavy2, new Vector3 (393f, -32f, 199f), transform.rotation);
						pic4 = 2;
						isKovecUsed = true;
						print ("alls");
						hasChosen4 = true;
					} else if (rand_index > 0.33f && rand_index < 0.66f && !isBobUsed) {
						Instantiate (enemyheavy3, new Vector3 (393f, -32f, 199f), transform.rotation);
						pic4 = 3;
						isBobUsed = true;
						hasChosen4 = true;
					} else {
						rand_index = Random.value;
					}
				} while (!hasChosen4);
			} else if (i == 4) { //enemylight1
				do {
					if (rand_index < 0.33f && !isTomUsed) {
						Instantiate (enemylight1, new Vector3 (98f, -23f, 611f), transform.rotation);
						pic5 = 1;
						isTomUsed = true;
						hasChosen5 = true;
					} else if (rand_index > 0.66f && !isBisonUsed) {
						Instantiate (enemylight2, new Vector3 (98f, -23f, 611f), transform.rotation);
						pic5 = 2;
						isBisonUsed = true;
						hasChosen5 = true;
					} else if (rand_index > 0.33f && rand_index < 0.66f && !isBananaUsed) {
						Instantiate (enemylight3, new Vector3 (98f, -23f, 611f), transform.rotation);
						pic5 = 3;
						isBananaUsed = true;
						hasChosen5 = true;
					} else {
						rand_index = Random.value;
					}
				} while (!hasChosen5);
			} else if (i == 5) { //enemymedium1
				do {
					if (rand_index < 0.33f && !isKuruUsed) {
						Instantiate (enemymedium1, new Vector3 (139f, -29f, -456f), transform.rotation);
						pic6 = 1;
						isKuruUsed = true;
						hasChosen6 = true;
					} else if (rand_index > 0.66f && !isSpectreUsed) {
						Instantiate (enemymedium2, new Vector3 (139f, -29f, -456f), transform.rotation);
						pic6 = 2;
						isSpectreUsed = true;
						hasChosen6 = true;
					} else if (rand_index > 0.33f && rand_index < 0.66f && !isCrocUsed) {
						Instantiate (enemymedium3, new Vector3 (139f, -29f, -456f), transform.rotation);
						pic6 = 3;
						isCrocUsed = true;
						hasChosen6 = true;
					} else {
						rand_index = Random.value;
					}
				} while (!hasChosen6);
			}
		}

		// Collects every object tagged Enemy at this point; the six spawned above are included
		// only if their prefabs carry that tag.
		EnemyArray = GameObject.FindGameObjectsWithTag ("Enemy");
	
	}


	
	void OnGUI () {
	}
	
	void Update(){
		
		// Resets the static ranking flag on every frame while this object exists.
		if(Rankings.isRanked)
			Rankings.isRanked = false;
		
	}
}
