/*
 * Shows the cost of the next smith level and raises the level when all four resources cover it.
 * Start posts the saved credentials, parses levels and resource pairs from a comma-separated
 * reply, and derives storage, production and cost factors. Update polls a time service every frame
 * for per-resource counters and turns them into accrued amounts. upgradeMainBuilding, called from
 * the UI, clamps each resource to its cap and compares against the costs. If all four are met, it
 * posts the new level and spent totals and reloads the scene. Until Start's reply is parsed, all
 * shared fields are 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpgradeSmith : MonoBehaviour {

	/// <summary>
	/// Levels from the reply; smithBuildingLvl at 0 means the reply has not been parsed, and
	/// upgradeMainBuilding returns early.
	/// </summary>
	private float mainBuildingLvl;
	private float woodBuildingLvl;
	private float mudBuildingLvl;
	private float mineBuildingLvl;
	private float storeBuildingLvl;
	private float farmBuildingLvl;
	private float smithBuildingLvl;

	public Text smithLevelText;
	public Text woodText;
	public Text ironText;
	public Text mudText;
	public Text farmText;

	/// <summary>
	/// Multipliers for the current smith level; levelFactor115 is computed with 1.25, the same base
	/// as levelFactor125.
	/// </summary>
	private float levelFactor125;
	private float levelFactor115;
	private float levelFactor128;

	/// <summary>
	/// Accrued amounts and the storage cap, recomputed each frame by Update.
	/// </summary>
	private float woodValue;
	private float storageValue;
	private float ironValue;
	private float mudValue;
	private float farmValue;

	private int twood;
	private int tiron;
	private int tmud;
	private int tfarm;

	public float woodProductionFactor;
	public float ironProductionFactor;
	public float mudProductionFactor;
	public float farmProductionFactor;
	public float storagelevelFactor;
	
	/// <summary>
	/// Pairs where available = x2 + accrued - x; costs are paid by raising x, caps are applied by
	/// setting x2.
	/// </summary>
	private float wood;
	private float wood2;
	private float iron;
	private float iron2;
	private float mud;
	private float mud2;
	private float farm;
	private float farm2;

	IEnumerator Start() {
		string playerUsername = PlayerPrefs.GetString ("username");
		string password = PlayerPrefs.GetString ("password");

		WWWForm sentForm = new WWWForm();
		sentForm.AddField("playerUsername", playerUsername);
		sentForm.AddField("password", password);

		WWW getUrl = new WWW("https://game-server.example/cot/buildingsGet.php", sentForm);
		yield return getUrl;
		string sentFormResponse = getUrl.text;
		string[] values = sentFormResponse.Split(',');
		// Needs at least 20 fields; otherwise every field stays 0 and no upgrade can start.
		if (values.Length < 20) yield break;

		// Field 5 is the smith level, 0-4 and 10 the other levels, and 12-19 the resource pairs.
		// float.Parse throws on a non-number, which ends the coroutine part-way.
		mainBuildingLvl = float.Parse(values[0]);
		storeBuildingLvl = float.Parse(values[10]);
		smithBuildingLvl = float.Parse(values[5]);
		woodBuildingLvl = float.Parse(values[1]);
		mudBuildingLvl = float.Parse(values[3]);
		mineBuildingLvl = float.Parse(values[2]);
		farmBuildingLvl = float.Parse (values [4]);

		wood = float.Parse(values[12]);
		wood2 = float.Parse(values[13]);
		iron = float.Parse(values[14]);
		iron2 = float.Parse(values[15]);
		mud = float.Parse(values[16]);
		mud2 = float.Parse(values[17]);
		farm = float.Parse(values[18]);
		farm2 = float.Parse(values[19]);
		
		// The storage factor is 1 at level 1, so the cap is round(1000 * 1) = 1000 until storage
		// is raised.
		storagelevelFactor = (float)System.Math.Pow(1.23, (storeBuildingLvl-1));
		woodProductionFactor = (float)System.Math.Pow(1.16, (woodBuildingLvl-1));
		ironProductionFactor = (float)System.Math.Pow(1.16, (mineBuildingLvl-1));
		mudProductionFactor = (float)System.Math.Pow(1.16, (mudBuildingLvl-1));
		farmProductionFactor = (float)System.Math.Pow(1.20, (farmBuildingLvl - 1));
		
		smithLevelText.text = "Level " + smithBuildingLvl;
		// Level 1: iron round(300) = 300, mud round(230.4) = 230, wood round(275) = 275, farm
		// round(1.25) = 1. Level 2: 375, 295, 344 (343.75 rounded) and 2.
		levelFactor125 = (float)System.Math.Pow(1.25, smithBuildingLvl);
		levelFactor128 = (float)System.Math.Pow(1.28, smithBuildingLvl);
		levelFactor115 = (float)System.Math.Pow(1.25, smithBuildingLvl);
		ironText.text = System.Math.Round(240 * levelFactor125).ToString("#,#");
		mudText.text = System.Math.Round(180 * levelFactor128).ToString("#,#");
		woodText.text = System.Math.Round(220 * levelFactor125).ToString("#,#");
		farmText.text = System.Math.Round(1 * levelFactor115).ToString("#,#");
	}

	/// <summary>
	/// Keeps the old counters if the reply has fewer than four fields.
	/// </summary>
	IEnumerator getTime() {
		
		WWW getTime = new WWW("https://game-server.example/cot/getTime.php");
		yield return getTime;
		string getTimeResponse = getTime.text;
		
		string[] valuesTime = getTimeResponse.Split(',');
		if (valuesTime.Length < 4) yield break;
		
		twood = int.Parse(valuesTime[0]);
		tiron = int.Parse(valuesTime[1]);
		tmud = int.Parse(valuesTime[2]);
		tfarm = int.Parse (valuesTime [3]);
	}
	
	/// <summary>
	/// Resets the named counter column on the server after a clamp.
	/// </summary>
	IEnumerator resetTime(string column) {
		
		WWWForm resetTimeForm = new WWWForm();
		resetTimeForm.AddField("reset", column);
		
		WWW resetTimeUrl = new WWW("https://game-server.example/cot/resetTime.php", resetTimeForm);
		yield return resetTimeUrl;
	}
	
	void Update() {
		// A request is started every frame; this frame's calculation uses counters from an earlier
		// finished request.
		StartCoroutine("getTime");
		
		// Hourly rate over 60 times the counter; at factor 1 a counter of 30 yields round(15) = 15
		// wood. Farm begins from 15.
		woodValue = (float)System.Math.Round(30 * woodProductionFactor / 60 * (float)twood);
		ironValue = (float)System.Math.Round(30 * ironProductionFactor / 60 * (float)tiron);
		mudValue = (float)System.Math.Round(30 * mudProductionFactor / 60 * (float)tmud);
		farmValue = (float)System.Math.Round(15 * farmProductionFactor / 60 * (float)tfarm);
		storageValue = (float)System.Math.Round(1000 * storagelevelFactor);
	}
	
	/// <summary>
	/// Posts a resource column and its complete new value.
	/// </summary>
	IEnumerator updateResource (string resourcename, string resourceValue) {
		WWWForm newResourceValue = new WWWForm();
		newResourceValue.AddField("resourcename", resourcename);
		newResourceValue.AddField("resourceValue", resourceValue);
		newResourceValue.AddField("addNegativeValue", string.Empty);
		
		WWW updateResourceUrl = new WWW("https://game-server.example/cot/updateResource.php", newResourceValue);
		yield return updateResourceUrl;
	}
	
	/// <summary>
	/// Posts smithBuildingLvl + 1 under that field name, with the saved credentials.
	/// </summary>
	IEnumerator updateBuilding() {
		
		string playerUsername = PlayerPrefs.GetString ("username");
		string password = PlayerPrefs.GetString ("password");
		float newBuildingLvl = smithBuildingLvl + 1;
		
		WWWForm updateForm = new WWWForm();
		updateForm.AddField("smithBuildingLvl", System.Convert.ToString(newBuildingLvl));
		updateForm.AddField("playerUsername", playerUsername);
		updateForm.AddField("password", password);
		
		WWW updateUrl = new WWW("https://game-server.example/cot/buildingsUpdate.php", updateForm);
		yield return updateUrl;
	}
	
	public void upgradeMainBuilding () {
		if (smithBuildingLvl == 0) return; // the levels have not come from the server yet

		// Clamp: with cap 1000, wood 0 and wood2 800 plus 300 accrued, available is 1100, so wood2
		// becomes 1000, the accrued part is zeroed and the server counter is reset.
		if (wood2 + (woodValue - wood) > storageValue) {
			wood2 = storageValue + wood;
			woodValue = 0;
			StartCoroutine (updateResource ("wood2", System.Convert.ToString (wood2)));
			StartCoroutine(resetTime("woodTime"));
		}
		if (iron2 + (ironValue - iron) > storageValue) {
			iron2 = storageValue + iron;
			ironValue = 0;
			StartCoroutine (updateResource ("iron2", System.Convert.ToString (iron2)));
			StartCoroutine(resetTime("ironTime"));
		}
		if (mud2 + (mudValue - mud) > storageValue) {
			mud2 = storageValue + mud;
			mudValue = 0;
			StartCoroutine (updateResource ("mud2", System.Convert.ToString (mud2)));
			StartCoroutine(resetTime("mudTime"));
		}
		// The farm cap is 15 times its production factor, not storageValue.
		if (farm2 + (farmValue - farm) > 15 * farmProductionFactor) {
			farm2 = 15 * farmProductionFactor + farm;
			farmValue = 0;
			StartCoroutine (updateResource ("farm2", System.Convert.ToString (farm2)));
			StartCoroutine(resetTime("farmTime"));
		}
		
		// Checked after clamping, against the same rounded costs shown in Start.
		if (iron2 + (ironValue - iron) >= System.Math.Round(240 * levelFactor125) && mud2 + (mudValue - mud) >= System.Math.Round(180 * levelFactor128)
		    && wood2 + (woodValue - wood) >= System.Math.Round(220 * levelFactor125) && farm2 + (farmValue - farm) >= System.Math.Round (1 * levelFactor115)) {

			// Starts the level post and the four spent-total posts, then reloads the smith scene
			// so Start shows the updated state.
			StartCoroutine("updateBuilding");

			StartCoroutine(updateResource ("iron", System.Convert.ToString (iron + System.Math.Round(240 * levelFactor125))));
			StartCoroutine(updateResource ("mud", System.Convert.ToString (mud + System.Math.Round(180 * levelFactor128))));
			StartCoroutine(updateResource ("wood", System.Convert.ToString (wood + System.Math.Round(220 * levelFactor125))));
			StartCoroutine(updateResource ("farm", System.Convert.ToString (farm + System.Math.Round (1 * levelFactor115))));
			
			SceneManager.LoadScene("smith");
		}
		
		// Marks each unaffordable cost red; no line here restores the colour.
		if (iron2 + (ironValue - iron) < System.Math.Round(240 * levelFactor125)) {
			ironText.color = Color.red;
		}
		
		if (mud2 + (mudValue - mud) < System.Math.Round(180 * levelFactor128)) {
			mudText.color = Color.red;
		}
		
		if (wood2 + (woodValue - wood) < System.Math.Round(220 * levelFactor125)) {
			woodText.color = Color.red;
		}
		
		if (farm2 + (farmValue - farm) < System.Math.Round (1 * levelFactor115)) {
			farmText.color = Color.red;
		}
	}
}
