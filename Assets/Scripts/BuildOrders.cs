/*
 * Button handlers that each load one scene by name, replacing the scene that is currently open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Every scene name used here must be included in the build settings, or LoadScene cannot load it
/// and logs an error.
/// </summary>
public class BuildOrders : MonoBehaviour
{
    public void mainBuilding(){SceneManager.LoadScene("mb");}

    public void barracksBuilding(){SceneManager.LoadScene("barracks");}

    public void farmBuilding(){SceneManager.LoadScene("farm");}

    public void marketBuilding(){SceneManager.LoadScene("market");}

    public void mineBuilding(){SceneManager.LoadScene("mine");}

    public void mudBuilding(){SceneManager.LoadScene("mud");}

    public void smithBuilding(){SceneManager.LoadScene("smith");}

    public void stableBuilding(){SceneManager.LoadScene("stable");}

    public void storeBuilding(){SceneManager.LoadScene("store");}

    public void wallBuilding(){SceneManager.LoadScene("wall");}

    public void woodBuilding(){SceneManager.LoadScene("wood");}

    public void worshipBuilding(){SceneManager.LoadScene("worship");}

}
