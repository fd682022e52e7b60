/*
 * Runs a research screen that unlocks soldier types in exchange for wood, iron and mud. Start
 * posts the stored login, reads building levels and resource counters from a comma-separated
 * reply, and derives growth factors from them. Every frame, Update asks for time counters, turns
 * them into produced amounts, and caps each resource. The six upgradeSoldier button handlers
 * compare available amounts with costs shown in labels, then post new spent totals and a
 * researched flag.
 */
using UnityEngine;
using System;
using System.Collections;

using UnityEngine.UI;

public class smithScript : MonoBehaviour {
	//buildings
	private float mainBuildingLvl;
	/// <summary>
	/// Levels read in Start; each one feeds a Mathf.Pow factor, so level 1 gives factor 1.
	/// </summary>
	private float woodBuildingLvl, mudBuildingLvl, mineBuildingLvl, storeBuildingLvl, farmBuildingLvl, smithBuildingLvl;	
	//senttimes
	private float woodValue, storageValue, ironValue, mudValue, farmValue;
	/// <summary>
	/// Counters from the time reply, in the order wood, iron, mud, farm; they stay 0 until a reply
	/// with four fields arrives.
	/// </summary>
	private int twood, tiron, tmud, tfarm;
	
	/// <summary>
	/// Public, but Start overwrites them.
	/// </summary>
	public float woodProductionFactor, ironProductionFactor, mudProductionFactor, farmProductionFactor,storagelevelFactor;
	
	/// <summary>
	/// For each resource the plain field is what has been spent and the 2 field is the stored base;
	/// available is base + produced - spent, e.g. wood2 500, woodValue 40, wood 120 gives 420.
	/// </summary>
	private float wood,wood2,iron,iron2,mud,mud2,farm,farm2;
	
	/// <summary>
	/// Cost labels per soldier type, parsed as integers when that type's button is pressed.
	/// </summary>
	public Text woodSWText, ironSWText, mudSWText;
	public Text woodAXText, ironAXText, mudAXText;
	public Text woodARText, ironARText, mudARText;
	public Text woodLCText, ironLCText, mudLCText;
	public Text woodHCText, ironHCText, mudHCText;
	public Text woodMCText, ironMCText, mudMCText;
	
	public Image devider1;
	public Image devider2;
	public Image devider3;
	public Image devider4;
	public Image devider5;
	public Image devider6;
	
	// Use this for initialization
	IEnumerator Start(){
		
		//Initial Building levels
		string playerUsername = PlayerPrefs.GetString("username");
		string password = PlayerPrefs.GetString("password");
		
		// The reply is parsed only if it has at least 20 comma-separated fields; otherwise the
		// coroutine ends with every level and counter left at 0.
		WWWForm sentForm = new WWWForm ();
		sentForm.AddField ("playerUsername", playerUsername);
		sentForm.AddField ("password", password);
		WWW getUrl = new WWW ("https://evsatia.com/cot/buildingsGet.php", sentForm);
		
		yield return getUrl;
		
		string sentFormResponse = getUrl.text;
		string[] values = sentFormResponse.Split(',');
		if (values.Length < 20) yield break;
		// Fields are read by position: 1 to 5 are wood, mine, mud, farm and smith levels, 10 is
		// storage, and 12 to 19 are spent/base pairs for wood, iron, mud and farm; float.Parse
		// throws on a non-number, which stops the coroutine.
		smithBuildingLvl = float.Parse (values [5]);
		storeBuildingLvl = float.Parse (values [10]);
		woodBuildingLvl = float.Parse (values [1]);
		mudBuildingLvl = float.Parse (values [3]);
		mineBuildingLvl = float.Parse (values [2]);
		farmBuildingLvl = float.Parse (values [4]);
		
		wood = float.Parse (values[12]);
		wood2 = float.Parse (values[13]);
		iron = float.Parse (values [14]);
		iron2 = float.Parse (values [15]);
		mud = float.Parse (values [16]);
		mud2 = float.Parse (values [17]);
		farm = float.Parse (values [18]);
		farm2 = float.Parse (values [19]);
		
		

		// Each factor is growth^(level-1); storage level 3 gives 1.23^2 ≈ 1.513, which makes the
		// cap 1513 in Update.
		storagelevelFactor = Mathf.Pow (1.23f, storeBuildingLvl-1);
		woodProductionFactor = Mathf.Pow (1.16f, woodBuildingLvl-1f);
		ironProductionFactor = Mathf.Pow (1.16f, mineBuildingLvl-1f);
		mudProductionFactor = Mathf.Pow (1.16f, mudBuildingLvl-1f);
		farmProductionFactor = Mathf.Pow (1.2f, farmBuildingLvl-1f);
		
		// Levels below 5 hide no divider; each further band of five hides one more, and from 30 on
		// all six are hidden.
		if(smithBuildingLvl >= 5 && smithBuildingLvl < 10){devider1.gameObject.SetActive(false);}
		else if(smithBuildingLvl >= 10 && smithBuildingLvl < 15){devider1.gameObject.SetActive(false); devider2.gameObject.SetActive(false);}
		else if(smithBuildingLvl >= 15 && smithBuildingLvl < 20){devider1.gameObject.SetActive(false); devider2.gameObject.SetActive(false); devider3.gameObject.SetActive(false); }
		else if(smithBuildingLvl >= 20 && smithBuildingLvl < 25){devider1.gameObject.SetActive(false); devider2.gameObject.SetActive(false); devider3.gameObject.SetActive(false); devider4.gameObject.SetActive(false);}
		else if(smithBuildingLvl >= 25 && smithBuildingLvl < 30){devider1.gameObject.SetActive(false); devider2.gameObject.SetActive(false); devider3.gameObject.SetActive(false); devider4.gameObject.SetActive(false); devider5.gameObject.SetActive(false);}
		else if(smithBuildingLvl >= 30){devider1.gameObject.SetActive(false); devider2.gameObject.SetActive(false); devider3.gameObject.SetActive(false); devider4.gameObject.SetActive(false); devider5.gameObject.SetActive(false); devider6.gameObject.SetActive(false);}
	}		

