using UnityEngine;
using System.Collections;   //For IEnumerators
using UnityEngine.UI;       //To access Canvas
using System.Collections.Generic;   //For Dictionaries
using System.IO;            //To write to files, for FileStreams and for Serialization

public class Serialization : MonoBehaviour {
	/// <summary>
	/// Shared by every SavingObjects instance; YesSave clears it before each save so records are
	/// not duplicated.
	/// </summary>
	public static List<myObj> goList = new List<myObj> ();
	/// <summary>
	/// Set while the save or load panel is open or a load is running; other scripts can read it to
	/// pause editing.
	/// </summary>
	public static bool saving;

	public GameObject SavePanel;
	public GameObject LoadPanel;

	// Use this for initialization
	void Start () {
		// A game chosen in the main menu's load list comes in as the current one: restore its layout.
		int chosen = SaveLoad.savedGames.IndexOf (GameSaved.current);
		if (chosen >= 0)
			Deserialize (chosen);
		else
			GameSaved.current = new GameSaved("MySavedGame");
	}

	/*START SAVING*/
	public void ClickedSaved() {
		saving = true;
		SavePanel.SetActive (true);
	}

	public void ClickedLoad() {
		// Opening the load panel also sets saving, which keeps edit actions blocked while the
		// panel is up.
		saving = true;
		LoadPanel.SetActive (true);
	}

	public void YesSave() {
		goList.Clear ();
		Serialize ();	//save
		SavePanel.SetActive (false);
	}

	public void NoSave() {
		SavePanel.SetActive (false);
		EditMode.hovering = false;
		saving = false;
	}

	public void YesLoad() {
		// Always loads the last entry in savedGames. With no saves the index is -1 and Deserialize
		// skips the load.
		Deserialize (SaveLoad.savedGames.Count-1);	//load
		LoadPanel.SetActive (false);
		saving = false;
	}

	public void NoLoad() {
		LoadPanel.SetActive (false);
		saving = false;
	}
	/*END SAVING */

	public void Serialize() 
	{
		GameObject[] allGo = FindObjectsOfType (typeof(GameObject)) as GameObject[];
		for (int i = 0; i < allGo.Length; i++) {
			// Same layer set as SavingObjects.types. Every object on these layers needs a
			// SavingObjects component, or GetComponent returns null and the call throws.
			if (allGo [i].layer == 11 || allGo [i].layer == 13 || allGo [i].layer == 14 ||
				allGo [i].layer == 15 || allGo [i].layer == 16 || allGo [i].layer == 17 || 
				allGo [i].layer == 18 || allGo [i].layer == 19 || allGo [i].layer == 20 || 
				allGo [i].layer == 21 || allGo [i].layer == 22 || allGo [i].layer == 23) 
			{
				allGo[i].GetComponent<SavingObjects> ().saveObject ();
			}
		}
		// 2. Set the var to our savedGame
		GameSaved.current.allObjects = goList;

		// 4. Save savedGames back to file
		SaveLoad.Save();
		saving = false;
	}

	//Destroy all previous existing walls
	public void ClearScene()
	{
		//cannot delete player and floor and ceiling
		GameObject[] allGo = FindObjectsOfType (typeof(GameObject)) as GameObject[];
		for (int i = 0; i < allGo.Length; i++) {
			if (allGo [i].layer == 11 || allGo [i].layer == 13 || allGo [i].layer == 14 ||
				allGo [i].layer == 15 || allGo [i].layer == 16 || allGo [i].layer == 17 || 
				allGo [i].layer == 18 || allGo [i].layer == 19 || allGo [i].layer == 20 || 
				allGo [i].layer == 21 || allGo [i].layer == 22 || allGo [i].layer == 23) 
			{
				// Destroy is deferred to the end of the frame, so the old objects still exist
				// while the new ones are instantiated.
				Destroy(allGo [i]);
			}
		}
	}

	public void Deserialize(int id) 
	{
		saving = true;
		SaveLoad.Load ();
		// SaveLoad.Load runs first so the Count check sees the saved games on disk.
		if (id >= 0 && SaveLoad.savedGames.Count > id) {
			ClearScene ();
			// 2. Set this var to that savedGame
			GameSaved.current = SaveLoad.savedGames[id]; //load the game in specific ID

			// 3. Load all objs of that saved game
			foreach (myObj o in GameSaved.current.allObjects) {
				// Rotation is applied separately as local Euler angles, after spawning with
				// identity rotation.
				GameObject newObj = (GameObject)Instantiate (Resources.Load (o.prefabName), new Vector3 (o.posX, o.posY, o.posZ), Quaternion.identity);
				newObj.transform.localEulerAngles = new Vector3 (o.rotX, o.rotY, o.rotZ);
				// Parenting after positioning keeps the saved world position. If the parent path
				// is missing, Find returns null and .transform throws.
				newObj.transform.parent = GameObject.Find (o.parent1 + "/" + o.parent2).transform;
			}
		}
		saving = false;
	}
		
}
