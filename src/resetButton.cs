/*
 * The data reset runs at the moment of the hit; scene 0 reloads half a second later.
 */
using UnityEngine;

public class resetButton : MonoBehaviour 
{
	void OnCollisionEnter (Collision collision) 
	{
		if (collision.gameObject.tag == "snaryad")	
		{
			DataController.data.ResetAll();
			Invoke("Action",0.5f);
		}
	}
	
	public void Action ()
	{
		Application.LoadLevel(0);
	}
}