	//methods
	IEnumerator getTime(){
		// Sends no form data; a reply shorter than four fields leaves the previous counters in
		// place.
		WWW getTime = new WWW ("https://evsatia.com/cot/getTime.php");
		
		yield return getTime;
		
		string getTimeResponse = getTime.text;
		string[] valuesTime = getTimeResponse.Split(',');
		if (valuesTime.Length < 4) yield break;
		twood = int.Parse (valuesTime [0]);
		tiron = int.Parse (valuesTime [1]);
		tmud = int.Parse (valuesTime [2]);
		tfarm = int.Parse (valuesTime [3]);
	}
	
	IEnumerator resetTime(string column){
		WWWForm resetTimeForm = new WWWForm ();
		
		resetTimeForm.AddField ("reset", column);
		WWW resetTimeUrl = new WWW ("https://evsatia.com/cot/resetTime.php", resetTimeForm);
		
		yield return resetTimeUrl;
	}
	
	/// <summary>
	/// Posts the column name and its new value as text, with an empty addNegativeValue field; the
	/// reply is not read.
	/// </summary>
	IEnumerator updateResource(string resourcename, string resourceValue){
		
		WWWForm newResourceValue = new WWWForm ();
		
		newResourceValue.AddField ("resourcename", resourcename);
		newResourceValue.AddField ("resourceValue", resourceValue);
		newResourceValue.AddField ("addNegativeValue", "");
		WWW updateResourceUrl = new WWW("https://evsatia.com/cot/updateResource.php", newResourceValue);
		
		yield return updateResourceUrl;
	}
	
	IEnumerator updateSoldier(string soldiername, string soldierValue){
		
		WWWForm newSoldierValue = new WWWForm ();
		
		newSoldierValue.AddField ("soldiername", soldiername);
		newSoldierValue.AddField ("soldierValue", soldierValue);
		newSoldierValue.AddField ("addNegativeValue", "");
		WWW updateSoldierUrl = new WWW("https://evsatia.com/cot/updateSoldiers.php", newSoldierValue);
		
		yield return updateSoldierUrl;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
		// A new time request starts on every frame, so the lines below use the counters from
		// whichever reply finished last.
		StartCoroutine ("getTime");
		
		// Produced is 30 per 3600 counter units times the factor, rounded; factor 1 and twood 3600
		// give 30. Farm uses 15.
		woodValue = Mathf.Round((30*woodProductionFactor/60/60)*twood);
		ironValue = Mathf.Round((30*ironProductionFactor/60/60)*tiron);
		mudValue = Mathf.Round((30*mudProductionFactor/60/60)*tmud);
		farmValue = Mathf.Round((15*farmProductionFactor/60/60)*tfarm);
		
		// When available exceeds the cap, the base is set to cap + spent and produced to 0, so
		// available equals the cap: cap 1000 and spent 200 give base 1200. That base is saved and
		// the timer is reset.
		storageValue = Mathf.Round(1000*storagelevelFactor);
		if (wood2 + (woodValue-wood) > storageValue){ wood2 = storageValue + wood; woodValue = 0; StartCoroutine(updateResource ("wood2", Convert.ToString (wood2)));StartCoroutine(resetTime ("woodTime"));}
		if (iron2 + (ironValue-iron) > storageValue){ iron2 = storageValue + iron; ironValue = 0; StartCoroutine(updateResource ("iron2", Convert.ToString (iron2)));StartCoroutine(resetTime ("ironTime"));}
		if (mud2 + (mudValue-mud) > storageValue){ mud2 = storageValue + mud; mudValue = 0; StartCoroutine(updateResource ("mud2", Convert.ToString (mud2)));StartCoroutine(resetTime ("mudTime"));}
		// Farm is capped at its own unrounded 15 × farm factor, not at the storage cap.
		if (farm2 + (farmValue-farm) > 15f*farmProductionFactor){ farm2 = 15f*farmProductionFactor + farm; farmValue = 0; StartCoroutine(updateResource ("farm2", Convert.ToString (farm2)));StartCoroutine(resetTime ("farmTime"));}

	}
	
