/*
 * Shows and toggles the shadow setting. Start applies the stored DataController value, and each
 * "snaryad" hit, with no delay, flips it, saves it and applies it again.
 */
using UnityEngine;

public class buttonShadows : MonoBehaviour 
{
	
	public tk2dTextMesh state;
	public Light svet1;
	
	// Use this for initialization
	void Start () 
	{
		switchShadows();
	}
	
	void OnCollisionEnter (Collision collision) 
	{
		if (collision.gameObject.tag == "snaryad")
		{
			Action();
		}
	}
	
	public void Action()
	{
		DataController.data.shadow = !DataController.data.shadow;
		DataController.data.Save();
		switchShadows();
	}
	
	public void switchShadows()
	{
		if (DataController.data.shadow)
		{
			// The label is Russian only when the "Language" preference is "ru"; any other value,
			// or none, gives English.
			if (PlayerPrefs.GetString("Language") == "ru")
			{
                state.text = "ВКЛЮЧЕНЫ";
			}
			else
			{
				state.text = "ON";
			}
			svet1.shadows = LightShadows.Hard;
		}
		else
		{
			if (PlayerPrefs.GetString("Language") == "ru")
			{
                state.text = "ВЫКЛЮЧЕНЫ";
			}
			else
			{
				state.text = "OFF";
			}
			svet1.shadows = LightShadows.None;
		}
	}
}
