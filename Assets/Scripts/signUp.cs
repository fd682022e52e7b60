/*
 * Creates an account by posting the three input fields to the server. The main scene opens only
 * when the reply exactly matches the success text; the other button goes straight to that scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class signUp : MonoBehaviour {
	
	public InputField username;
	public InputField email;
	public InputField password;
	
	IEnumerator signUpButton(){
		
		WWWForm sentForm = new WWWForm();	
		sentForm.AddField("playerUsername", username.text);
		sentForm.AddField("playerEmail", email.text);
		sentForm.AddField("password", password.text);
		
		
		WWW signUpUrl = new WWW("https://game.example/cot/signUp.php",sentForm);
		yield return signUpUrl;
		string response = signUpUrl.text;
		
		if (response == "Sucess") {
			SceneManager.LoadScene("1.main"); 
		}
		
		
	}
	
	/// <summary>
	/// A UI button can only call a void method, so this wrapper starts the coroutine.
	/// </summary>
	public void signUpButtonTest(){
		StartCoroutine ("signUpButton");
	}
	




	public void loginButton(){ //main menu button
		SceneManager.LoadScene("1.main");
	}		




	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
