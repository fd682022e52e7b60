/*
 * Reads the typed username and password when login is triggered, copies them into the public
 * fields, saves both to PlayerPrefs under fixed keys and then switches to the check-login scene;
 * the saved values outlast that scene change, unlike this object's fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

// Loginphp script uses inputted username and password to log into server
[System.Serializable]
public class loginphp : MonoBehaviour
{
   
     /*Public inputfields are being used in this script in order to allow
     for user input for the username and the pasword. Public inputfields 
     are being attached to the input fields that the user can click on*/
    public string username;
    public string password;
    /// <summary>
    /// Both input fields must be assigned in the Inspector, since loginPHP reads their text
    /// directly.
    /// </summary>
    public InputField usernameInput;
    public InputField passwordInput;

    // Can call and store function to activate later
    public virtual void loginPHP()
    {

        //Grab string from inputfield
        username = usernameInput.text;
        password = passwordInput.text;

        //Storing username to check in php file
        PlayerPrefs.SetString("username", username);
        PlayerPrefs.SetString("password", password);

        // Load sceene 2 in order to check username and password and log in
        SceneManager.LoadScene("2.checkLogin");

    }

    // Load sceene 10 in order to sign up
    public virtual void signUpButton()
    {
        SceneManager.LoadScene("10.signUp");
    }   
}
