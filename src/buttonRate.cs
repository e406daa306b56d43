/*
 * Half a second after a "snaryad" hit, Action opens the game's store page.
 */
using UnityEngine;

public class buttonRate : MonoBehaviour 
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
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.Lorlevia.BrickDownFree");
	}
}
