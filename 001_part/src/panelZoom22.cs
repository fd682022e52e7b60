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
		scrollView = GetComponent("RectTransform") as RectTransform;

		//Scaling the scroll view to zoom in on zoom out
		float w = cam.orthographicSize * 7.8f;
		Vector2 newSizeDelta = scrollView.sizeDelta;
		scrollView.sizeDelta = newSizeDelta = new Vector2(w, newSizeDelta.y);
		float h = cam.orthographicSize * 4.5f;
		Vector2 anotherNewSizeDelta = scrollView.sizeDelta;
		scrollView.sizeDelta = anotherNewSizeDelta = new Vector2(anotherNewSizeDelta.x, h);

		//Scale the buttons when the camera size changes
		camSize = cam.orthographicSize / 400;
		buttonBuild.transform.localScale = new Vector3(camSize, camSize, 0);

	}
}
