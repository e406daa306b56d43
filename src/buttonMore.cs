/*
 * Half a second after a "snaryad" hit, Action opens a store search page.
 */
using UnityEngine;


public class buttonMore : MonoBehaviour 
{
	void OnCollisionEnter (Collision collision) 
	{
		if (collision.gameObject.tag == "snaryad")	
		{
			Invoke("Action",0.5f);
		}
	}
	
	public void Action ()
	{
		Application.OpenURL("market://search?q=pub:Lorlevia");
	}
}
