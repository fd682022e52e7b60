/*
 * Each frame ties the scroll view and build button to the camera zoom: orthographic size 100 gives
 * a 780×450 view and a button scale of 0.25. Two touches force the view to 816×469.
 */
using UnityEngine;
using UnityEngine.UI;

public class panelZoom : MonoBehaviour {
	public Camera cam;
	public RectTransform scrollView;
	float camSize;
	public GameObject buttonBuild;

	void Update()
	{
		Vector2 temp = scrollView.sizeDelta;
		temp.x = (float) (cam.orthographicSize * 7.8);
		temp.y = (float) (cam.orthographicSize * 4.5);
		scrollView.sizeDelta = new Vector2(temp.x,temp.y);

		camSize = cam.orthographicSize/400;
		buttonBuild.transform.localScale = new Vector3 (camSize, camSize, 0);

		if (Input.touchCount == 2) {
			scrollView.sizeDelta = new Vector2 (816, 469);
		}
	}
}
