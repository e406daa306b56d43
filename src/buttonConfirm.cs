/*
 * After a hit from an object tagged "snaryad", Action runs half a second later: with cancel set it
 * resets the camera's Z target and refreshes the menu, otherwise the app quits.
 */
using UnityEngine;

public class buttonConfirm : MonoBehaviour
{	
	public bool cancel;
		
	void OnCollisionEnter (Collision collision) 
	{
		if (collision.gameObject.tag == "snaryad")	
		{
			// Invoke finds Action by its name string, so renaming Action silently stops the
			// button.
			Invoke("Action",0.5f);
		} 
	}

	public void Action ()
	{
		if (cancel)
		{
			CameraMover.newZ = 0;
            MenuController.menu.updateScreen();
		}
		else
		{
			Application.Quit();
		}
        
	}
}
