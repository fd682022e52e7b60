/*
 * On start, loads the player's eight troop counts and shows them. On request it computes weighted
 * infantry and cavalry attack from those counts, fetches a defender's troops and weights them
 * separately. It then sends a win or a defeat to the server. calculateAttackPower uses whatever
 * getSoldier has loaded, and before that reply every count is 0.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class attackScript : MonoBehaviour {

	public Text maxSPText;
	public Text maxSWText;
	public Text maxAXText;
	public Text maxARText;
	public Text maxSCText;
	public Text maxLCText;
	public Text maxMCText;
	public Text maxHCText;

	private float spear;
	private float sword;
	private float axe;
	private float archer;
	private float scout;
	private float lightCav;
	private float mountCav;
	private float heavyCav;
	private float totalPower;
	private float totalDef;
	private float totalPowerCav;
	private float totalDefCav;

	IEnumerator getSoldier()
	{

		string playerUsername = PlayerPrefs.GetString("username");
		string password = PlayerPrefs.GetString("password");
		
		WWWForm sentForm = new WWWForm();
		sentForm.AddField("playerUsername", playerUsername);
		sentForm.AddField("password", password);
		WWW soldiersGetNo = new WWW("https://game-server.example/cot/soldiersGetNo.php", sentForm);
		yield return soldiersGetNo;
		
		string sentFormResponseS = soldiersGetNo.text;
		
		string[] values = sentFormResponseS.Split(',');
		// With fewer than eight fields, all counts stay 0 and the texts are unchanged; a
		// non-numeric field throws and stops the coroutine.
		if (values.Length < 8) yield break;
		
		spear = float.Parse(values[0]);
		sword = float.Parse(values[1]);
		axe = float.Parse(values[2]);
		archer = float.Parse(values[3]);
		scout = float.Parse(values[4]);
		lightCav = float.Parse(values[5]);
		mountCav = float.Parse(values[6]);
		heavyCav = float.Parse(values[7]);

		maxSPText.text = Convert.ToString(spear);
		maxSWText.text = Convert.ToString(sword);
		maxAXText.text = Convert.ToString(axe);
		maxARText.text = Convert.ToString(archer);
		maxSCText.text = Convert.ToString(scout);
		maxLCText.text = Convert.ToString(lightCav);
		maxMCText.text = Convert.ToString(mountCav);
		maxHCText.text = Convert.ToString(heavyCav);
	}

	public void calculateAttackPower()
	{
		// Infantry weights are spear 10, sword 25, axe 40, archer 50, and cavalry weights are
		// scout 10, light 25, heavy 40, mounted 50; for example, 10 spears and 4 axes give 100 +
		// 160 = 260.
		totalPower = (spear*10) + (sword*25) + (axe*40) + (archer*50);
		totalPowerCav = (scout*10) + (lightCav*25) + (heavyCav*40) + (mountCav*50);
		// The outcome is decided only once the defender's reply arrives.
		StartCoroutine("calculateDefendPower");
	}

	IEnumerator win () 
	{
		string playerid = Convert.ToString(PlayerPrefs.GetInt("playerID"));
		
		WWWForm winForm = new WWWForm();
		winForm.AddField("playerid", playerid); 
		
		WWW winUrl = new WWW("https://game-server.example/cot/win.php", winForm);
		yield return winUrl;
	}

	IEnumerator defeat () 
	{
		string playerUsername = PlayerPrefs.GetString("username");
		string password = PlayerPrefs.GetString("password");
		
		WWWForm defeatForm = new WWWForm();
		defeatForm.AddField("playerUsername", playerUsername); 
		defeatForm.AddField("password", password);

		WWW defeatUrl = new WWW("https://game-server.example/cot/defeat.php", defeatForm);
		yield return defeatUrl;
	}

	IEnumerator calculateDefendPower()
	{

		string playerid = Convert.ToString(PlayerPrefs.GetInt("playerID"));
		
		WWWForm sentForm = new WWWForm();
		// Sends the stored playerID, which PlayerPrefs.GetInt returns as 0 when the key is absent.
		sentForm.AddField("playerID", playerid);
		WWW soldiersGetNoDef = new WWW("https://game-server.example/cot/soldiersGetNoDefend.php", sentForm);
		yield return soldiersGetNoDef;
		
		string sentFormResponseDef = soldiersGetNoDef.text;
		
		string[] values = sentFormResponseDef.Split(',');
		// A short reply ends here without starting either win or defeat.
		if (values.Length < 8) yield break;
		
		float spearDef = float.Parse(values[0]);
		float swordDef = float.Parse(values[1]);
		float axeDef = float.Parse(values[2]);
		float archerDef = float.Parse(values[3]);
		float scoutDef = float.Parse(values[4]);
		float lightCavDef = float.Parse(values[5]);
		float mountCavDef = float.Parse(values[6]);
		float heavyCavDef = float.Parse(values[7]);

		// Defense weights differ from attack: sword and light cavalry 50, axe and heavy cavalry
		// 20, the rest 10.
		totalDef = (spearDef*10) + (swordDef*50) + (axeDef*20) + (archerDef*10);
		totalDefCav = (scoutDef*10) + (lightCavDef*50) + (heavyCavDef*20) + (mountCavDef*10);

		// Both comparisons must hold, and ties count as a win: attack 260 against defense 200,
		// with cavalry 0 against 0, is a win, while either side losing gives a defeat.
		if (totalPower >= totalDef && totalPowerCav >= totalDefCav)
		{
			StartCoroutine("win");
		}
		else
		{
			StartCoroutine("defeat");
		}
	

	}


	public void backToGameButton()
	{
		SceneManager.LoadScene("3.Game");
	}
	// Use this for initialization
	void Start () {

		StartCoroutine("getSoldier");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
