/*
 * Opens URL through the hosting page's JavaScript function "openURL"; a "snaryad" hit triggers it
 * after 0.3 s, and a mouse release triggers it only when UI is set.
 */
using UnityEngine;

public class buttonURL : MonoBehaviour 
{
	
	public string URL;
	public bool UI;
	
	void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == "snaryad")	
		{
			Invoke("Action",0.3f);
		}
	}
	
	void OnMouseUp ()
	{
		if (UI)
		{
			Action();
		}
	}
	
	public void Action()
	{
		Application.ExternalCall("openURL", URL);
	}
}
