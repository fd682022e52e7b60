/*
 * Places the player image at position (100,100) once, when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI; 

public class testSc : MonoBehaviour {

public Image player;


	// Use this for initialization
	void Start () {
	
		Vector2 moveTo = new Vector2(100,100);
		player.transform.position = moveTo;
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
