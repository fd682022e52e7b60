/*
 * Every frame, pins the four resource sliders and the world button to fixed viewport spots,
 * converting through cam so they follow the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar1 : MonoBehaviour
{

	public Camera cam;
	public Slider woodSlider;
	public Slider ironSlider;
	public Slider mudSlider;
	public Slider farmSlider;
	public Button worldButton;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Viewport x and y run 0 to 1 from the bottom-left, and z 1.25 is the distance in front of
		// cam.
		Vector3 woodPos = new Vector3(0.18f, 0.9f, 1.25f);

		woodSlider.transform.position = cam.ViewportToWorldPoint(woodPos);

		Vector3 ironPos = new Vector3(0.4f, 0.9f, 1.25f);

		ironSlider.transform.position = cam.ViewportToWorldPoint(ironPos);

		Vector3 mudPos = new Vector3(0.65f, 0.9f, 1.25f);

		mudSlider.transform.position = cam.ViewportToWorldPoint(mudPos);

		Vector3 farmPos = new Vector3(0.9f, 0.9f, 1.25f);

		farmSlider.transform.position = cam.ViewportToWorldPoint(farmPos);

		Vector3 worldButtonPos = new Vector3(0.95f,0.1f, 1.25f);
		
		worldButton.transform.position = cam.ViewportToWorldPoint(worldButtonPos);

	}
}
