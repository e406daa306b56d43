/*
 * Once the "rated" preference is 1, the button hides itself at Start; a hit stores that flag,
 * opens the store page and quits.
 */
using UnityEngine;

public class buttonQuitRate : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		if (PlayerPrefs.GetInt("rated",0) == 1)
        {
			gameObject.SetActive(false);
        }
	}
	
	void OnCollisionEnter (Collision collision) 
	{
		if (collision.gameObject.tag == "snaryad")	
		{
			Invoke("Action",0.5f);
		}
	}
	
	public void Action()
	{
		PlayerPrefs.SetInt("rated",1);
		Application.OpenURL("market://details?id=com.lorlevia.brickdown2");
		Application.Quit();
	}
}
