using UnityEngine;

[System.Serializable]
public class panelZoom22 : MonoBehaviour
{

	//Get scroll view rect transform
	public RectTransform scrollView;

	//Get main camera
	public Camera cam;

	//Get Build Button game object
	public GameObject buttonBuild;

	//Camera size
	public float camSize;

	//Update is called once per frame
	public virtual void Update()
	{
		
		//Set Scrollview RectTransform
		scrollView = GetComponent<RectTransform>();

		//Scaling the scroll view to zoom in on zoom out
		float w = cam.orthographicSize * 7.8f;
		float h = cam.orthographicSize * 4.5f;
		scrollView.sizeDelta = new Vector2(w, h);

		//Scale the buttons when the camera size changes
		camSize = cam.orthographicSize / 400;
		buttonBuild.transform.localScale = new Vector3(camSize, camSize, 0);

	}
}
