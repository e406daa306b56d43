/*
 * A click toggles GameController.gc.menuShow, but after a failure it only forces the menu open.
 */
using UnityEngine;

public class pauseButton : MonoBehaviour 
{
	
	void OnMouseUpAsButton()
	{
		if (GameController.gc.failed)
		{
			GameController.gc.menuShow = true;
		}
		else
		{
			GameController.gc.menuShow = !GameController.gc.menuShow;
		}
	}
	
}
