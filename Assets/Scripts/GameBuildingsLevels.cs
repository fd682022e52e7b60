/*
 * Loads the player's building levels and saved resource amounts from the server once. For each
 * building it picks a sprite tier and shows or hides flag and smoke decorations, then turns the
 * levels into storage and production factors. Every frame Update requests elapsed production
 * counters and derives each resource's current amount from the saved amounts, the factors and
 * those counters. It shows each amount as text and slider fill and saves it to PlayerPrefs. When
 * an amount passes its cap, the capped value is posted back and that resource's timer is reset.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class GameBuildingsLevels : MonoBehaviour {


	//Building Levels

	private float mainBuildingLvl;
	private float woodBuildingLvl;
	private float mudBuildingLvl;
	private float mineBuildingLvl;
	private float storeBuildingLvl;
	private float smithBuildingLvl;
	private float marketBuildingLvl;
	private float barracksBuildingLvl;
	private float farmBuildingLvl;
	private float stableBuildingLvl;
	private float worshipBuildingLvl;
	private float wallBuildingLvl;


	//Building sprites

	public Sprite mainBSP;
	public Sprite mainBSP5;
	public Sprite mainBSP10;
	public Sprite mainBSP20;

	public Sprite woodBSP;
	public Sprite woodBSP5;
	public Sprite woodBSP10;
	public Sprite woodBSP20;

	public Sprite mudBSP;
	public Sprite mudBSP5;
	public Sprite mudBSP10;
	public Sprite mudBSP20;

	public Sprite mineBSP;
	public Sprite mineBSP5;
	public Sprite mineBSP10;
	public Sprite mineBSP20;

	public Sprite storeBSP;
	public Sprite storeBSP5;
	public Sprite storeBSP10;
	public Sprite storeBSP20;

	public Sprite smithBSP;
	public Sprite smithBSP5;
	public Sprite smithBSP10;
	public Sprite smithBSP20;

	public Sprite marketBSP;
	public Sprite marketBSP5;
	public Sprite marketBSP10;
	public Sprite marketBSP20;
	
	public Sprite barracksBSP;
	public Sprite barracksBSP5;
	public Sprite barracksBSP10;
	public Sprite barracksBSP20;

	public Sprite farmBSP;
	public Sprite farmBSP5;
	public Sprite farmBSP10;
	public Sprite farmBSP20;

	public Sprite stableBSP;
	public Sprite stableBSP5;
	public Sprite stableBSP10;
	public Sprite stableBSP20;

	public Sprite worshipBSP;
	public Sprite worshipBSP5;
	public Sprite worshipBSP10;
	public Sprite worshipBSP20;

	public Sprite wall_1BSP;
	public Sprite wall_1BSP5;
	public Sprite wall_1BSP10;
	public Sprite wall_1BSP20;

	public Sprite wall_2BSP;
	public Sprite wall_2BSP5;
	public Sprite wall_2BSP10;
	public Sprite wall_2BSP20;

	public SpriteRenderer flag_1;
	public SpriteRenderer flag_2;
	public SpriteRenderer flag_3;

	public SpriteRenderer smoke_1;
	public SpriteRenderer smoke_2;
	public SpriteRenderer smoke_3;
	public SpriteRenderer smoke_4;
	public SpriteRenderer smoke_5;
	public SpriteRenderer smoke_6;
	public SpriteRenderer smoke_7;
	public SpriteRenderer smoke_8;
	public SpriteRenderer smoke_9;
	public SpriteRenderer smoke_10;

	public Image mainBuildingImg;
	public Image woodBuildingImg;
	public Image mudBuildingImg;
	public Image mineBuildingImg;
	public Image storeBuildingImg;
	public Image smithBuildingImg;
	public Image marketBuildingImg;
	public Image barracksBuildingImg;
	public Image farmBuildingImg;
	public Image stableBuildingImg;
	public Image worshipBuildingImg;
	public Image wall_1BuildingImg;
	public Image wall_2BuildingImg;

	public Text woodText;
	public Text ironText;
	public Text mudText;
	public Text farmText;
	/// <summary>
	/// Start overwrites this from the store level, and Update does nothing while the cap it yields
	/// rounds to 0.
	/// </summary>
	public float levelFactor;
	public float woodProductionFactor;
	public float ironProductionFactor;
	public float mudProductionFactor;
	public float farmProductionFactor;
	public Slider woodSlider;
	public Slider ironSlider;
	public Slider mudSlider;
	public Slider farmSlider;


	//Resources quantity
	private float wood;
	/// <summary>
	/// Each resource has a pair read from reply fields 12 to 19; Update shows the second plus the
	/// produced value minus the first, so wood 0, wood2 500 and woodValue 60 display as 560.
	/// </summary>
	private float wood2;
	private float iron;
	private float iron2;
	private float mud;
	private float mud2;
	private float farm;
	private float farm2;

	//Resources time
	private int twood;
	/// <summary>
	/// Elapsed production counters from getTime, one per resource; they stay 0 until the first
	/// reply, so the produced amounts start at 0.
	/// </summary>
	private int tiron;
	private int tmud;
	private int tfarm;

	/// <summary>
	/// Recomputed every frame: the produced amount per resource and the shared storage cap for
	/// wood, iron and mud.
	/// </summary>
	private float woodValue;
	private float storageValue;
	private float ironValue;
	private float mudValue;
	private float farmValue;

	// Use this for initialization
	IEnumerator Start () {

		//Get building levels from the server


		string playerUsername = PlayerPrefs.GetString("username");
		string password = PlayerPrefs.GetString("password");
		
		WWWForm sentForm = new WWWForm();
		sentForm.AddField("playerUsername", playerUsername);
		sentForm.AddField("password", password);
		// Sends the saved credentials; the reply is one comma-separated line whose fields are read
		// by index below.
		WWW getUrl = new WWW("https://game-server.example/cot/buildingsGet.php", sentForm);

		yield return getUrl;
		
		string sentFormResponse = getUrl.text;
		
		string[] values = sentFormResponse.Split(',');
		// With fewer than 20 fields every level and amount keeps its default and no sprite
		// changes; a non-numeric field makes float.Parse throw, which stops the coroutine at that
		// point.
		if (values.Length < 20) yield break;
		// Field order is main 0, wood 1, mine 2, mud 3, farm 4, smith 5, market 6, barracks 7,
		// stable 8, worship 9, store 10, wall 11, so the parse order below does not follow the
		// field order.
		mainBuildingLvl = float.Parse(values[0]);
		
		// Tiers used for every building: 1–4 base sprite, 5–9 the 5 sprite, 10–19 the 10 sprite,
		// 20–30 the 20 sprite; a level of 0 or below, or 31 and above, falls to the else branch.
		if (mainBuildingLvl > 0 && mainBuildingLvl < 5)
		{
			mainBuildingImg.sprite = mainBSP;

			// Flags are only ever disabled here, so levels 1–4 leave flag_1, 5–9 leave flag_1 and
			// flag_2, and 10–30 leave all three.
			flag_2.enabled = false;
			flag_3.enabled = false;

		}
		else if (mainBuildingLvl > 4 && mainBuildingLvl < 10)
		{
			mainBuildingImg.sprite = mainBSP5;

			flag_3.enabled = false;

		}
		else if (mainBuildingLvl > 9 && mainBuildingLvl < 20)
		{
			mainBuildingImg.sprite = mainBSP10;

		}
		else if (mainBuildingLvl > 19 && mainBuildingLvl < 31)
		{
			mainBuildingImg.sprite = mainBSP20;
		}
		else
		{
			// Out of range, the main image keeps its current sprite and no flag remains.
			flag_1.enabled = false;
			flag_2.enabled = false;
			flag_3.enabled = false;

		}
		
		
		woodBuildingLvl = float.Parse(values[1]);
		
		if (woodBuildingLvl > 0 && woodBuildingLvl < 5)
		{
			woodBuildingImg.sprite = woodBSP;
		}
		else if (woodBuildingLvl > 4 && woodBuildingLvl < 10)
		{
			woodBuildingImg.sprite = woodBSP5;
		}
		else if (woodBuildingLvl > 9 && woodBuildingLvl < 20)
		{
			woodBuildingImg.sprite = woodBSP10;
		}
		else if (woodBuildingLvl > 19 && woodBuildingLvl < 31)
		{
			woodBuildingImg.sprite = woodBSP20;
		}
		else
		{
			// smoke_1 is hidden only when the wood level is outside 1–30.
			smoke_1.enabled = false;

		}
		
		
		mudBuildingLvl = float.Parse(values[3]);
		
		if (mudBuildingLvl > 0 && mudBuildingLvl < 5)
		{
			mudBuildingImg.sprite = mudBSP;
			// smoke_2 remains only for mud levels 10–30.
			smoke_2.enabled = false;

		}
		else if (mudBuildingLvl > 4 && mudBuildingLvl < 10)
		{
			mudBuildingImg.sprite = mudBSP5;
			smoke_2.enabled = false;

		}
		else if (mudBuildingLvl > 9 && mudBuildingLvl < 20)
		{
			mudBuildingImg.sprite = mudBSP10;

		}
		else if (mudBuildingLvl > 19 && mudBuildingLvl < 31)
		{
			mudBuildingImg.sprite = mudBSP20;
		}
		else
		{
			smoke_2.enabled = false;
		}
		
		
		mineBuildingLvl = float.Parse(values[2]);
		
		if (mineBuildingLvl > 0 && mineBuildingLvl < 5)
		{
			mineBuildingImg.sprite = mineBSP;
			// smoke_3 likewise remains only for mine levels 10–30.
			smoke_3.enabled = false;
		}
		else if (mineBuildingLvl > 4 && mineBuildingLvl < 10)
		{
			mineBuildingImg.sprite = mineBSP5;
			smoke_3.enabled = false;
		}
		else if (mineBuildingLvl > 9 && mineBuildingLvl < 20)
		{
			mineBuildingImg.sprite = mineBSP10;

		}
		else if (mineBuildingLvl > 19 && mineBuildingLvl < 31)
		{
			mineBuildingImg.sprite = mineBSP20;
		}
		else
		{
			smoke_3.enabled = false;
		}
		
		
		storeBuildingLvl = float.Parse(values[10]);
		
		if (storeBuildingLvl > 0 && storeBuildingLvl < 5)
		{
			storeBuildingImg.sprite = storeBSP;
			// Store smoke: 1–4 keeps only smoke_4, 5–30 keeps only smoke_5, and out of range hides
			// both.
			smoke_5.enabled = false;

		}
		else if (storeBuildingLvl > 4 && storeBuildingLvl < 10)
		{
			storeBuildingImg.sprite = storeBSP5;
			smoke_4.enabled = false;

		}
		else if (storeBuildingLvl > 9 && storeBuildingLvl < 20)
		{
			storeBuildingImg.sprite = storeBSP10;
			smoke_4.enabled = false;

		}
		else if (storeBuildingLvl > 19 && storeBuildingLvl < 31)
		{
			storeBuildingImg.sprite = storeBSP20;
			smoke_4.enabled = false;

		}
		else
		{
			smoke_5.enabled = false;
			smoke_4.enabled = false;

		}
		
		
		smithBuildingLvl = float.Parse(values[5]);
		
		if (smithBuildingLvl > 0 && smithBuildingLvl < 5)
		{
			smithBuildingImg.sprite = smithBSP;
			// Smith smoke: smoke_7 remains from level 10 and smoke_6 only from level 20, both up
			// to 30.
			smoke_6.enabled = false;
			smoke_7.enabled = false;

		}
		else if (smithBuildingLvl > 4 && smithBuildingLvl < 10)
		{
			smithBuildingImg.sprite = smithBSP5;
			smoke_6.enabled = false;
			smoke_7.enabled = false;
		}
		else if (smithBuildingLvl > 9 && smithBuildingLvl < 20)
		{
			smithBuildingImg.sprite = smithBSP10;
			smoke_6.enabled = false;

		}
		else if (smithBuildingLvl > 19 && smithBuildingLvl < 31)
		{
			smithBuildingImg.sprite = smithBSP20;
		}
		else
		{
			smoke_6.enabled = false;
			smoke_7.enabled = false;
		}

		
		
		marketBuildingLvl = float.Parse(values[6]);
		
		// Market, barracks and farm have no else branch, so an out-of-range level leaves their
		// sprite unchanged and touches no smoke.
		if (marketBuildingLvl > 0 && marketBuildingLvl < 5)
		{
			marketBuildingImg.sprite = marketBSP;
		}
		else if (marketBuildingLvl > 4 && marketBuildingLvl < 10)
		{
			marketBuildingImg.sprite = marketBSP5;
		}
		else if (marketBuildingLvl > 9 && marketBuildingLvl < 20)
		{
			marketBuildingImg.sprite = marketBSP10;
		}
		else if (marketBuildingLvl > 19 && marketBuildingLvl < 31)
		{
			marketBuildingImg.sprite = marketBSP20;
		}
		
		
		barracksBuildingLvl = float.Parse(values[7]);
		
		if (barracksBuildingLvl > 0 && barracksBuildingLvl < 5)
		{
			barracksBuildingImg.sprite = barracksBSP;
		}
		else if (barracksBuildingLvl > 4 && barracksBuildingLvl < 10)
		{
			barracksBuildingImg.sprite = barracksBSP5;
		}
		else if (barracksBuildingLvl > 9 && barracksBuildingLvl < 20)
		{
			barracksBuildingImg.sprite = barracksBSP10;
		}
		else if (barracksBuildingLvl > 19 && barracksBuildingLvl < 31)
		{
			barracksBuildingImg.sprite = barracksBSP20;
		}
		
		
		farmBuildingLvl = float.Parse(values[4]);
		
		if (farmBuildingLvl > 0 && farmBuildingLvl < 5)
		{
			farmBuildingImg.sprite = farmBSP;
		}
		else if (farmBuildingLvl > 4 && farmBuildingLvl < 10)
		{
			farmBuildingImg.sprite = farmBSP5;
		}
		else if (farmBuildingLvl > 9 && farmBuildingLvl < 20)
		{
			farmBuildingImg.sprite = farmBSP10;
		}
		else if (farmBuildingLvl > 19 && farmBuildingLvl < 31)
		{
			farmBuildingImg.sprite = farmBSP20;
		}
		
		
		
		stableBuildingLvl = float.Parse(values[8]);
		
		if (stableBuildingLvl > 0 && stableBuildingLvl < 5)
		{
			stableBuildingImg.sprite = stableBSP;
			// Stable: smoke_9 remains only at 10–30, while smoke_8 is hidden only when the level
			// is out of range.
			smoke_9.enabled = false;

		}
		else if (stableBuildingLvl > 4 && stableBuildingLvl < 10)
		{
			stableBuildingImg.sprite = stableBSP5;
			smoke_9.enabled = false;

		}
		else if (stableBuildingLvl > 9 && stableBuildingLvl < 20)
		{
			stableBuildingImg.sprite = stableBSP10;
		}
		else if (stableBuildingLvl > 19 && stableBuildingLvl < 31)
		{
			stableBuildingImg.sprite = stableBSP20;
		}
		else
		{
			smoke_8.enabled = false;
			smoke_9.enabled = false;

		}
		
		
		worshipBuildingLvl = float.Parse(values[9]);
		
		// Worship is reversed: smoke_10 remains only for levels 1–4.
		if (worshipBuildingLvl > 0 && worshipBuildingLvl < 5)
		{
			worshipBuildingImg.sprite = worshipBSP;
		}
		else if (worshipBuildingLvl > 4 && worshipBuildingLvl < 10)
		{
			worshipBuildingImg.sprite = worshipBSP5;
			smoke_10.enabled = false;

		}
		else if (worshipBuildingLvl > 9 && worshipBuildingLvl < 20)
		{
			worshipBuildingImg.sprite = worshipBSP10;
			smoke_10.enabled = false;

		}
		else if (worshipBuildingLvl > 19 && worshipBuildingLvl < 31)
		{
			worshipBuildingImg.sprite = worshipBSP20;
			smoke_10.enabled = false;

		}
		else
		{
			smoke_10.enabled = false;
		}
		
		
		wallBuildingLvl = float.Parse(values[11]);
		
		// Both wall images share one tier; an out-of-range wall level leaves them unchanged.
		if (wallBuildingLvl > 0 && wallBuildingLvl < 5)
		{
			wall_1BuildingImg.sprite = wall_1BSP;
			wall_2BuildingImg.sprite = wall_2BSP;

		}
		else if (wallBuildingLvl > 4 && wallBuildingLvl < 10)
		{
			wall_1BuildingImg.sprite = wall_1BSP5;
			wall_2BuildingImg.sprite = wall_2BSP5;
			

		}
		else if (wallBuildingLvl > 9 && wallBuildingLvl < 20)
		{
			wall_1BuildingImg.sprite = wall_1BSP10;
			wall_2BuildingImg.sprite = wall_2BSP10;

		}
		else if (wallBuildingLvl > 19 && wallBuildingLvl < 31)
		{
			wall_1BuildingImg.sprite = wall_1BSP20;
			wall_2BuildingImg.sprite = wall_2BSP20;
		}


		/* Get resources quantity */


		wood = float.Parse(values[12]);
		wood2 = float.Parse(values[13]);
		
		iron = float.Parse(values[14]);
		iron2 = float.Parse(values[15]);
		
		mud = float.Parse(values[16]);
		mud2 = float.Parse(values[17]);
		
		farm = float.Parse(values[18]);
		farm2 = float.Parse(values[19]);

		// The cap factor grows 23% per store level above 1: level 1 gives 1 (cap 1000), and level
		// 3 gives 1.23² ≈ 1.513 (cap 1513).
		levelFactor = (float) Math.Pow(1.23, (storeBuildingLvl - 1));
        
		// Production factors grow 16% per level for wood, mine and mud and 20% for farm; level 1
		// gives 1, and wood level 5 gives 1.16⁴ ≈ 1.81.
		woodProductionFactor = (float) Math.Pow(1.16, (woodBuildingLvl - 1));
        ironProductionFactor = (float) Math.Pow(1.16, (mineBuildingLvl - 1));
		mudProductionFactor = (float) Math.Pow(1.16, (mudBuildingLvl - 1));
		farmProductionFactor = (float)Math.Pow(1.2, (farmBuildingLvl - 1));
		
	}

	/// <summary>
	/// Fetches four integer counters for wood, iron, mud and farm; a reply with fewer fields keeps
	/// the previous values, and a non-integer field throws before the later counters are set.
	/// </summary>
	IEnumerator getTime()
	{

		string playerUsername = PlayerPrefs.GetString("username");
		string password = PlayerPrefs.GetString("password");
		
		WWWForm sentForm = new WWWForm();
		sentForm.AddField("playerUsername", playerUsername);
		sentForm.AddField("password", password);
		WWW getTime = new WWW("https://game-server.example/cot/getTime.php", sentForm);
		yield return getTime;
		
		string getTimeResponse = getTime.text;
		string[] valuesTime = getTimeResponse.Split(',');
		if (valuesTime.Length < 4) yield break;
		
		twood = int.Parse(valuesTime[0]);
		tiron = int.Parse(valuesTime[1]);
		tmud = int.Parse(valuesTime[2]);
		tfarm = int.Parse(valuesTime[3]);
	}

	/// <summary>
	/// Posts one resource column name and its new value; the reply is not read.
	/// </summary>
	IEnumerator updateResource (string resourcename, string resourceValue) 
	{
		WWWForm newResourceValue = new WWWForm();
		newResourceValue.AddField("resourcename", resourcename); 
		newResourceValue.AddField("resourceValue", resourceValue); 
		
		WWW updateResourceUrl = new WWW("https://game-server.example/cot/updateResource.php", newResourceValue);
		yield return updateResourceUrl;
	}

	/// <summary>
	/// Asks the server to reset the named timer column; the reply is not read.
	/// </summary>
	IEnumerator resetTime (string column) 
	{
		WWWForm resetTimeForm = new WWWForm();
		resetTimeForm.AddField("reset", column); 
		
		WWW resetTimeUrl = new WWW("https://game-server.example/cot/resetTime.php", resetTimeForm);
		yield return resetTimeUrl;
	}
	void Update () {	
		
		
		// A new request starts every frame, so the values below use the counters from the latest
		// reply that has finished, not this frame's request.
		StartCoroutine("getTime");
		
		// Produced amount = round(30 × factor × counter / 3600): factor 1 and twood 7200 give 60,
		// and at wood level 5 (≈1.81) the result is about 109.
		woodValue = (float)Math.Round(30 *
		    woodProductionFactor / 60 / 60 * twood);
		
		ironValue = (float)Math.Round(30 *
		    ironProductionFactor / 60 / 60 * tiron);
		
		mudValue = (float)Math.Round(30 *
		    mudProductionFactor / 60 / 60 * tmud);

        // Farm uses a base of 15 instead of 30.
        farmValue = (float)Math.Round(15 *
		    farmProductionFactor / 60 / 60 * tfarm);
        
		storageValue = (float)Math.Round(1000 * levelFactor);
		if (storageValue == 0) return; // the levels have not come from the server yet
		
		// At or below the cap, the amount is displayed, set on the slider as a percentage of the
		// cap and saved to PlayerPrefs; an amount of 0 formats as an empty string under "#,#".
		if (wood2 + (woodValue - wood) <= storageValue)
		{
			woodText.text = (wood2 + (woodValue - wood)).ToString("#,#") + " / " +
				storageValue.ToString("#,#");
		
			woodSlider.value = ((wood2 + (woodValue - wood)) / storageValue) * 100;
			PlayerPrefs.SetFloat("woodResource",wood2 + (woodValue - wood));
		}
		else if (wood2 + (woodValue - wood) > storageValue)
		{
			// Over the cap, wood2 becomes cap + wood, so once woodValue is 0 the shown amount
			// wood2 − wood equals the cap; for example, cap 1000 and wood 200 give wood2 1200.
			wood2 = storageValue + wood;
			
			// Both requests start again on every frame the amount stays over the cap.
			StartCoroutine(updateResource("wood2",Convert.ToString(wood2)));
			StartCoroutine(resetTime("woodTime"));
			
			woodText.text = storageValue.ToString("#,#") + " / " +
				storageValue.ToString("#,#");
			woodSlider.value = 100f;
			
			PlayerPrefs.SetFloat("woodResource",storageValue);
			
		}
		
		// Iron and mud follow the same pattern as wood and share the one storage cap.
		if (iron2 + (ironValue - iron) <= storageValue)
		{
			ironText.text = (iron2 + (ironValue - iron)).ToString("#,#") + " / " +
				storageValue.ToString("#,#");
			
			ironSlider.value = ((iron2 + (ironValue - iron)) / storageValue) * 100;
			
			
			PlayerPrefs.SetFloat("ironResource",iron2 + (ironValue - iron));
		}
		else if (iron2 + (ironValue - iron) > storageValue)
		{
			iron2 = storageValue + iron;
			
			StartCoroutine(updateResource("iron2",Convert.ToString(iron2)));
			StartCoroutine(resetTime("ironTime"));
			
			ironText.text = storageValue.ToString("#,#") + " / " +
				storageValue.ToString("#,#");
			ironSlider.value = 100f;
			
			PlayerPrefs.SetFloat("ironResource",storageValue);
			
		}
		
		if (mud2 + (mudValue - mud) <= storageValue)
		{
			mudText.text = (mud2 + (mudValue - mud)).ToString("#,#") + " / " +
				storageValue.ToString("#,#");
			
			mudSlider.value = ((mud2 + (mudValue - mud)) / storageValue) * 100;
			
			PlayerPrefs.SetFloat("mudResource",mud2 + (mudValue - mud));
		}
		else if (mud2 + (mudValue - mud) > storageValue)
		{
			mud2 = storageValue + mud;
			
			StartCoroutine(updateResource("mud2",Convert.ToString(mud2)));
			StartCoroutine(resetTime("mudTime"));
			
			mudText.text = storageValue.ToString("#,#") + " / " +
				storageValue.ToString("#,#");
			mudSlider.value = 100f;

			PlayerPrefs.SetFloat("mudResource",storageValue);
			
		}

		// Farm has its own cap, 15 × farmProductionFactor: level 1 caps at 15, and level 5 at 15 ×
		// 1.2⁴ ≈ 31.1, displayed rounded as 31.
		if (farm2 + (farmValue - farm) <= (15 * farmProductionFactor))
		{
			farmText.text = Math.Round((farm2 + (farmValue - farm))).ToString("#,#") + " / " +
				Math.Round((15 * farmProductionFactor)).ToString("#,#");
			
			farmSlider.value = ((farm2 + (farmValue - farm)) / (15 * farmProductionFactor)) * 100;
			
			
			PlayerPrefs.SetFloat("farmResource",farm2 + (farmValue - farm));

		}
		else if (farm2 + (farmValue - farm) > (15 * farmProductionFactor))
		{
			// Uses the same cap-plus-base rewrite as wood, with the farm cap.
			farm2 = (15 * farmProductionFactor) + farm;
			
			StartCoroutine(updateResource("farm2",Convert.ToString(farm2)));
			StartCoroutine(resetTime("farmTime"));
			
			farmText.text = Math.Round((15 * farmProductionFactor)).ToString("#,#") + " / " +
				Math.Round((15 * farmProductionFactor)).ToString("#,#");
			farmSlider.value = 100f;
			
			PlayerPrefs.SetFloat("farmResource",(15 * farmProductionFactor));

		}
		

	} //In update
}
