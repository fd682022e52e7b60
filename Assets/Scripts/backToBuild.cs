/*
 * Loads the scene named 4.buildScene when its button handler is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class backToBuild : MonoBehaviour
{
	public void backToBuildButton(){
		SceneManager.LoadScene ("4.buildScene");
	}
}