	/// <summary>
	/// All three available amounts must reach their label costs; then each spent total is posted as
	/// spent + cost and sw_researched is set to 1.
	/// </summary>
	public void upgradeSoldierSW(){
		if (wood2+(woodValue-wood) >= int.Parse(woodSWText.text) && iron2+(ironValue-iron) >= int.Parse(ironSWText.text) && mud2+(mudValue-mud) >= int.Parse(mudSWText.text)){
			StartCoroutine(updateResource ("wood", Convert.ToString (wood + int.Parse (woodSWText.text))));
			StartCoroutine(updateResource ("iron", Convert.ToString (iron + int.Parse (ironSWText.text))));
			StartCoroutine(updateResource ("mud", Convert.ToString (mud + int.Parse (mudSWText.text))));
			
			StartCoroutine(updateSoldier("sw_researched", "1"));
		}
	}
	
	/// <summary>
	/// Same check and requests as upgradeSoldierSW, using the AX labels and ax_researched.
	/// </summary>
	public void upgradeSoldierAX(){
		if (wood2+(woodValue-wood) >= int.Parse(woodAXText.text) && iron2+(ironValue-iron) >= int.Parse(ironAXText.text) && mud2+(mudValue-mud) >= int.Parse(mudAXText.text)){
			StartCoroutine(updateResource ("wood", Convert.ToString (wood + int.Parse (woodAXText.text))));
			StartCoroutine(updateResource ("iron", Convert.ToString (iron + int.Parse (ironAXText.text))));
			StartCoroutine(updateResource ("mud", Convert.ToString (mud + int.Parse (mudAXText.text))));
			
			StartCoroutine(updateSoldier("ax_researched", "1"));
		}
	}
	
	/// <summary>
	/// Same pattern with the AR labels and ar_researched.
	/// </summary>
	public void upgradeSoldierAR(){
		if (wood2+(woodValue-wood) >= int.Parse(woodARText.text) && iron2+(ironValue-iron) >= int.Parse(ironARText.text) && mud2+(mudValue-mud) >= int.Parse(mudARText.text)){
			StartCoroutine(updateResource ("wood", Convert.ToString (wood + int.Parse (woodARText.text))));
			StartCoroutine(updateResource ("iron", Convert.ToString (iron + int.Parse (ironARText.text))));
			StartCoroutine(updateResource ("mud", Convert.ToString (mud + int.Parse (mudARText.text))));
			
			StartCoroutine(updateSoldier("ar_researched", "1"));
		}
	}
	
	/// <summary>
	/// Same pattern with the LC labels and lc_researched.
	/// </summary>
	public void upgradeSoldierLC(){
		if (wood2+(woodValue-wood) >= int.Parse(woodLCText.text) && iron2+(ironValue-iron) >= int.Parse(ironLCText.text) && mud2+(mudValue-mud) >= int.Parse(mudLCText.text)){
			StartCoroutine(updateResource ("wood", Convert.ToString (wood + int.Parse (woodLCText.text))));
			StartCoroutine(updateResource ("iron", Convert.ToString (iron + int.Parse (ironLCText.text))));
			StartCoroutine(updateResource ("mud", Convert.ToString (mud + int.Parse (mudLCText.text))));
			
			StartCoroutine(updateSoldier("lc_researched", "1"));
		}
	}
	
	/// <summary>
	/// Same pattern with the MC labels and mc_researched.
	/// </summary>
	public void upgradeSoldierMC(){
		if (wood2+(woodValue-wood) >= int.Parse(woodMCText.text) && iron2+(ironValue-iron) >= int.Parse(ironMCText.text) && mud2+(mudValue-mud) >= int.Parse(mudMCText.text)){
			StartCoroutine(updateResource ("wood", Convert.ToString (wood + int.Parse (woodMCText.text))));
			StartCoroutine(updateResource ("iron", Convert.ToString (iron + int.Parse (ironMCText.text))));
			StartCoroutine(updateResource ("mud", Convert.ToString (mud + int.Parse (mudMCText.text))));
			
			StartCoroutine(updateSoldier("mc_researched", "1"));
		}
	}
	
	/// <summary>
	/// Same pattern with the HC labels and hc_researched.
	/// </summary>
	public void upgradeSoldierHC(){
		if (wood2+(woodValue-wood) >= int.Parse(woodHCText.text) && iron2+(ironValue-iron) >= int.Parse(ironHCText.text) && mud2+(mudValue-mud) >= int.Parse(mudHCText.text)){
			StartCoroutine(updateResource ("wood", Convert.ToString (wood + int.Parse (woodHCText.text))));
			StartCoroutine(updateResource ("iron", Convert.ToString (iron + int.Parse (ironHCText.text))));
			StartCoroutine(updateResource ("mud", Convert.ToString (mud + int.Parse (mudHCText.text))));
			
			StartCoroutine(updateSoldier("hc_researched", "1"));
		}
	}
	
}
