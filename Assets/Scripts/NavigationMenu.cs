/*
 * Each button handler loads one fixed scene by name, replacing the current one. Update repins this
 * object every frame to the same screen spot in front of cam, so the menu follows the camera as it
 * moves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class NavigationMenu : MonoBehaviour
{
    public Camera cam;

    public virtual void buildButton()
    {
        //Load build scene on Build Button click
        SceneManager.LoadScene("4.buildScene");
    }

    public virtual void barracksButton()
    {
        //Load barracks scene on Barracks Button click
        SceneManager.LoadScene("5.barracksScene");
    }

    public virtual void stableButton()
    {
        //Load stable scene on Stable Button click
        SceneManager.LoadScene("6.stableScene");
    }
 
    public virtual void backToGame()
    {
        //Load sceene 3
        SceneManager.LoadScene("3.Game");
    }

    public virtual void goToWorldmap()
    {
        //Load sceene 7
        SceneManager.LoadScene("7.World");
    }

    // Update runs every frame to keep the menu in place
    public virtual void Update()
    {
        //Attach text to bottom left corner of screen
        Vector3 menuPos = new Vector3(0.08f, 0.1f, 1.25f);
        // Viewport coordinates run from 0 to 1 across the screen, so 0.08 and 0.1 sit near the
        // bottom-left corner, and z is the world distance in front of cam.
        transform.position = cam.ViewportToWorldPoint(menuPos);

    }

}
