/*
 * Drives the barracks screen: on start it fetches the player's building levels, resource counters
 * and researched units from the game server, derives production and storage factors from the
 * levels, and uncovers the unit rows that the barracks level and research allow. Every frame,
 * Update requests production times and turns them into produced amounts. It also caps each
 * resource at its limit, writing the cap back to the server, and sizes the spearman, swordman,
 * axeman and archer sliders from the available stock. The upgrade handlers, wired to buttons,
 * check that the chosen count is affordable and then post the spent resources and the recruited
 * count. Availability is always the same expression: the second counter plus the produced amount
 * minus the first counter, so the figures mean nothing until Start has filled the counters.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class barracksScript : MonoBehaviour
{
	/// <summary>
	/// Building levels parsed in Start; barracksBuildingLvl staying 0 is what the upgrade handlers
	/// test to tell that no reply has been applied yet.
	/// </summary>
	float mainBuildingLvl;
	float woodBuildingLvl;
	float mudBuildingLvl;
	float mineBuildingLvl;
	float storeBuildingLvl;
	float farmBuildingLvl;
	float barracksBuildingLvl;

	/// <summary>
	/// Per-unit costs for the first row; the SW, AX and AR groups hold the same four costs for the
	/// other rows. The text must be a plain integer, because both float.Parse and int.Parse are
	/// applied to it.
	/// </summary>
	public Text woodText;
	public Text ironText;
	public Text mudText;
	public Text farmText;

	public Text woodSWText;
	public Text ironSWText;
	public Text mudSWText;
	public Text farmSWText;

	public Text woodAXText;
	public Text ironAXText;
	public Text mudAXText;
	public Text farmAXText;

	public Text woodARText;
	public Text ironARText;
	public Text mudARText;
	public Text farmARText;

	/// <summary>
	/// Produced amounts and the storage cap, recomputed by Update every frame.
	/// </summary>
	private float woodValue;
	private float storageValue;

	private float ironValue;
	private float mudValue;
	private float farmValue;

	/// <summary>
	/// Production times from the getTime reply; they start at 0, so produced amounts are 0 until a
	/// reply lands.
	/// </summary>
	private int twood;
	private int tiron;
	private int tmud;
	private int tfarm;

	/// <summary>
	/// Covers over the unit rows, hidden in Start as level and research unlock each row.
	/// </summary>
	public Image devider1;
	public Image devider2;
	public Image devider3;
	public Image devider4;

	/// <summary>
	/// Multipliers derived in Start from building levels; Update scales the base rates and storage
	/// by them.
	/// </summary>
	public float woodProductionFactor;
	public float ironProductionFactor;
	public float mudProductionFactor;
	public float farmProductionFactor;
	public float storagelevelFactor;

	//resources
	private float wood;
	/// <summary>
	/// Each resource has two server counters: Update treats the second plus the produced amount
	/// minus the first as available, so raising the first spends and raising the second stores.
	/// </summary>
	private float wood2;
	private float iron;
	private float iron2;
	private float mud;
	private float mud2;
	private float farm;
	private float farm2;

	//sliders
	public Slider spearSlider;
	public Slider swordSlider;
	public Slider axeSlider;
	public Slider archerSlider;

	//input
	public InputField spearInput;
	public InputField swordInput;
	public InputField axeInput;
	public InputField archerInput;

	//max soldiers needed
	public Text maxSPSoldiers;
	public Text maxSWSoldiers;
	public Text maxAXSoldiers;
	public Text maxARSoldiers;

/// <summary>
/// Runs once as a coroutine, making two form posts in sequence with the stored credentials. A reply
/// with too few comma-separated fields ends it early, leaving every level, counter and factor at 0
/// and every cover shown.
/// </summary>
IEnumerator Start()
	{
		//get the buildings
		string playerUsername = PlayerPrefs.GetString ("username");
		string password = PlayerPrefs.GetString ("password");

		WWWForm sentForm = new WWWForm ();
		sentForm.AddField ("playerUsername", playerUsername);
		sentForm.AddField ("password", password);


		WWW getUrl = new WWW ("https://game-server.example/cot/buildingsGet.php", sentForm);
		yield return getUrl;

		//get the list of buildings
		string sentFormResponse = getUrl.text;

		//split the lvls in array
		string[] values = sentFormResponse.Split (',');
		// The highest index read below is 19, so at least 20 fields are required.
		if (values.Length < 20) yield break;

		//convert the array in integer so we can compare it
		barracksBuildingLvl = float.Parse (values [7]);

		// Fields are read by fixed position: 1 to 4 are the wood, mine, mud and farm buildings, 7
		// the barracks, 10 storage, and 12 to 19 the four counter pairs.
		storeBuildingLvl = float.Parse (values [10]);
		woodBuildingLvl = float.Parse (values [1]);
		mudBuildingLvl = float.Parse (values [3]);
		mineBuildingLvl = float.Parse (values [2]);
		farmBuildingLvl = float.Parse (values [4]);

		wood = float.Parse(values[12]);
		wood2 = float.Parse (values [13]);
		iron = float.Parse(values [14]);
		iron2 = float.Parse (values [15]);
		mud = float.Parse(values [16]);
		mud2 = float.Parse(values [17]);
		farm = float.Parse(values [18]);
		farm2 = float.Parse(values [19]);

		//calculating production today
		storagelevelFactor = (float)Math.Pow (1.23, storeBuildingLvl - 1);
		// Each factor is base^(level−1), so level 1 gives 1; wood at level 3 gives 1.16² ≈ 1.3456,
		// and storage at level 2 gives 1.23. A level of 0 gives a factor below 1, not 0.
		woodProductionFactor = (float)Math.Pow (1.16, woodBuildingLvl - 1);
		ironProductionFactor = (float)Math.Pow (1.16, mineBuildingLvl - 1);
		mudProductionFactor = (float)Math.Pow (1.16, mudBuildingLvl - 1);
		farmProductionFactor = (float)Math.Pow (1.2, farmBuildingLvl - 1);

		//get soldiers researched

		WWW getUrlS = new WWW ("https://game-server.example/cot/soldiersGet.php", sentForm);
		// The same form, credentials included, is reused for the soldiers request.
		yield return getUrlS;

		//get the list of soldiers researched 
		string sentFormResponseS = getUrlS.text;

		//split the lvls in array
		string[] valuesS = sentFormResponseS.Split (',');
		if (valuesS.Length < 6) yield break;

		//convert the array in integer so we can compare it
		float sw_researched =int.Parse(valuesS [0]);
		// Research flags are compared with 1 below; any other value keeps that row covered.
		float ax_researched =int.Parse(valuesS [1]);
		float ar_researched =int.Parse(valuesS [2]);
		float lc_researched =int.Parse(valuesS [3]);
		float mc_researched =int.Parse(valuesS [4]);
		float hc_researched =int.Parse(valuesS [5]);

		// Level bands are cumulative: 1–5 uncover row one, 6–10 can add row two, 11–20 row three
		// and 21–30 row four, each extra row needing its research flag. Level 0 or above 30
		// matches no band, so all covers stay.
		if(barracksBuildingLvl >0 && barracksBuildingLvl <6)
		{
			devider1.gameObject.SetActive (false);
		}
		else if(barracksBuildingLvl >5 && barracksBuildingLvl <11)
		{
			devider1.gameObject.SetActive (false);

			if (sw_researched == 1) {
				devider2.gameObject.SetActive (false);
			}
		}
		else if(barracksBuildingLvl >10 && barracksBuildingLvl <21)
		{
			devider1.gameObject.SetActive (false);
			if (sw_researched == 1) {
				devider2.gameObject.SetActive (false);
			}
			if (ax_researched == 1) {
				devider3.gameObject.SetActive (false);
			}
		}
		else if(barracksBuildingLvl >20 && barracksBuildingLvl <31)
		{
			devider1.gameObject.SetActive (false);
			if (sw_researched == 1) {
				devider2.gameObject.SetActive (false);
			}
			if (ax_researched == 1) {
				devider3.gameObject.SetActive (false);
			}
			if (ar_researched == 1) {
				devider4.gameObject.SetActive (false);
			}
		}
	}

/// <summary>
/// Fetches the four production times without credentials and stores them in reply order: wood,
/// iron, mud, farm. A reply with fewer than four fields keeps the previous values.
/// </summary>
IEnumerator getTime()
	{
		WWW getTime = new WWW ("https://game-server.example/cot/getTime.php");
		yield return getTime;

		string getTimeResponse = getTime.text;
		string[] valuesTime = getTimeResponse.Split (',');
		if (valuesTime.Length < 4) yield break;

		twood = int.Parse (valuesTime [0]);
		tiron = int.Parse (valuesTime [1]);
		tmud = int.Parse (valuesTime [2]);
		tfarm = int.Parse (valuesTime [3]);

	}

/// <summary>
/// Posts the name of a time column; Update calls it together with writing a capped counter.
/// </summary>
IEnumerator resetTime(string column)
	{
		WWWForm resetTimeForm = new WWWForm();
		resetTimeForm.AddField ("reset", column);

		WWW resetTimeUrl = new WWW ("https://game-server.example/cot/resetTime.php", resetTimeForm);
		yield return resetTimeUrl;
	}

/// <summary>
/// Writes one resource counter by name; the value travels as text, so callers convert numbers with
/// Convert.ToString. The reply is not read.
/// </summary>
IEnumerator updateResource(string resourcename, string resourceValue)
	{
		WWWForm newResourceValue = new WWWForm ();
		newResourceValue.AddField ("resourcename", resourcename);
		newResourceValue.AddField ("resourceValue", resourceValue);
		newResourceValue.AddField ("addNegativeValue", string.Empty);

		WWW updateResourceUrl = new WWW ("https://game-server.example/cot/updateResource.php", newResourceValue);
		yield return updateResourceUrl;
	}

/// <summary>
/// Posts a unit name and the count text taken straight from an input field; the reply is not read.
/// </summary>
IEnumerator updateSoldier(string soldiername, string soldierValue)
	{
		WWWForm newSoldierValue = new WWWForm ();
		newSoldierValue.AddField ("soldiername", soldiername);
		newSoldierValue.AddField ("soldierValue", soldierValue);
		newSoldierValue.AddField ("addNegativeValue", string.Empty);

		WWW updateSoldierUrl = new WWW ("https://game-server.example/cot/updateSoldiers.php", newSoldierValue);
		yield return updateSoldierUrl;
	}

/// <summary>
/// Recomputes everything from the fields each frame, so the displayed figures follow the latest
/// completed time reply.
/// </summary>
void Update ()
	{

		// A new time request starts every frame; it completes later, so the lines below use t
		// values from whichever earlier reply finished last.
		StartCoroutine ("getTime");

		// Base hourly rates (30 for wood, iron and mud, 15 for farm) are scaled by the factor,
		// divided by 3600 and multiplied by the time. Example: wood factor 1 and twood 7200 give
		// 30 / 3600 × 7200 = 60.
		woodValue = Mathf.Round(30 * woodProductionFactor / 60 / 60 * twood);
				ironValue = Mathf.Round(30 * ironProductionFactor / 60 / 60 * tiron);
				mudValue = Mathf.Round(30 * mudProductionFactor / 60 / 60 * tmud);
				farmValue = Mathf.Round(15 * farmProductionFactor / 60 / 60 * tfarm);
				// Cap for wood, iron and mud: 1000 at storage level 1, and Mathf.Round(1230) =
				// 1230 at level 2.
				storageValue = Mathf.Round(1000 * storagelevelFactor);


				// Over the cap, the second counter becomes cap plus first counter and the produced
				// amount is zeroed, so availability equals the cap exactly. With cap 1000 and wood
				// 200, wood2 becomes 1200 and availability is 1200 − 200 = 1000.
				if (wood2 + (woodValue - wood) > storageValue)
		{
			wood2 = storageValue + wood;
			woodValue = 0;
			StartCoroutine (updateResource ("wood2", Convert.ToString(wood2)));
			StartCoroutine (resetTime ("woodTime"));
		}
		if (iron2 + (ironValue - iron) > storageValue)
		{
			iron2 = storageValue + iron;
			ironValue = 0;
			StartCoroutine (updateResource ("iron2", Convert.ToString(iron2)));
			StartCoroutine (resetTime ("ironTime"));
		}
		if (mud2 + (mudValue - mud) > storageValue) 
		{
			mud2 = storageValue + mud;
			mudValue = 0;
			StartCoroutine (updateResource ("mud2", Convert.ToString(mud2)));
			StartCoroutine (resetTime ("mudTime"));
		}
		// Farm is capped at 15 × farm factor instead of the storage value, unrounded; at farm
		// level 1 the cap is 15.
		if (farm2 + (farmValue - farm) > 15 * farmProductionFactor) 
		{
			farm2 = 15*farmProductionFactor + farm;
			farmValue = 0;
			StartCoroutine (updateResource ("farm2", Convert.ToString(farm2)));
			StartCoroutine (resetTime ("farmTime"));
		}


		// The label changes only when every resource strictly exceeds one unit's cost, so the
		// rounded result is at least 1 and "#,#" never formats 0. The count is the smallest
		// available-to-cost ratio: 500, 300, 400, 60 against 50, 30, 10, 10 give 10, 10, 40, 6, so
		// 6.
		if (wood2 + (woodValue - wood) > float.Parse(woodText.text) && iron2 + (ironValue - iron) > float.Parse(ironText.text) && mud2 + (mudValue - mud) > float.Parse(mudText.text) && farm2 + (farmValue - farm) > float.Parse(farmText.text)) {
			maxSPSoldiers.text = Mathf.Round (Mathf.Min ((wood2 + (woodValue - wood)) / int.Parse (woodText.text), (iron2 + (ironValue - iron)) / int.Parse (ironText.text), (mud2 + (mudValue - mud)) / int.Parse (mudText.text), (farm2 + (farmValue - farm)) / int.Parse (farmText.text))).ToString ("#,#");
		}
		// The slider limit is set without that check, so when any ratio is under 0.5, rounding
		// makes the limit 0.
		spearSlider.maxValue = Mathf.Round (Mathf.Min ((wood2 + (woodValue - wood)) / int.Parse (woodText.text), (iron2 + (ironValue - iron)) / int.Parse (ironText.text), (mud2 + (mudValue - mud)) / int.Parse (mudText.text), (farm2 + (farmValue - farm)) / int.Parse (farmText.text)));
		// The slider is copied into the input every frame, so typed text is overwritten; the
		// upgrade handlers read this text.
		spearInput.text = Convert.ToString (Mathf.Round(spearSlider.value));

		// Sword row, same logic with the SW cost texts.
		if (wood2 + (woodValue - wood) > float.Parse(woodSWText.text) && iron2 + (ironValue - iron) > float.Parse(ironSWText.text) && mud2 + (mudValue - mud) > float.Parse(mudSWText.text) && farm2 + (farmValue - farm) > float.Parse(farmSWText.text)) {
			maxSWSoldiers.text = Mathf.Round (Mathf.Min ((wood2 + (woodValue - wood)) / int.Parse (woodSWText.text), (iron2 + (ironValue - iron)) / int.Parse (ironSWText.text), (mud2 + (mudValue - mud)) / int.Parse (mudSWText.text), (farm2 + (farmValue - farm)) / int.Parse (farmSWText.text))).ToString ("#,#");
		}
		swordSlider.maxValue = Mathf.Round (Mathf.Min ((wood2 + (woodValue - wood)) / int.Parse (woodSWText.text), (iron2 + (ironValue - iron)) / int.Parse (ironSWText.text), (mud2 + (mudValue - mud)) / int.Parse (mudSWText.text), (farm2 + (farmValue - farm)) / int.Parse (farmSWText.text)));
		swordInput.text = Convert.ToString (Mathf.Round(swordSlider.value));



		// Axe row, same logic with the AX cost texts.
		if (wood2 + (woodValue - wood) > float.Parse(woodAXText.text) && iron2 + (ironValue - iron) > float.Parse(ironAXText.text) && mud2 + (mudValue - mud) > float.Parse(mudAXText.text) && farm2 + (farmValue - farm) > float.Parse(farmAXText.text)) {
			maxAXSoldiers.text = Mathf.Round (Mathf.Min ((wood2 + (woodValue - wood)) / int.Parse (woodAXText.text), (iron2 + (ironValue - iron)) / int.Parse (ironAXText.text), (mud2 + (mudValue - mud)) / int.Parse (mudAXText.text), (farm2 + (farmValue - farm)) / int.Parse (farmAXText.text))).ToString ("#,#");
		}
		axeSlider.maxValue = Mathf.Round (Mathf.Min ((wood2 + (woodValue - wood)) / int.Parse (woodAXText.text), (iron2 + (ironValue - iron)) / int.Parse (ironAXText.text), (mud2 + (mudValue - mud)) / int.Parse (mudAXText.text), (farm2 + (farmValue - farm)) / int.Parse (farmAXText.text)));
		axeInput.text = Convert.ToString (Mathf.Round(axeSlider.value));

		// Archer row, same logic with the AR cost texts.
		if (wood2 + (woodValue - wood) > float.Parse(woodARText.text) && iron2 + (ironValue - iron) > float.Parse(ironARText.text) && mud2 + (mudValue - mud) > float.Parse(mudARText.text) && farm2 + (farmValue - farm) > float.Parse(farmARText.text)) {
			maxARSoldiers.text = Mathf.Round (Mathf.Min ((wood2 + (woodValue - wood)) / int.Parse (woodARText.text), (iron2 + (ironValue - iron)) / int.Parse (ironARText.text), (mud2 + (mudValue - mud)) / int.Parse (mudARText.text), (farm2 + (farmValue - farm)) / int.Parse (farmARText.text))).ToString ("#,#");
		}
		archerSlider.maxValue = Mathf.Round (Mathf.Min ((wood2 + (woodValue - wood)) / int.Parse (woodARText.text), (iron2 + (ironValue - iron)) / int.Parse (ironARText.text), (mud2 + (mudValue - mud)) / int.Parse (mudARText.text), (farm2 + (farmValue - farm)) / int.Parse (farmARText.text)));
		archerInput.text = Convert.ToString (Mathf.Round(archerSlider.value));

	}

/// <summary>
/// Button handler for spearmen; the count comes from the input text and must parse as an integer.
/// </summary>
public void upgradeSoldier()
	{
		if (barracksBuildingLvl == 0) return; // the levels have not come from the server yet
		// Each resource must cover count × unit cost; this uses ≥, unlike the label check, so
		// spending exactly the available stock passes.
		if (wood2 +(woodValue - wood)>=int.Parse (spearInput.text) * int.Parse(woodText.text) && iron2 + (ironValue - iron)>=int.Parse (spearInput.text) * int.Parse(ironText.text) && mud2 + (mudValue - mud)>=int.Parse (spearInput.text) * int.Parse(mudText.text) && farm2 + (farmValue - farm)>=int.Parse (spearInput.text) * int.Parse(farmText.text)) {
			// Spending raises each first counter by the cost: 5 spearmen at wood cost 50 with wood
			// 200 post 450. Only the server counters change; the local fields keep their values
			// from Start.
			StartCoroutine (updateResource ("wood", Convert.ToString (wood + int.Parse (spearInput.text) * int.Parse (woodText.text))));
			StartCoroutine (updateResource ("iron", Convert.ToString (iron + int.Parse (spearInput.text) * int.Parse (ironText.text))));
			StartCoroutine (updateResource ("mud", Convert.ToString (mud + int.Parse (spearInput.text) * int.Parse (mudText.text))));
			StartCoroutine (updateResource ("farm", Convert.ToString (farm + int.Parse (spearInput.text) * int.Parse (farmText.text))));

			// The four resource posts and this one start together and run independently.
			StartCoroutine (updateSoldier ("spearman", spearInput.text));
		}
	}

/// <summary>
/// Sets the slider to 0; the next Update copies that into the input.
/// </summary>
public void resetSoldier()
	{
		spearSlider.value = 0;
	}
/// <summary>
/// Same as upgradeSoldier, using the sword input and SW costs and posting swordman.
/// </summary>
public void upgradeSoldierSW()
	{
		if (barracksBuildingLvl == 0) return; // the levels have not come from the server yet
		if (wood2 +(woodValue - wood)>=int.Parse (swordInput.text) * int.Parse(woodSWText.text) && iron2 + (ironValue - iron)>=int.Parse (swordInput.text) * int.Parse(ironSWText.text) && mud2 + (mudValue - mud)>=int.Parse (swordInput.text) * int.Parse(mudSWText.text) && farm2 + (farmValue - farm)>=int.Parse (swordInput.text) * int.Parse(farmSWText.text)) {
			StartCoroutine (updateResource ("wood", Convert.ToString (wood + int.Parse (swordInput.text) * int.Parse (woodSWText.text))));
			StartCoroutine (updateResource ("iron", Convert.ToString (iron + int.Parse (swordInput.text) * int.Parse (ironSWText.text))));
			StartCoroutine (updateResource ("mud", Convert.ToString (mud + int.Parse (swordInput.text) * int.Parse (mudSWText.text))));
			StartCoroutine (updateResource ("farm", Convert.ToString (farm + int.Parse (swordInput.text) * int.Parse (farmSWText.text))));

			StartCoroutine (updateSoldier ("swordman", swordInput.text));
		}
	}
/// <summary>
/// Sets the sword slider to 0; Update carries it into the sword input.
/// </summary>
public void resetSoldierSW()
	{
		swordSlider.value = 0;
	}
/// <summary>
/// Same as upgradeSoldier, using the axe input and AX costs and posting axeman.
/// </summary>
public void upgradeSoldierAX()
	{
		if (barracksBuildingLvl == 0) return; // the levels have not come from the server yet
		if (wood2 +(woodValue - wood)>=int.Parse (axeInput.text) * int.Parse(woodAXText.text) && iron2 + (ironValue - iron)>=int.Parse (axeInput.text) * int.Parse(ironAXText.text) && mud2 + (mudValue - mud)>=int.Parse (axeInput.text) * int.Parse(mudAXText.text) && farm2 + (farmValue - farm)>=int.Parse (axeInput.text) * int.Parse(farmAXText.text)) {
			StartCoroutine (updateResource ("wood", Convert.ToString (wood + int.Parse (axeInput.text) * int.Parse (woodAXText.text))));
			StartCoroutine (updateResource ("iron", Convert.ToString (iron + int.Parse (axeInput.text) * int.Parse (ironAXText.text))));
			StartCoroutine (updateResource ("mud", Convert.ToString (mud + int.Parse (axeInput.text) * int.Parse (mudAXText.text))));
			StartCoroutine (updateResource ("farm", Convert.ToString (farm + int.Parse (axeInput.text) * int.Parse (farmAXText.text))));

			StartCoroutine (updateSoldier ("axeman", axeInput.text));
		}
	}
/// <summary>
/// Sets the axe slider to 0; Update carries it into the axe input.
/// </summary>
public void resetSoldierAX()
	{
		axeSlider.value = 0;
	}
/// <summary>
/// Same as upgradeSoldier, using the archer input and AR costs and posting archer.
/// </summary>
public void upgradeSoldierAR()
	{
		if (barracksBuildingLvl == 0) return; // the levels have not come from the server yet
		if (wood2 +(woodValue - wood)>=int.Parse (archerInput.text) * int.Parse(woodARText.text) && iron2 + (ironValue - iron)>=int.Parse (archerInput.text) * int.Parse(ironARText.text) && mud2 + (mudValue - mud)>=int.Parse (archerInput.text) * int.Parse(mudARText.text) && farm2 + (farmValue - farm)>=int.Parse (archerInput.text) * int.Parse(farmARText.text)) {
			StartCoroutine (updateResource ("wood", Convert.ToString (wood + int.Parse (archerInput.text) * int.Parse (woodARText.text))));
			StartCoroutine (updateResource ("iron", Convert.ToString (iron + int.Parse (archerInput.text) * int.Parse (ironARText.text))));
			StartCoroutine (updateResource ("mud", Convert.ToString (mud + int.Parse (archerInput.text) * int.Parse (mudARText.text))));
			StartCoroutine (updateResource ("farm", Convert.ToString (farm + int.Parse (archerInput.text) * int.Parse (farmARText.text))));

			StartCoroutine (updateSoldier ("archer", archerInput.text));
		}
	}
/// <summary>
/// Sets the archer slider to 0; Update carries it into the archer input.
/// </summary>
public void resetSoldierAR()
	{
		archerSlider.value = 0;
	}



}
