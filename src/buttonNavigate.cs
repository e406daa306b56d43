/*
 * 0.3 s after a "snaryad" hit, Action adds the inspector deltas to the shared CameraMover targets
 * and refreshes the menu, so repeated hits keep moving the camera further.
 */
using UnityEngine;

public class buttonNavigate : MonoBehaviour 
{
	public int deltaX;
	public int deltaY;
	public int deltaZ;
	public int zoneButton;
	
	
	void OnCollisionEnter (Collision collision) 
	{
		if (collision.gameObject.tag == "snaryad")	
		{
			Invoke("Action",0.3f);
		}
	}
	
	public void Action ()
	{
		CameraMover.newX += deltaX;
		CameraMover.newY += deltaY;
		CameraMover.newZ += deltaZ;
        MenuController.menu.updateScreen();
	}
}
