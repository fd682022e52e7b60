using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class checkLoginSC : MonoBehaviour
{

    // Grab username and password from PlayerPrefs
    public string username;
    public string password;
    public Text responseDisplay;

    // Coroutines are used as a way to work with WWW (loads a web page or object)
    public virtual IEnumerator Start()
    {
        // Set username and password with PlayerPrefab 
        username = PlayerPrefs.GetString("username");
        password = PlayerPrefs.GetString("password");
        PlayerPrefs.DeleteKey("password");

        // Pass info to php file using unity form
        WWWForm form = new WWWForm();

        // AddField multiple values under a value
        form.AddField("username", username);
        form.AddField("password", password);

        // Take user inputted username and password and run verification with php file
        WWW w = new WWW("https://game-server.example/cot/index.php", form);
        yield return w;

        // Tell user if the info did not match exactly
        string response = w.text;

        if (response == "Sucess")
        {
            // Load main game scene 
            SceneManager.LoadScene("3.Game");

        }
        else if (response == "Fail")
        {
            // Display this text on resposne display
            responseDisplay.text = "Invalid name, password combination. \n Please try again.";
        }
        else if (!string.IsNullOrEmpty(w.error))
        {
            // Tell user the server could not be reached
            responseDisplay.text = w.error;
        }

    }

    public virtual void backToLogin()
    {
        //Returns to log in screen
        SceneManager.LoadScene("1.main");
    }

}
