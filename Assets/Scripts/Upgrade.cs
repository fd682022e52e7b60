/*
 * Drives the main building upgrade screen. Start fetches building levels and resource totals from
 * the server, derives the production, storage and price factors, and shows the upgrade price.
 * Update polls a time counter each frame and turns it into produced amounts. upgradeMainBuilding
 * combines those amounts with the fetched totals to cap resources at storage, check the price and
 * post the upgrade. All three share the fields filled in Start, so nothing is valid until that
 * first request completes, and until then every level stays 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class Upgrade : MonoBehaviour
{
	/// <summary>
	/// Levels stay 0 until Start has parsed the server reply.
	/// </summary>
	float mainBuildingLvl;
	float woodBuildingLvl;
	float mudBuildingLvl;
	float mineBuildingLvl;
	float storeBuildingLvl;
	float farmBuildingLvl;

	public Text mainBuildingText;
	public Text woodText;
	public Text ironText;
	public Text mudText;
	public Text farmText;

	/// <summary>
	/// Price multipliers; Start sets all three to 1.3 raised to the main building level.
	/// </summary>
	float levelFactor125;
	float levelFactor115;
	float levelFactor128;

	float woodValue;
	float storageValue;
	float ironValue;
	float mudValue;
	float farmValue;

	/// <summary>
	/// Counters from the time endpoint, one per resource; they stay 0 until the first getTime reply
	/// arrives.
	/// </summary>
	int twood;
	int tiron;
	int tmud;
	int tfarm;

	public float woodProductionFactor;
	public float ironProductionFactor;
	public float mudProductionFactor;
	public float farmProductionFactor;
	public float storagelevelFactor;

	//The float values of the resources before this building upgrade
	float wood;
	/// <summary>
	/// The available amount of a resource is the second field plus the produced value minus the
	/// first, e.g. wood2 + woodValue - wood. A purchase raises the first field on the server by the
	/// price paid.
	/// </summary>
	float wood2;
	float iron;
	float iron2;
	float mud;
	float mud2;
	float farm;
	float farm2;

	IEnumerator Start()
	{
		//This part gets the main building level for emty display
		string playerUsername = PlayerPrefs.GetString("username");
		string password = PlayerPrefs.GetString("password");
		WWWForm sentForm = new WWWForm();
		sentForm.AddField("playerUsername", playerUsername);
		sentForm.AddField("password", password);
		WWW getUrl = new WWW("https://game.example/cot/buildingsGet.php", sentForm);
		yield return getUrl;
		string sentFormResponse = getUrl.text;
		string[] values = sentFormResponse.Split(',');
		// A reply with fewer than 20 fields ends Start early and leaves every level and total at
		// 0. A non-numeric field makes float.Parse throw, which also ends the coroutine.
		if (values.Length < 20) yield break;
		mainBuildingLvl = float.Parse (values [0]);
		storeBuildingLvl = float.Parse (values [10]);
		woodBuildingLvl = float.Parse (values [1]);
		mudBuildingLvl = float.Parse (values [3]);
		mineBuildingLvl = float.Parse (values [2]);
		farmBuildingLvl = float.Parse (values [4]);
		//Gets the resources before this buildings upgrade
		wood = float.Parse (values [12]);
		wood2 = float.Parse (values [13]);
		iron = float.Parse (values [14]);
		iron2 = float.Parse (values [15]);
		mud = float.Parse (values [16]);
		mud2 = float.Parse (values [17]);
		farm = float.Parse (values [18]);
		farm2 = float.Parse (values [19]);
			
		//Calculates the level factor for all production buildings
		storagelevelFactor = (float)Math.Pow (1.23, storeBuildingLvl - 1);
		woodProductionFactor = (float)Math.Pow (1.16, woodBuildingLvl - 1);
		ironProductionFactor = (float)Math.Pow (1.16, mineBuildingLvl - 1);
		mudProductionFactor = (float)Math.Pow (1.16, mudBuildingLvl - 1);
		farmProductionFactor = (float)Math.Pow (1.2, farmBuildingLvl - 1);

		mainBuildingText.text = "Level " + mainBuildingLvl;

		//Calculate the level difference of the resource price
		levelFactor125 = (float)Math.Pow (1.3, mainBuildingLvl);
		levelFactor128 = (float)Math.Pow (1.3, mainBuildingLvl);
		levelFactor115 = (float)Math.Pow (1.3, mainBuildingLvl);

		//Display the resource price according to the level factor
		ironText.text = Math.Round(30 * levelFactor125).ToString("#,#");
		mudText.text = Math.Round(40 * levelFactor128).ToString("#,#");
		woodText.text = Math.Round(50 * levelFactor125).ToString("#,#");
		farmText.text = Math.Round(1 * levelFactor115).ToString("#,#");
	}

	/// <summary>
	/// Overwrites the four counters only when the reply has at least four fields; a shorter reply
	/// leaves the previous values.
	/// </summary>
	IEnumerator getTime()
	{
		WWW getTime = new WWW("https://game.example/cot/getTime.php");
		yield return getTime;
		string getTimeResponse = getTime.text;
		string[] valuesTime = getTimeResponse.Split(',');
		if (valuesTime.Length < 4) yield break;
		twood = Int32.Parse (valuesTime [0]);
		tiron = Int32.Parse (valuesTime [1]);
		tmud = Int32.Parse (valuesTime [2]);
		tfarm = Int32.Parse (valuesTime [3]);
	}

	/// <summary>
	/// Asks the server to reset the named timer column; the reply is not read.
	/// </summary>
	IEnumerator resetTime(string column)
	{
		WWWForm resetTimeForm = new WWWForm();
		resetTimeForm.AddField("reset", column);
		WWW resetTimeUrl = new WWW("https://game.example/cot/resetTime.php", resetTimeForm);
		yield return resetTimeUrl;
	}

	/// <summary>
	/// A new getTime request starts every frame, so the counters used here come from whichever
	/// earlier request finished last. Example: wood level 1 (factor 1) with twood 120 gives 30 / 60
	/// * 120 = 60 produced wood; storage level 1 gives storageValue 1000.
	/// </summary>
	void Update(){
		StartCoroutine ("getTime");
		woodValue = (float)Math.Round (30 * woodProductionFactor / 60 * twood);
		ironValue = (float)Math.Round (30 * ironProductionFactor /60 * tiron);
		mudValue = (float)Math.Round (30 * mudProductionFactor / 60 * tmud);
		farmValue = (float)Math.Round (15 * farmProductionFactor / 60 * tfarm);
		storageValue = (float)Math.Round (1000 * storagelevelFactor);
	}

	/// <summary>
	/// Posts a resource column name and its new value; the reply is not read.
	/// </summary>
	IEnumerator updateResource(string resourcename, string resourceValue){
		WWWForm newResourceValue = new WWWForm ();
		newResourceValue.AddField ("resourcename", resourcename);
		newResourceValue.AddField ("resourceValue", resourceValue);
		newResourceValue.AddField ("addNegativeValue", string.Empty);
		WWW updateResourceUrl = new WWW ("https://game.example/cot/updateResource.php", newResourceValue);
		yield return updateResourceUrl;
	}

	/// <summary>
	/// Sends the current main level plus one, so a level 3 building is stored as 4.
	/// </summary>
	IEnumerator updateBuilding()
	{
		string playerUsername = PlayerPrefs.GetString("username");
		string password = PlayerPrefs.GetString("password");
		float newBuildingLvl = mainBuildingLvl + 1;
		WWWForm updateForm = new WWWForm();
		updateForm.AddField("mainBuildingLvl", Convert.ToString(newBuildingLvl));
		updateForm.AddField("playerUsername", playerUsername);
		updateForm.AddField("password", password);
		WWW updateUrl = new WWW("https://game.example/cot/buildingsUpdate.php", updateForm);
		yield return updateUrl;
	}

	//Method to upgrade the building
	public void upgradeMainBuilding(){
		if (mainBuildingLvl == 0) return; // the levels have not come from the server yet
		// Caps wood at storage. With wood 100, wood2 900, woodValue 300 and storage 1000, the
		// available amount is 1100, so wood2 becomes 1100 and woodValue 0, leaving exactly 1000
		// available. The server copy is updated and the wood timer reset so that production
		// restarts from the cap.
		if (wood2 + (woodValue - wood) > storageValue) {
			wood2 = storageValue + wood;
			woodValue = 0;
			StartCoroutine (updateResource ("wood2", Convert.ToString (wood2)));
			StartCoroutine (resetTime("woodTime"));
		}
		if (iron2 + (ironValue - iron) > storageValue) {
			iron2 = storageValue + iron;
			ironValue = 0;
			StartCoroutine (updateResource ("iron2", Convert.ToString (iron2)));
			StartCoroutine (resetTime("ironTime"));
		}
		if (mud2 + (mudValue - mud) > storageValue) {
			mud2 = storageValue + mud;
			mudValue = 0;
			StartCoroutine (updateResource ("mud2", Convert.ToString (mud2)));
			StartCoroutine (resetTime("mudTime"));
		}
		// Farm uses its own cap of 15 times the farm factor instead of storageValue.
		if (farm2 + (farmValue - farm) > 15 * farmProductionFactor) {
			farm2 = 15 * farmProductionFactor + farm;
			farmValue = 0;
			StartCoroutine (updateResource ("farm2", Convert.ToString (farm2)));
			StartCoroutine (resetTime("farmTime"));
		}
		// Runs only when all four available amounts reach the rounded prices shown in Start. It
		// follows the caps above, so the capped amounts are the ones compared.
		if ((wood2 + (woodValue - wood)) >= Math.Round (50 * levelFactor125) && (iron2 + (ironValue - iron)) >= Math.Round (30 * levelFactor125) && (mud2 + (mudValue - mud)) >= Math.Round (40 * levelFactor128) && (farm2 + (farmValue - farm)) >= Math.Round (1 * levelFactor115)) {
			// The resource updates send the spent totals raised by each price, not the remaining
			// amounts. Each coroutine issues its request before the scene load below, and that
			// load reruns Start, which fetches everything again.
			StartCoroutine ("updateBuilding");
			StartCoroutine (updateResource ("wood", Convert.ToString (wood + Math.Round (50 * levelFactor125))));
			StartCoroutine (updateResource ("iron", Convert.ToString (iron + Math.Round (30 * levelFactor125))));
			StartCoroutine (updateResource ("mud", Convert.ToString (mud + Math.Round (40 * levelFactor128))));
			StartCoroutine (updateResource ("farm", Convert.ToString (farm + Math.Round (1 * levelFactor115))));
			SceneManager.LoadScene ("mb");
		}
		// Colours each price the player cannot cover in red. Nothing in this class sets the colour
		// back, so the red stays until the scene is loaded again.
		if (wood2 + (woodValue - wood) < Math.Round (50 * levelFactor125)) {
			woodText.color = Color.red;
		}
		if (iron2 + (ironValue - iron) < Math.Round (30 * levelFactor125)) {
			ironText.color = Color.red;
		}
		if (mud2 + (mudValue - mud) < Math.Round (40 * levelFactor128)) {
			mudText.color = Color.red;
		}
		if (farm2 + (farmValue - farm) < Math.Round (1 * levelFactor115)) {
			farmText.color = Color.red;
		}
	}
}
