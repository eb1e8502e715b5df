/*
 * Rewrites the attached GUIText every frame as a kill list: a heading, the kills from the
 * MoveScript on the MainCamera-tagged object, then one line per Enemy-tagged object.
 */
using UnityEngine;

public class RankingsScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{


	}
	
	// Update is called once per frame
	void Update () 
	{
		// Searched again each frame, so enemies that are spawned or removed appear in the list on
		// the next frame.
		GameObject[] enemiesList = GameObject.FindGameObjectsWithTag("Enemy");
			
		// add text
	
		guiText.text = "Death Match Kill Count \n\n";
		guiText.text += "Player ";
		guiText.text +=" kills: ";
		guiText.text += GameObject.FindWithTag("MainCamera").GetComponent<MoveScript>().kills.ToString();
		guiText.text += "\n";

		foreach (GameObject enemy in enemiesList) 
		{
			// change name of enemy is car is clone
			
			string eName = enemy.name;
			
			// Known clone names lose their "(Clone)" suffix, Kuru Teru is shown as Mecha, and any
			// other name is shown unchanged.
			if (eName == "Homeless Tom(Clone)") 
				eName = "Homeless Tom";
			else if (eName == "Kuru Teru(Clone)")	
				eName = "Mecha";
			else if (eName == "Union Jack(Clone)")
				eName = "Union Jack";
			else if (eName == "Blue Bison(Clone)")
				eName = "Blue Bison";
			else if (eName == "Banana(Clone)")
				eName = "Banana";
			else if (eName == "Spectre(Clone)")
				eName = "Spectre";
			else if (eName == "Croc(Clone)")
				eName = "Croc";
			else if (eName == "Kovek(Clone)")
				eName = "Kovek";
			else if(eName == "BOB(Clone)")
				eName = "Bob";
				
			
			// add text			

			guiText.text += eName;
			guiText.text +=" kills: ";
			guiText.text += enemy.GetComponent<EnemyScript>().kills.ToString();
			guiText.text += "\n";
		}
	}
}
