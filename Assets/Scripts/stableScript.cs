/*
 * Runs the stable screen, where soldiers are bought with four resources. Start fetches building
 * levels, resource totals and research flags, sets the production and storage factors, and hides
 * devider images according to stable level and research. Update polls the time counter each frame,
 * turns it into produced amounts and caps them at storage. It then divides by the per-unit costs
 * shown in the cost texts to find how many of each soldier type are affordable, and feeds that to
 * the max labels and slider limits. The four purchase methods read the count the sliders copied
 * into the input fields and post the spending and the new soldiers; the reset methods zero a
 * slider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class stableScript : MonoBehaviour {

	/// <summary>
	/// Levels parsed in Start. stableBuildingLvl stays 0 until then, and the purchase methods check
	/// for that.
	/// </summary>
	float mainBuildingLvl;
	float woodBuildingLvl;
	float mudBuildingLvl;
	float mineBuildingLvl;
	float storeBuildingLvl;
	float farmBuildingLvl;
	float stableBuildingLvl;

	float woodValue;
	float storageValue;
	float ironValue;
	float mudValue;
	float farmValue;

	/// <summary>
	/// Time-endpoint counters, 0 until the first getTime reply arrives.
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
	/// The available amount is the second field plus the produced value minus the first. Purchases
	/// send the first field plus the cost back to the server.
	/// </summary>
	float wood2;
	float iron;
	float iron2;
	float mud;
	float mud2;
	float farm;
	float farm2;

	/// <summary>
	/// Per-unit costs of the first soldier type, one text per resource. Update and the purchase
	/// methods parse them with int.Parse, so they must hold plain digits without separators.
	/// </summary>
	public Text woodText;
	public Text ironText;
	public Text mudText;
	public Text farmText;

	/// <summary>
	/// Per-unit costs of the second type, read the same way.
	/// </summary>
	public Text woodSWText;
	public Text ironSWText;
	public Text mudSWText;
	public Text farmSWText;

	/// <summary>
	/// Per-unit costs of the third type, read the same way.
	/// </summary>
	public Text woodAXText;
	public Text ironAXText;
	public Text mudAXText;
	public Text farmAXText;

	/// <summary>
	/// Per-unit costs of the fourth type, read the same way.
	/// </summary>
	public Text woodARText;
	public Text ironARText;
	public Text mudARText;
	public Text farmARText;

	/// <summary>
	/// Hidden by Start according to the stable level and research flags.
	/// </summary>
	public Image devider1;
	public Image devider2;
	public Image devider3;
	public Image devider4;

	/// <summary>
	/// Each slider picks how many soldiers to buy. Update sets its maximum to the affordable count
	/// and copies its value into the matching input field.
	/// </summary>
	public Slider spearSlider;
	public Slider swordSlider;
	public Slider axeSlider;
	public Slider archerSlider;

	/// <summary>
	/// Overwritten from the sliders every frame, so the purchase methods read the rounded slider
	/// value.
	/// </summary>
	public InputField spearInput;
	public InputField swordInput;
	public InputField axeInput;
	public InputField archerInput;

	/// <summary>
	/// Labels for the affordable count, refreshed only while at least one unit is affordable.
	/// </summary>
	public Text maxSPSoldiers;
	public Text maxSWSoldiers;
	public Text maxAXSoldiers;
	public Text maxARSoldiers;

	IEnumerator Start()
	{
		//This part gets the stable building level
		string playerUsername = PlayerPrefs.GetString("username");
		string password = PlayerPrefs.GetString("password");
		WWWForm sentForm = new WWWForm();
		sentForm.AddField("playerUsername", playerUsername);
		sentForm.AddField("password", password);
		WWW getUrl = new WWW("https://game.example/cot/buildingsGet.php", sentForm);
		yield return getUrl;
		string sentFormResponse = getUrl.text;
		string[] values = sentFormResponse.Split(',');
		// With fewer than 20 fields, Start ends with every level at 0, so the purchase methods
		// return at once and no devider is hidden.
		if (values.Length < 20) yield break;
		// Index 8 holds the stable level.
		stableBuildingLvl = float.Parse (values [8]);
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

		//Opens soldier types depending on the stable lvl
		WWW getUrlS = new WWW("https://game.example/cot/soldiersGet.php", sentForm);
		yield return getUrlS;

		string sentFormResponseS = getUrlS.text;
		string[] valuesS = sentFormResponseS.Split(',');
		// The research flags need at least six fields. With fewer, Start stops after the factors
		// are set but before any devider is hidden.
		if (valuesS.Length < 6) yield break;
		float sw_researched = float.Parse (valuesS [0]);
		float ax_researched = float.Parse (valuesS [1]);
		float ar_researched = float.Parse (valuesS [2]);
		float lc_researched = float.Parse (valuesS [3]);
		float mc_researched = float.Parse (valuesS [4]);
		float hc_researched = float.Parse (valuesS [5]);

		// The ranges cover every level above 0 and below 31. devider1 is hidden throughout;
		// devider2 needs a level above 5 and lc_researched 1, devider3 a level above 10 and
		// hc_researched 1, devider4 a level above 20 and mc_researched 1. Example: level 12 with
		// only lc researched hides devider1 and devider2. Level 0, or 31 and above, hides nothing.
		if (stableBuildingLvl > 0 && stableBuildingLvl < 6) {
			devider1.gameObject.SetActive (false);
		} else if (stableBuildingLvl > 5 && stableBuildingLvl < 11) {
			devider1.gameObject.SetActive (false);
			if (lc_researched == 1) {
				devider2.gameObject.SetActive (false);
			}
		} else if (stableBuildingLvl > 10 && stableBuildingLvl < 21) {
			devider1.gameObject.SetActive (false);
			if (lc_researched == 1) {
				devider2.gameObject.SetActive (false);
			}
			if (hc_researched == 1) {
				devider3.gameObject.SetActive (false);
			}
		} else if (stableBuildingLvl > 20 && stableBuildingLvl < 31) {
			devider1.gameObject.SetActive (false);
			if (lc_researched == 1) {
				devider2.gameObject.SetActive (false);
			}
			if (hc_researched == 1) {
				devider3.gameObject.SetActive (false);
			}
			if (mc_researched == 1) {
				devider4.gameObject.SetActive (false);
			}
		}

	}

	/// <summary>
	/// Overwrites the counters only when the reply has at least four fields; Int32.Parse throws on
	/// a non-integer field, which ends the coroutine.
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
	/// Posts a soldier column name and a count; the reply is not read.
	/// </summary>
	IEnumerator updateSoldier(string soldiername, string soldierValue){
		WWWForm newSoldierValue = new WWWForm ();
		newSoldierValue.AddField ("soldiername", soldiername);
		newSoldierValue.AddField ("soldierValue", soldierValue);
		newSoldierValue.AddField ("addNegativeValue", string.Empty);
		WWW updateSoldierUrl = new WWW ("https://game.example/cot/updateSoldiers.php", newSoldierValue);
		yield return updateSoldierUrl;
	}

	void Update(){
		//Measures the resources in every table
		StartCoroutine ("getTime");
		// Production here divides by 60 twice: wood factor 1 with twood 3600 gives 30 * 1 / 60 /
		// 60 * 3600 = 30. A new getTime request starts on every frame, so these counters come from
		// whichever earlier request finished last.
		woodValue = (float)Math.Round (30 * woodProductionFactor / 60 / 60 * twood);
		ironValue = (float)Math.Round (30 * ironProductionFactor /60 / 60 * tiron);
		mudValue = (float)Math.Round (30 * mudProductionFactor / 60 / 60 * tmud);
		farmValue = (float)Math.Round (15 * farmProductionFactor / 60 / 60 * tfarm);
		storageValue = (float)Math.Round (1000 * storagelevelFactor);
		// Any available amount above storageValue is cut back by raising wood2 to storageValue +
		// wood and zeroing the produced value. The server copy is then updated and the timer
		// column reset.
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
		// Farm is capped at 15 times the farm factor, not at storageValue.
		if (farm2 + (farmValue - farm) > 15 * farmProductionFactor) {
			farm2 = 15 * farmProductionFactor + farm;
			farmValue = 0;
			StartCoroutine (updateResource ("farm2", Convert.ToString (farm2)));
			StartCoroutine (resetTime("farmTime"));
		}

		//Measures how many troops you can maximum build
		if (wood2 + (woodValue - wood) > float.Parse(woodText.text) && iron2 + (ironValue - iron) > float.Parse(ironText.text) && mud2 + (mudValue - mud) > float.Parse(mudText.text) && farm2 + (farmValue - farm) > float.Parse(farmText.text)) {
			maxSPSoldiers.text = Math.Round(Mathf.Min((wood2 + (woodValue - wood))/int.Parse(woodText.text), (iron2 + (ironValue - iron))/int.Parse(ironText.text), (mud2 + (mudValue - mud))/int.Parse(mudText.text), (farm2 + (farmValue - farm))/int.Parse(farmText.text))).ToString("#,#");
		}
		// The slider limit is set on every frame, even when nothing is affordable, so it can drop
		// to 0. The float amounts divided by the parsed integer costs give fractional ratios, and
		// the smallest one is rounded to the nearest whole number.
		spearSlider.maxValue = (float)Math.Round (Mathf.Min((wood2 + (woodValue - wood))/int.Parse(woodText.text), (iron2 + (ironValue - iron))/int.Parse(ironText.text), (mud2 + (mudValue - mud))/int.Parse(mudText.text), (farm2 + (farmValue - farm))/int.Parse(farmText.text)));
		// Copies the rounded slider value into the input field each frame, replacing anything
		// typed there.
		spearInput.text = Convert.ToString (Math.Round(spearSlider.value));

		// The same calculation for the second type, using the SW cost texts.
		if (wood2 + (woodValue - wood) > float.Parse(woodSWText.text) && iron2 + (ironValue - iron) > float.Parse(ironSWText.text) && mud2 + (mudValue - mud) > float.Parse(mudSWText.text) && farm2 + (farmValue - farm) > float.Parse(farmSWText.text)) {
			maxSWSoldiers.text = Math.Round(Mathf.Min((wood2 + (woodValue - wood))/int.Parse(woodSWText.text), (iron2 + (ironValue - iron))/int.Parse(ironSWText.text), (mud2 + (mudValue - mud))/int.Parse(mudSWText.text), (farm2 + (farmValue - farm))/int.Parse(farmSWText.text))).ToString("#,#");
		}
		swordSlider.maxValue = (float)Math.Round (Mathf.Min((wood2 + (woodValue - wood))/int.Parse(woodSWText.text), (iron2 + (ironValue - iron))/int.Parse(ironSWText.text), (mud2 + (mudValue - mud))/int.Parse(mudSWText.text), (farm2 + (farmValue - farm))/int.Parse(farmSWText.text)));
		swordInput.text = Convert.ToString (Math.Round(swordSlider.value));

		// The same calculation for the third type, using the AX cost texts.
		if (wood2 + (woodValue - wood) > float.Parse(woodAXText.text) && iron2 + (ironValue - iron) > float.Parse(ironAXText.text) && mud2 + (mudValue - mud) > float.Parse(mudAXText.text) && farm2 + (farmValue - farm) > float.Parse(farmAXText.text)) {
			maxAXSoldiers.text = Math.Round(Mathf.Min((wood2 + (woodValue - wood))/int.Parse(woodAXText.text), (iron2 + (ironValue - iron))/int.Parse(ironAXText.text), (mud2 + (mudValue - mud))/int.Parse(mudAXText.text), (farm2 + (farmValue - farm))/int.Parse(farmAXText.text))).ToString("#,#");
		}
		axeSlider.maxValue = (float)Math.Round (Mathf.Min((wood2 + (woodValue - wood))/int.Parse(woodAXText.text), (iron2 + (ironValue - iron))/int.Parse(ironAXText.text), (mud2 + (mudValue - mud))/int.Parse(mudAXText.text), (farm2 + (farmValue - farm))/int.Parse(farmAXText.text)));
		axeInput.text = Convert.ToString (Math.Round(axeSlider.value));

		// The same calculation for the fourth type, using the AR cost texts.
		if (wood2 + (woodValue - wood) > float.Parse(woodARText.text) && iron2 + (ironValue - iron) > float.Parse(ironARText.text) && mud2 + (mudValue - mud) > float.Parse(mudARText.text) && farm2 + (farmValue - farm) > float.Parse(farmARText.text)) {
			maxARSoldiers.text = Math.Round(Mathf.Min((wood2 + (woodValue - wood))/int.Parse(woodARText.text), (iron2 + (ironValue - iron))/int.Parse(ironARText.text), (mud2 + (mudValue - mud))/int.Parse(mudARText.text), (farm2 + (farmValue - farm))/int.Parse(farmARText.text))).ToString("#,#");
		}
		archerSlider.maxValue = (float)Math.Round (Mathf.Min((wood2 + (woodValue - wood))/int.Parse(woodARText.text), (iron2 + (ironValue - iron))/int.Parse(ironARText.text), (mud2 + (mudValue - mud))/int.Parse(mudARText.text), (farm2 + (farmValue - farm))/int.Parse(farmARText.text)));
		archerInput.text = Convert.ToString (Math.Round(archerSlider.value));
	}

	/// <summary>
	/// Buys the count shown in spearInput, and each resource must cover count times unit cost; e.g.
	/// 3 units at wood cost 50 need 150 available wood. On success it sends each spent total raised
	/// by that product (wood 100 becomes 250) and posts the count under the column name scout. The
	/// local fields are left unchanged, so Update keeps using the previous totals.
	/// </summary>
	public void upgradeSoldier(){
		if (stableBuildingLvl == 0) return; // the levels have not come from the server yet
		if ((wood2 + (woodValue - wood)) >= int.Parse (spearInput.text) * int.Parse(woodText.text) && (iron2 + (ironValue - iron)) >= int.Parse (spearInput.text) * int.Parse(ironText.text) && (mud2 + (mudValue - mud)) >= int.Parse (spearInput.text) * int.Parse(mudText.text) && (farm2 + (farmValue - farm)) >= int.Parse (spearInput.text) * int.Parse(farmText.text)) {
			StartCoroutine (updateResource ("wood", Convert.ToString (wood + int.Parse (spearInput.text) * int.Parse (woodText.text))));
			StartCoroutine (updateResource ("iron", Convert.ToString (iron + int.Parse (spearInput.text) * int.Parse (ironText.text))));
			StartCoroutine (updateResource ("mud", Convert.ToString (mud + int.Parse (spearInput.text) * int.Parse (mudText.text))));
			StartCoroutine (updateResource ("farm", Convert.ToString (farm + int.Parse (spearInput.text) * int.Parse (farmText.text))));
			StartCoroutine (updateSoldier ("scout", spearInput.text));
		}
	}

	/// <summary>
	/// Zeroes the first slider. The next Update copies 0 into spearInput, which is the count a
	/// purchase reads.
	/// </summary>
	public void resetSoldier(){
		spearSlider.value = 0;
	}

	/// <summary>
	/// The same purchase for the second type, using swordInput, the SW cost texts and the column
	/// name light_cav.
	/// </summary>
	public void upgradeSoldierSW(){
		if (stableBuildingLvl == 0) return; // the levels have not come from the server yet
		if ((wood2 + (woodValue - wood)) >= int.Parse (swordInput.text) * int.Parse(woodSWText.text) && (iron2 + (ironValue - iron)) >= int.Parse (swordInput.text) * int.Parse(ironSWText.text) && (mud2 + (mudValue - mud)) >= int.Parse (swordInput.text) * int.Parse(mudSWText.text) && (farm2 + (farmValue - farm)) >= int.Parse (swordInput.text) * int.Parse(farmSWText.text)) {
			StartCoroutine (updateResource ("wood", Convert.ToString (wood + int.Parse (swordInput.text) * int.Parse (woodSWText.text))));
			StartCoroutine (updateResource ("iron", Convert.ToString (iron + int.Parse (swordInput.text) * int.Parse (ironSWText.text))));
			StartCoroutine (updateResource ("mud", Convert.ToString (mud + int.Parse (swordInput.text) * int.Parse (mudSWText.text))));
			StartCoroutine (updateResource ("farm", Convert.ToString (farm + int.Parse (swordInput.text) * int.Parse (farmSWText.text))));
			StartCoroutine (updateSoldier ("light_cav", swordInput.text));
		}
	}

	/// <summary>
	/// Zeroes the second slider; Update then copies 0 into swordInput.
	/// </summary>
	public void resetSoldierSW(){
		swordSlider.value = 0;
	}

	/// <summary>
	/// The same purchase for the third type, using axeInput, the AX cost texts and the column name
	/// heavy_cav.
	/// </summary>
	public void upgradeSoldierAX(){
		if (stableBuildingLvl == 0) return; // the levels have not come from the server yet
		if ((wood2 + (woodValue - wood)) >= int.Parse (axeInput.text) * int.Parse(woodAXText.text) && (iron2 + (ironValue - iron)) >= int.Parse (axeInput.text) * int.Parse(ironAXText.text) && (mud2 + (mudValue - mud)) >= int.Parse (axeInput.text) * int.Parse(mudAXText.text) && (farm2 + (farmValue - farm)) >= int.Parse (axeInput.text) * int.Parse(farmAXText.text)) {
			StartCoroutine (updateResource ("wood", Convert.ToString (wood + int.Parse (axeInput.text) * int.Parse (woodAXText.text))));
			StartCoroutine (updateResource ("iron", Convert.ToString (iron + int.Parse (axeInput.text) * int.Parse (ironAXText.text))));
			StartCoroutine (updateResource ("mud", Convert.ToString (mud + int.Parse (axeInput.text) * int.Parse (mudAXText.text))));
			StartCoroutine (updateResource ("farm", Convert.ToString (farm + int.Parse (axeInput.text) * int.Parse (farmAXText.text))));
			StartCoroutine (updateSoldier ("heavy_cav", axeInput.text));
		}
	}

	/// <summary>
	/// Zeroes the third slider; Update then copies 0 into axeInput.
	/// </summary>
	public void resetSoldierAX(){
		axeSlider.value = 0;
	}

	/// <summary>
	/// The same purchase for the fourth type, using archerInput, the AR cost texts and the column
	/// name mount_cav.
	/// </summary>
	public void upgradeSoldierAR(){
		if (stableBuildingLvl == 0) return; // the levels have not come from the server yet
		if ((wood2 + (woodValue - wood)) >= int.Parse (archerInput.text) * int.Parse(woodARText.text) && (iron2 + (ironValue - iron)) >= int.Parse (archerInput.text) * int.Parse(ironARText.text) && (mud2 + (mudValue - mud)) >= int.Parse (archerInput.text) * int.Parse(mudARText.text) && (farm2 + (farmValue - farm)) >= int.Parse (archerInput.text) * int.Parse(farmARText.text)) {
			StartCoroutine (updateResource ("wood", Convert.ToString (wood + int.Parse (archerInput.text) * int.Parse (woodARText.text))));
			StartCoroutine (updateResource ("iron", Convert.ToString (iron + int.Parse (archerInput.text) * int.Parse (ironARText.text))));
			StartCoroutine (updateResource ("mud", Convert.ToString (mud + int.Parse (archerInput.text) * int.Parse (mudARText.text))));
			StartCoroutine (updateResource ("farm", Convert.ToString (farm + int.Parse (archerInput.text) * int.Parse (farmARText.text))));
			StartCoroutine (updateSoldier ("mount_cav", archerInput.text));
		}
	}

	/// <summary>
	/// Zeroes the fourth slider; Update then copies 0 into archerInput.
	/// </summary>
	public void resetSoldierAR(){
		archerSlider.value = 0;
	}
}
